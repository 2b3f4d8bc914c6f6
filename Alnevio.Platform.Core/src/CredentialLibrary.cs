/*
 * Looks up a stored credential for the proxy that would carry a request to targetUrl, trying the
 * proxy URI's authority (host plus any non-default port), then its DNS-safe host, then its plain
 * host, and returns the first that exists and loads, or null when none does or no proxy is given.
 */
using System;
using CredentialManagement;
using System.Net;

namespace Alnevio.Platform.Core
{
    public class CredentialLibrary
    {
        public static Credential FindCred(IWebProxy proxy, string targetUrl)
        {
            // Get the URI for the proxy
            if (proxy != null)
            {
                // new Uri throws when targetUrl is null or not an absolute URI.
                var proxyUri = proxy.GetProxy(new Uri(targetUrl));
                if (proxyUri != null)
                {
                    var cm = new Credential { Target = proxyUri.Authority };
                    if (cm.Exists() && cm.Load())
                    {
                        return cm;
                    }
                    cm = new Credential { Target = proxyUri.DnsSafeHost };
                    if (cm.Exists() && cm.Load())
                    {
                        return cm;
                    }
                    cm = new Credential { Target = proxyUri.Host };
                    if (cm.Exists() && cm.Load())
                    {
                        return cm;
                    }
                }
            }

            return null;
        }
    }
}
