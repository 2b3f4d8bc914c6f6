using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Images hosted on the web, each loaded from its address once and kept for the process. Objects that show
    /// an image register for its address and are told (UpdateImage and OnExternalUpdate) when it has arrived;
    /// they then read it through CheckForCachedImage.
    /// </summary>
    public static class WebHostedImageCache
    {
        #region Variables
        static Func<bool> getUseProxyServer;
        static readonly object cacheLock = new object();
        /// <summary>
        /// Address -> image; null for an address whose load failed, so that it is not tried again.
        /// </summary>
        static readonly Dictionary<string, Image> cachedImages = new Dictionary<string, Image>();
        static readonly HashSet<string> loadingURLs = new HashSet<string>();
        static readonly Dictionary<string, List<AtomicObject>> awaitingAtomicObjects = new Dictionary<string, List<AtomicObject>>();
        /// <summary>
        /// The UI thread's context (taken from the first registration): the arrived image is handed to the objects
        /// there, as their handlers update controls.
        /// </summary>
        static System.Threading.SynchronizationContext uiContext;
        #endregion

        public static void ConfigureDependencies(Func<bool> getUseProxyServerMethod)
        {
            getUseProxyServer = getUseProxyServerMethod;
        }

        /// <summary>
        /// The image loaded from the address, or null while it is not (or could not be) loaded.
        /// </summary>
        public static Image CheckForCachedImage(string url)
        {
            Image cachedImage = null;
            lock (cacheLock)
            {
                if (url != null)
                {
                    cachedImages.TryGetValue(url, out cachedImage);
                }
            }
            return cachedImage;
        }

        /// <summary>
        /// The object is told once when the image of the address arrives; an image already loaded needs no telling.
        /// </summary>
        public static void RegisterAtomicObjectWithImageUpdate(AtomicObject atomicObject, string url)
        {
            lock (cacheLock)
            {
                uiContext = uiContext ?? System.Threading.SynchronizationContext.Current;
                if (url != null && !cachedImages.ContainsKey(url))
                {
                    if (!awaitingAtomicObjects.ContainsKey(url))
                    {
                        awaitingAtomicObjects.Add(url, new List<AtomicObject>());
                    }
                    if (!awaitingAtomicObjects[url].Contains(atomicObject))
                    {
                        awaitingAtomicObjects[url].Add(atomicObject);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the image of the address unless it is loaded or being loaded, then hands it to the registered
        /// objects. Blocks while loading: callers run it on a task.
        /// </summary>
        public static void LoadImageFromURLAsync(string url)
        {
            lock (cacheLock)
            {
                if (url == null || cachedImages.ContainsKey(url) || !loadingURLs.Add(url))
                {
                    return;
                }
            }

            Image loadedImage = null;
            try
            {
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Proxy = WebClientProxy.CreateWebProxy(getUseProxyServer != null && getUseProxyServer(), url);
                using (WebResponse webResponse = webRequest.GetResponse())
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    MemoryStream memoryStream = new MemoryStream();
                    responseStream.CopyTo(memoryStream);
                    loadedImage = memoryStream.ToArray().ByteArrayToImage();
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_LOADING_IMAGE_FROM_URL, associatedException = e, associatedValue = url });
            }

            List<AtomicObject> atomicObjectsToUpdate;
            lock (cacheLock)
            {
                cachedImages[url] = loadedImage;
                loadingURLs.Remove(url);
                if (awaitingAtomicObjects.TryGetValue(url, out atomicObjectsToUpdate))
                {
                    awaitingAtomicObjects.Remove(url);
                }
            }

            if (loadedImage != null && atomicObjectsToUpdate != null)
            {
                System.Threading.SendOrPostCallback update = state => atomicObjectsToUpdate.ForEach(x => { x.UpdateImage(); x.OnExternalUpdate(); });
                if (uiContext != null) { uiContext.Post(update, null); } else { update(null); }
            }
        }
    }
}
