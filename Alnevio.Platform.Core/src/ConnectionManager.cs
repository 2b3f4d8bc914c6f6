namespace Alnevio.Platform.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ConnectionManager
    {
        #region Public Properties

        public static List<ServiceConnectionObject> AllServiceConnectionObjects { get { return allServiceConnectionObjects; } }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Process-wide registry shared by all callers; registration goes through AddUnique, so an
        /// object is listed at most once.
        /// </summary>
        private static List<ServiceConnectionObject> allServiceConnectionObjects = new List<ServiceConnectionObject>();

        private static Action<ServiceConnectionObject> onServiceConnectionStatusChange = null;

        private static Action onAllServiceConnectionStatusChange = null;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Disconnect all known services without asking
        /// </summary>
        public static void DisconnectAllServices()
        {
            // Disconnects every registered service in list order, whatever its type; objects
            // without a disconnect delegate are skipped.
            allServiceConnectionObjects.ForEach(x => { if (x.serviceConnectionDisconnect != null) { x.serviceConnectionDisconnect(); } });
        }

        /// <summary>
        /// Disconnect alnevio and dependent objects
        /// </summary>
        public static void DisconnectAlnevioRelatedServices()
        {
            // Main services are disconnected before their dependents; independent services are
            // left as they are.
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_service).ToList().ForEach(x => { if (x.serviceConnectionDisconnect != null) { x.serviceConnectionDisconnect(); } });
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_dependent_service).ToList().ForEach(x => { if (x.serviceConnectionDisconnect != null) { x.serviceConnectionDisconnect(); } });
        }

        /// <summary>
        /// Connect all known services without asking
        /// </summary>
        public static void ConnectAllServices()
        {
            // Order is main services, then dependents, then independent ones. ToList takes a
            // snapshot, so a delegate that changes the registry does not break the loop in
            // progress.
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_service).ToList().ForEach(x => { if (x.serviceConnectionConnect != null) { x.serviceConnectionConnect(); } });
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_dependent_service).ToList().ForEach(x => { if (x.serviceConnectionConnect != null) { x.serviceConnectionConnect(); } });
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.independent_service).ToList().ForEach(x => { if (x.serviceConnectionConnect != null) { x.serviceConnectionConnect(); } });
        }

        /// <summary>
        /// Connect alnevio (and dependent) services without asking
        /// </summary>
        public static void ConnectAlnevioRelatedServices()
        {
            ConnectAlnevioServices();
            ConnectAlnevioDependentServices();
        }

        /// <summary>
        /// Connect alnevio services without asking
        /// </summary>
        public static void ConnectAlnevioServices()
        {
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_service).ToList().ForEach(x => { if (x.serviceConnectionConnect != null) { x.serviceConnectionConnect(); } });
        }

        /// <summary>
        /// Connect alnevio dependent services without asking
        /// </summary>
        public static void ConnectAlnevioDependentServices()
        {
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_dependent_service).ToList().ForEach(x => { if (x.serviceConnectionConnect != null) { x.serviceConnectionConnect(); } });
        }

        /// <summary>
        /// Connect independent services without asking
        /// </summary>
        public static void ConnectIndependentServices()
        {
            allServiceConnectionObjects.Where(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.independent_service).ToList().ForEach(x => { if (x.serviceConnectionConnect != null) { x.serviceConnectionConnect(); } });
        }

        /// <summary>
        /// To be called when any of the connection state of any of the services changes
        /// </summary>
        /// <param name="serviceConnectionObject">Service connection object</param>
        public static void ServicesConnectionStatusChange(ServiceConnectionObject serviceConnectionObject)
        {
            // Call registered callback if not null
            if (ConnectionManager.onServiceConnectionStatusChange != null)
            {
                // The per-service handler runs first, then the parameterless all-services handler.
                ConnectionManager.onServiceConnectionStatusChange(serviceConnectionObject);
            }

            // Call registered callback if not null
            if (ConnectionManager.onAllServiceConnectionStatusChange != null)
            {
                ConnectionManager.onAllServiceConnectionStatusChange();
            }
        }

        /// <summary>
        /// Returns the connection state of allconnected alnevio services.
        /// </summary>
        /// <returns>Returns the ALNEVIO services connection state.
        /// Service is identified as having uninitialised connection state if there is
        /// more than one ALNEVIO service that is not known at this time.
        /// </returns>
        public static ServiceConnectionObject.E_ConnectionState GetAlnevioServicesConnectionState()
        {
            ServiceConnectionObject.E_ConnectionState returnState = ServiceConnectionObject.E_ConnectionState.uninitialised;

            // The Any check looks for a main service with a known state, and Find takes the first
            // such service; the result reflects only that one service.
            if (ConnectionManager.allServiceConnectionObjects.Any(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_service && x.ConnectionState.HasValue))
            {
                returnState = ConnectionManager.allServiceConnectionObjects.Find(x => x.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_service && x.ConnectionState.HasValue).ConnectionState.Value;
            }

            return returnState;
        }

        /// <summary>
        /// Registers a named service connection object in this module.
        /// </summary>
        /// <param name="serviceConnectionObject">ServiceConnectionObject to register.</param>
        public static void RegisterServiceConnection(ServiceConnectionObject serviceConnectionObject)
        {
            allServiceConnectionObjects.AddUnique(serviceConnectionObject);
        }

        /// <summary>
        /// De-registers a named service connection object registered to this module.
        /// </summary>
        /// <param name="serviceConnectionObject">serviceConnectionObject to de-register.</param>
        public static void DeRegisterServiceConnection(ServiceConnectionObject serviceConnectionObject)
        {
            allServiceConnectionObjects.RemoveIfExists(serviceConnectionObject);
        }

        /// <summary>
        /// Registers a connection status handler in this module.
        /// </summary>
        /// <param name="connectionStatusChangedHandler">Delegate handler to register for connection status changes.</param>
        public static void RegisterServiceConnectionStatusChangedEx(Action<ServiceConnectionObject> connectionStatusChangedHandler)
        {
            // Removing before adding means registering the same handler twice still leaves a
            // single subscription.
            ConnectionManager.onServiceConnectionStatusChange -= connectionStatusChangedHandler;
            ConnectionManager.onServiceConnectionStatusChange += connectionStatusChangedHandler;
        }

        /// <summary>
        /// De-registers a stored connection status change handler.
        /// </summary>
        /// <param name="connectionStatusChangedHandler">Delegate handler to de-register from connection status changes.</param>
        public static void DeRegisterServiceConnectionStatusChangedEx(Action<ServiceConnectionObject> connectionStatusChangedHandler)
        {
            ConnectionManager.onServiceConnectionStatusChange -= connectionStatusChangedHandler;
        }

        /// <summary>
        /// Registers a connection status handler in this module.
        /// </summary>
        /// <param name="connectionStatusChangedHandler">Delegate handler to register for connection status changes.</param>
        public static void RegisterServiceConnectionStatusChanged(Action connectionStatusChangedHandler)
        {
            // Same remove-then-add pattern, so this handler is called once per change.
            ConnectionManager.onAllServiceConnectionStatusChange -= connectionStatusChangedHandler;
            ConnectionManager.onAllServiceConnectionStatusChange += connectionStatusChangedHandler;
        }

        /// <summary>
        /// De-registers a stored connection status change handler.
        /// </summary>
        /// <param name="connectionStatusChangedHandler">Delegate handler to de-register from connection status changes.</param>
        public static void DeRegisterServiceConnectionStatusChanged(Action connectionStatusChangedHandler)
        {
            ConnectionManager.onAllServiceConnectionStatusChange -= connectionStatusChangedHandler;
        }

        #endregion Public Methods
    }
}
