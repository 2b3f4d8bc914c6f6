#!/usr/bin/env bash
# The start, as a new user runs it: builds, starts the API server stand-in with its catalogue in the background,
# copies the sample design to a work folder (lowercase path; kept between starts, delete it to start over) with
# an options file pointing the plug-in at that server, then runs the host under Xvfb, signed in to the portal as
# designer (a user the content vault store lists).
# Arguments go to the host, e.g.: example/start.sh --run NewAlnevioBOM --run Top5 --exit
# ALNEVIO_WORK (default /tmp/alnevio-start), ALNEVIO_PORT (default 9700); ALNEVIO_SCREENSHOT=file.png saves the
# screen once the host has done its runs.
set -e
cd "$(dirname "$0")/.."
WORK=${ALNEVIO_WORK:-/tmp/alnevio-start}
PORT=${ALNEVIO_PORT:-9700}
dotnet build -nologo -v q "-clp:ErrorsOnly;NoSummary" example/AltiumHost/AltiumHost.csproj
dotnet build -nologo -v q "-clp:ErrorsOnly;NoSummary" stubs/ApiServer/ApiServer.csproj
if [ ! -d "$WORK" ]; then
    mkdir -p "$WORK"
    cp -r stubs/Altium/samples/. "$WORK/"
    # The password is stored as the plug-in stores it: encrypted for this user with the user GUID as entropy.
    GUID=$(cat /proc/sys/kernel/random/uuid)
    PASSWORD=$(csharp -r:example/AltiumHost/bin/Debug/net48/Alnevio.Platform.Core.dll -e "print(Alnevio.Platform.Core.CryptoLibrary.EncryptData(\"designer\", \"$GUID\", Alnevio.Platform.Core.CryptoLibrary.KeyType.UserKey))")
    printf '[Alnevio]\nAPI Address=http://127.0.0.1:%s\nBOM Analyser Address=http://127.0.0.1:%s\nUser GUID=%s\nAlnevio User Name=designer\nAlnevio User Password=%s\n' "$PORT" "$PORT" "$GUID" "$PASSWORD" > "$WORK/DXP.ini"
fi
mono stubs/ApiServer/bin/Debug/net48/ApiServer.exe "$PORT" stubs/ApiServer/catalogue.json "$WORK/store.json" > "$WORK/apiserver.log" 2>&1 &
SERVER=$!
trap 'kill $SERVER' EXIT
until (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; do sleep 0.2; done
export ALTIUM_STANDIN_DATA="$WORK" ALTIUM_OPTIONS_FILE="$WORK/DXP.ini" ALTIUM_VAULT_FOLDER="$WORK/vaults" MONO_IOMAP=all
export HOST="mono example/AltiumHost/bin/Debug/net48/AltiumHost.exe $WORK/alnevio_demo.design.xml --portal=designer:designer" SHOT="${ALNEVIO_SCREENSHOT:+$(realpath -m "$ALNEVIO_SCREENSHOT")}"
xvfb-run -a -s "-screen 0 1600x1000x24" bash -c '
    if [ -z "$SHOT" ]; then exec $HOST "$@"; fi
    $HOST "$@" > "$ALTIUM_STANDIN_DATA/host.log" 2>&1 & pid=$!
    until grep -q "AltiumHost: ready" "$ALTIUM_STANDIN_DATA/host.log" || ! kill -0 $pid 2>/dev/null; do sleep 0.5; done
    import -window root "$SHOT"; wait $pid; cat "$ALTIUM_STANDIN_DATA/host.log"' bash "$@"
echo "API server log (client error reports included): $WORK/apiserver.log"
