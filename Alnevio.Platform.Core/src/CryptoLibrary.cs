namespace Alnevio.Platform.Core
{
    #region Using Directives

    using System;
    using System.Security.Cryptography;

    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;

    #endregion Using Directives

    /// <summary>
    /// Encrypts and decrypts strings using the Windows data protection API (DPAPI).
    /// </summary>
    public class CryptoLibrary
    {
        #region Private Fields

        /// <summary>
        /// Makes DPAPI fail instead of showing any UI prompt, so these calls never block on user
        /// interaction.
        /// </summary>
        private const int CRYPTPROTECT_UI_FORBIDDEN = 0x1;

        /// <summary>
        /// When the CRYPTPROTECT_LOCAL_MACHINE flag is set and the user encrypts data using
        /// this flag, any user logged on to the current computer can decrypt the data.
        /// If the flag is not specified, only the user logged on to the current computer who
        /// performed the encryption operation can decrypt the data.
        /// </summary>
        private const int CRYPTPROTECT_LOCAL_MACHINE = 0x4;

        /// <summary>
        /// Same value as IntPtr.Zero; used for the prompt's window handle.
        /// </summary>
        private static IntPtr NullPtr = ((IntPtr)((int)(0)));

        #endregion Private Fields

        #region Public Enumerations

        public enum KeyType
        {
            /// <summary>
            /// User-scoped key: only the same user account can decrypt the data.
            /// </summary>
            UserKey     = 1,

            /// <summary>
            /// If the CRYPTPROTECT_LOCAL_MACHINE is set a machine level key will be used
            /// for encryption, meaning this encrypted data is accessible to ANY user on this machine
            /// i.e. user A on Windows XP can protect data and user B can access it.
            /// </summary>
            MachineKey  = 2
        }

        #endregion Public Enumerations

        #region Public Methods

        /// <summary>
        /// Encrypts the specified source data, returning Encrypted data as a hex string.
        /// Support for an entropy string i.e. a string that is known to the decrypting module and can be used
        /// to increase security/protection should that entropy string be likely to be attacked.
        /// </summary>
        /// <param name="sourceData">Source string of data to encrypt.</param>
        /// <param name="keyType">Type of key being generated/used for protection/encryption.</param>
        /// <returns>Encrypted data as a hex string (default empty string if no data encrypted).</returns>
        public static string EncryptData(string sourceData, string keyName, KeyType keyType)
        {
            // No protection on empty data
            if ((sourceData.ToStringEx() != string.Empty))
            {
                // Local variables definitions
                Byte[] sourceDataBytes = Encoding.Unicode.GetBytes(sourceData);
                // keyName is used as DPAPI entropy, so DecryptData must be given the same name. A
                // null keyName throws here, before the try block.
                Byte[] entropyBytes  = Encoding.Unicode.GetBytes(keyName);
                DATA_BLOB dataToProtect = new DATA_BLOB();
                DATA_BLOB protectedData = new DATA_BLOB();
                DATA_BLOB entropyDataBlob = new DATA_BLOB();
                CRYPTPROTECT_PROMPTSTRUCT userPromptStruct = new CRYPTPROTECT_PROMPTSTRUCT();

                // InitPrompt sets cbSize, so the struct size is correct even though no prompt is
                // shown.
                InitPrompt(ref userPromptStruct);

                try
                {
                    // Setup source data and entropy data by marshalling managed types into BLOB structs
                    InitBLOB(sourceDataBytes, ref dataToProtect);
                    InitBLOB(entropyBytes, ref entropyDataBlob);

                    // Setup protection flags
                    int protectionFlags = CRYPTPROTECT_UI_FORBIDDEN;

                    // Convert key type into correct protection flags
                    if (keyType == KeyType.MachineKey)
                    {
                        protectionFlags |= CryptoLibrary.CRYPTPROTECT_LOCAL_MACHINE;
                    }

                    // Null description. On failure the method falls through and returns an empty
                    // string without raising an error, the same result as for empty input.
                    if (CryptProtectData(ref dataToProtect, null, ref entropyDataBlob, IntPtr.Zero, ref userPromptStruct, protectionFlags, ref protectedData))
                    {
                        // Convert protected data blob to hex string representation
                        Byte[] encryptedBytes = new Byte[protectedData.cbData];
                        Marshal.Copy(protectedData.pbData, encryptedBytes, 0, protectedData.cbData);
                        // BitConverter output is dash-separated, for example bytes 0x0A,0xFF give
                        // "0A-FF"; HexToByteArray in DecryptData must accept that form.
                        return BitConverter.ToString(encryptedBytes, 0, encryptedBytes.Length);
                    }
                }
                catch (DllNotFoundException)
                {
                    // No crypt32.dll (Mono): the runtime's own data protection for the same scope and entropy
                    Byte[] encryptedBytes = ProtectedData.Protect(sourceDataBytes, entropyBytes, keyType == KeyType.MachineKey ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser);
                    return BitConverter.ToString(encryptedBytes, 0, encryptedBytes.Length);
                }
                catch (Exception e)
                {
                    // Report any errors
                    ExceptionData exceptionData = new ExceptionData();
                    exceptionData.exceptionCode = ExceptionCode.EXCEPTION_ENCRYPTING_PROTECTED_DATA;
                    exceptionData.associatedException = e;
                    ExceptionHandler.ReportSoftException(exceptionData);
                }
                finally
                {
                    // Cleanup. Since we did local marshalling/copying, let's do local releasing here too
                    if (dataToProtect.pbData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(dataToProtect.pbData);
                    }

                    if (protectedData.pbData != IntPtr.Zero)
                    {
                        // The protected output is freed with FreeHGlobal, matching the inputs
                        // allocated by InitBLOB, even though DPAPI allocated this buffer itself.
                        Marshal.FreeHGlobal(protectedData.pbData);
                    }

                    if (entropyDataBlob.pbData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(entropyDataBlob.pbData);
                    }
                }
            }

            // Reached for empty input, a failed protect call, or an exception; callers cannot tell
            // these cases apart.
            return string.Empty;
        }

        /// <summary>
        /// Decrypts the specified protectedData string (as a hex string) and returns the original sourceData.
        /// Support for an entropy string i.e. a string that is known to the decrypting module and can be used
        /// to increase security/protection should that entropy string be likely to be attacked.
        /// </summary>
        /// <param name="sourceData">Protected string of data to decrypt.</param>
        /// <param name="keyType">Type of key being generated/used for protection/encryption.</param>
        /// <returns>Source string of data.</returns>
        public static string DecryptData(string protectedData, string keyName, KeyType keyType)
        {
            // No protection on empty data
            if ((protectedData.ToStringEx() != string.Empty))
            {
                // Local variable defintions
                Byte[] protectedBytes = CoreExtensions.HexToByteArray(protectedData);
                // Must be the same string that was passed as keyName when encrypting, or the
                // unprotect call fails.
                Byte[] entropyBytes = Encoding.Unicode.GetBytes(keyName);
                DATA_BLOB plainTextBlob = new DATA_BLOB();
                DATA_BLOB cipherTextBlob = new DATA_BLOB();
                DATA_BLOB entropydataBlob = new DATA_BLOB();
                CRYPTPROTECT_PROMPTSTRUCT userPromptStruct = new CRYPTPROTECT_PROMPTSTRUCT();

                InitPrompt(ref userPromptStruct);

                String description = string.Empty;

                try
                {
                    // Setup source data and entropy data by marshalling managed types into BLOB structs
                    InitBLOB(protectedBytes, ref cipherTextBlob);
                    InitBLOB(entropyBytes, ref entropydataBlob);

                    // Decryption protection flags
                    int protectionFlags = CRYPTPROTECT_UI_FORBIDDEN;

                    // The key type is not used here; DPAPI reads the scope from the protected
                    // data. A wrong entropy or a different user makes this return false.
                    if (CryptUnprotectData(ref cipherTextBlob, ref description, ref entropydataBlob, IntPtr.Zero, ref userPromptStruct, protectionFlags, ref plainTextBlob))
                    {
                        // Convert decrypted data blob to string representation
                        Byte[] decryptedBytes = new Byte[plainTextBlob.cbData];
                        Marshal.Copy(plainTextBlob.pbData, decryptedBytes, 0, plainTextBlob.cbData);
                        // Decoded as UTF-16, matching Encoding.Unicode in EncryptData.
                        return Encoding.Unicode.GetString(decryptedBytes);
                    }
                }
                catch (DllNotFoundException)
                {
                    // No crypt32.dll (Mono): the runtime's own data protection, as in EncryptData
                    try
                    {
                        return Encoding.Unicode.GetString(ProtectedData.Unprotect(protectedBytes, entropyBytes, keyType == KeyType.MachineKey ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser));
                    }
                    catch (Exception e)
                    {
                        ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_DECRYPTING_PROTECTED_DATA, associatedException = e });
                    }
                }
                catch (Exception e)
                {
                    // Report any errors
                    ExceptionData exceptionData = new ExceptionData();
                    exceptionData.exceptionCode = ExceptionCode.EXCEPTION_DECRYPTING_PROTECTED_DATA;
                    exceptionData.associatedException = e;
                    ExceptionHandler.ReportSoftException(exceptionData);
                }
                finally
                {
                    // Cleanup. Since we did local marshalling/copying, let's do local releasing here too
                    if (plainTextBlob.pbData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(plainTextBlob.pbData);
                    }

                    if (cipherTextBlob.pbData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(cipherTextBlob.pbData);
                    }

                    if (entropydataBlob.pbData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(entropydataBlob.pbData);
                    }
                }
            }

            // Empty is returned both for empty input and for any failure, so an encrypted empty
            // string cannot be told apart from an error.
            return string.Empty;
        }

        #endregion Public Methods

        #region Private Methods

        #region DPAPI Overrides

        /// <summary>
        ///  Encrypts the plaintext data in the DataIn parameter. Only a user with the
        ///  same logon credential as the user who encrypted the data can decrypt the data.
        ///  In addition, the encryption and decryption must be done on the same computer.
        /// </summary>
        /// <param name="pPlainText">[in] Pointer to a DATA_BLOB structure that contains the plaintext to be encrypted.
        /// This value cannot be null.</param>
        /// <param name="szDescription">[in, optional] Pointer to a string containing a description of the data to be encrypted.
        /// This value can be null.</param>
        /// <param name="pEntropy">[in] Pointer to a DATA_BLOB structure containing additional entropy to be used when
        /// protecting the data.<br />
        /// A structure of this type is used to pass the data to be protected and, upon return, the protected data.</param>
        /// <param name="pReserved">[in] Reserved for future use and must be null.</param>
        /// <param name="pPrompt">[in] Pointer to a CRYPTPROTECT_PROMPTSTRUCT structure containing information about when prompts are to be displayed and what the prompts should contain.</param>
        /// <param name="dwFlags">[in] contains flags that indicate where the key is stored and the user prompt can be handled for this operation.</param>
        /// <param name="pCipherText">[out] Pointer to a DATA_BLOB structure that receives the encrypted data.
        /// Use the LocalFree function to free this structure.</param>
        /// <returns>If the function succeeds, the function returns TRUE.<br />
        /// http://www.pinvoke.net/default.aspx/Structures/CRYPTPROTECT_PROMPTSTRUCT.html<br />
        /// {"Windows Error Code ({dwErrorCode})"}<br />
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa378409.aspx
        /// </returns>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool CryptProtectData(
            ref DATA_BLOB pPlainText,
            string szDescription,
            ref DATA_BLOB pEntropy,
            IntPtr pReserved,
            ref CRYPTPROTECT_PROMPTSTRUCT pPrompt,
            int dwFlags,
            ref DATA_BLOB pCipherText);

        /// <summary>
        /// Decrypts data that had been encrypted by the CryptProtectData function. Only a user with the same logon
        /// credential as the user who encrypted the data can decrypt the data. In addition, the encryption and
        /// decryption must be done on the same computer.
        /// </summary>
        /// <param name="pCipherText">[in] Pointer to a DATA_BLOB structure that contains the encrypted data.
        /// </param>
        /// <param name="pszDescription">[in, optional] Pointer to a string that receives a description of the data that was encrypted.
        /// This parameter is optional. Can be NULL if not required.
        /// </param>
        /// <param name="pEntropy">[in] Pointer to a DATA_BLOB structure that contains the optional entropy used to encrypt the data.
        /// </param>
        /// <param name="pReserved">[in] Reserved for future use and must be null.
        /// </param>
        /// <param name="pPrompt">[in] Pointer to a CRYPTPROTECT_PROMPTSTRUCT structure containing information about when prompts are to be
        /// displayed and what the prompts should contain.
        /// </param>
        /// <param name="dwFlags">[in] contains flags that indicate where the key is stored and the user prompt can be handled for this operation.
        /// </param>
        /// <param name="pPlainText">[out] Pointer to a DATA_BLOB structure that receives the decrypted data.
        /// </param>
        /// <returns>If the function succeeds, the function returns TRUE.<br />
        /// http://www.pinvoke.net/default.aspx/Structures/CRYPTPROTECT_PROMPTSTRUCT.html<br />
        /// {"Windows Error Code ({dwErrorCode})"}<br />
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa380261.aspx
        /// </returns>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool CryptUnprotectData(
            ref DATA_BLOB pCipherText,
            ref string pszDescription,
            ref DATA_BLOB pEntropy,
            IntPtr pReserved,
            ref CRYPTPROTECT_PROMPTSTRUCT pPrompt,
            int dwFlags,
            ref DATA_BLOB pPlainText);

        /// <summary>
        /// The CRYPTPROTECT_PROMPTSTRUCT structure is used to provide a description of a simple prompt that can be displayed by the Cryptographic API whenever a user prompt occurs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct CRYPTPROTECT_PROMPTSTRUCT
        {
            /// <summary>
            /// Must hold the marshalled struct size; it is set by InitPrompt.
            /// </summary>
            public Int32 cbSize;
            public Int32 dwPromptFlags;
            public IntPtr hwndApp;
            public string szPrompt;
        }

        /// <summary>
        /// Structure represents a structure to hold the data
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DATA_BLOB
        {
            /// <summary>
            /// size of the pbData buffer, in bytes
            /// </summary>
            public Int32 cbData;

            /// <summary>
            /// pointer to a buffer that contains the data.
            /// </summary>
            public IntPtr pbData;
        }

        #endregion DPAPI Overrides

        private static void InitPrompt(ref CRYPTPROTECT_PROMPTSTRUCT ps)
        {
            // The native side uses cbSize to recognise the structure.
            ps.cbSize = Marshal.SizeOf(typeof(CRYPTPROTECT_PROMPTSTRUCT));
            ps.dwPromptFlags = 0;
            ps.hwndApp = NullPtr;
            ps.szPrompt = null;
        }

        private static void InitBLOB(byte[] data, ref DATA_BLOB blob)
        {
            // Use empty array for null parameter
            if (data == null)
            {
                // A null array becomes a zero-length blob, so the free in the finally block still
                // gets a pointer to release.
                data = new byte[0];
            }

            // Allocate memory for the BLOB data.
            blob.pbData = Marshal.AllocHGlobal(data.Length);

            // Specify number of bytes in the BLOB.
            blob.cbData = data.Length;

            // Copy data from original source to the BLOB structure.
            Marshal.Copy(data, 0, blob.pbData, data.Length);
        }

        #endregion Private Methods
    }
}
