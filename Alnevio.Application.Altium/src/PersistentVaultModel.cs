/*
 * Holds one process-wide vault object model, built lazily on first read and rebuilt in the
 * background on request. The getter builds the model on the calling thread when none exists yet.
 * RefreshPersistentVaultModel starts a task that replaces the shared field when its build
 * finishes, so readers keep getting the previous object until then.
 */
using System;

using Alnevio.Platform.Core;

using Altium.DB;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Singleton class to provide persistently cached access to vault model.
    /// </summary>
    public class PersistentVaultModel
    {
        private static VaultModel vaultModel = new VaultModel();
        private static VaultModelObject persistentPrivateVaultModelObject = null;

        public static VaultModelObject PersistentPrivateVaultModelObject
        {
            get
            {
                if (persistentPrivateVaultModelObject == null)
                {
                    // Built synchronously, so the first read blocks until the model is ready.
                    persistentPrivateVaultModelObject = vaultModel.CreateVaultObjectModel(true);
                }

                return persistentPrivateVaultModelObject;
            }
        }

        public static void RefreshPersistentVaultModel()
        {
            try
            {
                if (vaultModel != null)
                {
                    // The try covers only starting the task; an exception while building the model
                    // happens later on a thread-pool thread and is not caught by the handler
                    // below.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        persistentPrivateVaultModelObject = vaultModel.CreateVaultObjectModel(true);
                    });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.EXCEPTION_REFRESHING_PERSISTENT_VAULT_OBJECT_MODEL,
                    associatedException = ex,
                });
            }
        }
    }
}
