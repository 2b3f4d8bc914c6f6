/*
 * Models one external service connection as an AtomicObject with five attributes: identifier,
 * name, state, a state description and service type. An instance can register with
 * ConnectionManager when it is constructed and deregisters in Dispose. Setting ConnectionState to
 * a different non-null value reports the change to ConnectionManager and raises OnExternalUpdate.
 * The description attribute carries FormatConnectionState, which builds its text from the current
 * state, and GetConnectionStatus and ConnectionStateDescriptor turn the state into an icon and
 * display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Core
    {
    public class ServiceConnectionObject: AtomicObject, IDisposable
        {
        public enum E_ServiceType
            {
            alnevio_service,       // any service named alnevio_xxx
            alnevio_dependent_service,   // need to manually associate
            independent_service
            }

        /// <summary>
        /// Each value indexes attributeData and sits at the same position as its entry in
        /// dataSourceRendition and dataSourceValidator, so the enum and both lists must change
        /// together.
        /// </summary>
        public enum index
            {
            service_identifier,
            service_name,
            connection_state,
            connection_state_description,
            service_type
            }

        public enum E_ConnectionState
            {
            uninitialised,
            connected,
            disconnected,
            error_credentials,      
            error_network,
            error_unknown,
            disabled
            }

        /// <summary>
        /// Internal, so other code in the assembly can invoke these handlers; this class only
        /// attaches them.
        /// </summary>
        internal Action serviceConnectionConnect;
        internal Action serviceConnectionDisconnect;

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        // input data sources
        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>
            { new DataSourceRendition("sco_ServiceIdentifier", "Service Identifier", String.Empty, true, 200, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox),
              new DataSourceRendition("sco_ServiceName",       "Service Name",       String.Empty, false, 200, 1, AlnevioUIElements.E_UIType.AlnevioUITextBox),
              new DataSourceRendition("sco_ConnectionState",   "Connection State",   String.Empty, true, 200, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox),
              new DataSourceRendition("sco_ConnectionStateDescription","Connection State", String.Empty, false, 200, 2, AlnevioUIElements.E_UIType.AlnevioUITextBox, null, null, null, FormatConnectionState),
              new DataSourceRendition("sco_ServiceType",       "Service Type",       String.Empty, true, 200, 2,AlnevioUIElements.E_UIType.AlnevioUITextBox)
            };

        /// <summary>
        /// The state and type entries are declared as typeof(Enum) because those attributes hold
        /// boxed E_ConnectionState and E_ServiceType values; the description entry above carries
        /// FormatConnectionState, whose signature matches QuarkObject.CompositeTransferFunction.
        /// </summary>
        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>
            { new DataSourceValidator("sco_ServiceIdentifier", typeof(String), null, null, null, true, true, false, false, false),
              new DataSourceValidator("sco_ServiceName", typeof(String), null, null, null, true, true, false, false, false),
              new DataSourceValidator("sco_ConnectionState", typeof(Enum), null, null, null, true, true, false, false, false),
              new DataSourceValidator("sco_ConnectionStateDescription", typeof(String), null, null, null, true, true, false, false, false),
              new DataSourceValidator("sco_ServiceType", typeof(Enum), null, null, null, true, true, false, false, false)
            };

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region construction and initialisation
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public ServiceConnectionObject(Boolean registerService): base(dataSourceValidator, dataSourceRendition)
            {
            // Registration happens here, before the four-argument constructor assigns any
            // attribute, so ConnectionManager receives the object while its values are still
            // unset.
            if (registerService)
                {
                ConnectionManager.RegisterServiceConnection(this);
                }
            }

        /// <summary>
        /// Identifier, name and type have private setters, and this constructor is the only code
        /// here that assigns them.
        /// </summary>
        public ServiceConnectionObject(string serviceIdentifier, string serviceName, E_ServiceType serviceType, Boolean registerService)
            : this(registerService)
            {
            ServiceIdentifier = serviceIdentifier;
            ServiceName = serviceName;
            ConnectionState = E_ConnectionState.uninitialised;
            ServiceType = serviceType;
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        //////////////////////////////////////////////////////////////////////////////
        #region standard attribute accessors
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public String ServiceIdentifier
            {
            get
                {
                return attributeData[(int)index.service_identifier].current.ToStringEx();
                }

            private set
                {
                attributeData[(int)index.service_identifier].current = value;
                }
            }

        public String ServiceName
            {
            get
                {
                return attributeData[(int)index.service_name].current.ToStringEx();
                }

            private set
                {
                attributeData[(int)index.service_name].current = value;
                }
            }

        public E_ConnectionState? ConnectionState
            {
            get
                {
                return attributeData[(int)index.connection_state].current.ConvertOrNull<E_ConnectionState>();
                }

            set
                {
                Boolean UpdateSubscription = false;

                // check if this is a bonafide update
                if (this.ConnectionState.HasValue
                    &&
                    value.HasValue)
                    {
                    UpdateSubscription = (this.ConnectionState.Value != value.Value);
                    }

                // Stored before notifying, so ConnectionManager and OnExternalUpdate read the new
                // state from this object.
                attributeData[(int)index.connection_state].current = value;

                if (UpdateSubscription)
                    {
                    ConnectionManager.ServicesConnectionStatusChange(this);
                    OnExternalUpdate();
                    }
                }
            }

        public E_ServiceType? ServiceType
            {
            get
                {
                return attributeData[(int)index.service_type].current.ConvertOrNull<E_ServiceType>();
                }

            private set
                {
                attributeData[(int)index.service_type].current = value;
                }
            }

        public String ConnectionStateDescriptor
            {
            get
                {
                // With no state stored, or with a value outside the enum, the method falls through
                // to String.Empty.
                if (ConnectionState.HasValue)
                    {
                    switch (ConnectionState.Value)
                        {
                        case E_ConnectionState.uninitialised:
                            {
                            return "Uninitialized";
                            }

                        case E_ConnectionState.error_credentials:
                            {
                            return "Invalid Username/Password";
                            }

                        case E_ConnectionState.error_network:
                            {
                            return "Network Error";
                            }

                        case E_ConnectionState.error_unknown:
                            {
                            return "Connection Error";
                            }

                        case E_ConnectionState.connected:
                            {
                            return "Connected to Service";
                            }

                        case E_ConnectionState.disconnected:
                            {
                            return "Disconnected from Service";
                            }

                        case E_ConnectionState.disabled:
                            {
                            return "Service Disabled";
                            }
                        }
                    }

                return String.Empty;
                }
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        //////////////////////////////////////////////////////////////////////////////
        #region public functions
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public Image GetConnectionStatus()
            {
            // Fallback icon, reached only when no state is stored or the value is outside
            // E_ConnectionState, since every named state returns inside the switch.
            Image returnImage = ImageLibrary.transparent16;

            if (ConnectionState.HasValue)
                {
                switch (ConnectionState.Value)
                    {
                    case E_ConnectionState.uninitialised:
                        {
                        return ImageLibrary.serviceStatusPending16;
                        }

                    // All three error states share the fault icon.
                    case E_ConnectionState.error_credentials:
                    case E_ConnectionState.error_network:
                    case E_ConnectionState.error_unknown:
                        {
                        return ImageLibrary.serviceFault16;
                        }

                    case E_ConnectionState.connected:
                        {
                        return ImageLibrary.serviceOK16;
                        }

                    case E_ConnectionState.disconnected:
                    case E_ConnectionState.disabled:
                        {
                        return ImageLibrary.serviceNotEnabled16;
                        }
                    }
                }

            return returnImage;
            }

        // Transform functions - following
        static object FormatConnectionState(AtomicObject associatedAtomicObject,
                                            bool originalNotCurrent,
                                            out bool errorOccurred)
            {
            // Never reports failure and ignores originalNotCurrent, so both the original and the
            // current description show the text for the present ConnectionState; the cast throws
            // InvalidCastException if the owner is of any other type.
            errorOccurred = false;

            return ((ServiceConnectionObject)associatedAtomicObject).ConnectionStateDescriptor;
            }

        public void RegisterServiceConnectionConnect(Action serviceConnectionConnectHandler)
            {
            // Removing before adding keeps a single subscription per handler: registering the same
            // delegate twice leaves it attached once, and removing a delegate that is not attached
            // does nothing.
            serviceConnectionConnect -= serviceConnectionConnectHandler;
            serviceConnectionConnect += serviceConnectionConnectHandler;
            }

        public void RegisterServiceConnectionDisconnect(Action serviceConnectionDisconnectHandler)
            {
            serviceConnectionDisconnect -= serviceConnectionDisconnectHandler;
            serviceConnectionDisconnect += serviceConnectionDisconnectHandler;
            }

        public void Dispose()
            {
            // Deregisters whether or not the constructor registered this object.
            ConnectionManager.DeRegisterServiceConnection(this);
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        }
    }
