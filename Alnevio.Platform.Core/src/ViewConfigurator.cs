using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// The process-wide store for all views, held in one static collection and mirrored to the
    /// view settings XML file; the view counterpart of FilterConfigurator.
    /// </summary>
    public static class ViewConfigurator
    {
        private static ViewConfigurations viewConfigurations = new ViewConfigurations();

        /// <summary>
        /// The controls that asked for their views by type; CreateStandardViews gives each of them
        /// a standard view when it has none.
        /// </summary>
        private static List<Type> viewOwnerTypes = new List<Type>();

        /// <summary>
        /// Removes all views
        /// </summary>
        public static void DeleteAllViews()
        {
            if (File.Exists(ViewConfigurations.ViewConfigurationSettingsFileName)) File.Delete(ViewConfigurations.ViewConfigurationSettingsFileName);
            viewConfigurations.viewConfigurationObjects.Clear();
        }

        /// <summary>
        /// Saves all views to disk
        /// </summary>
        /// <returns>outcome: true once the views are written, false when writing failed (the previous file is kept)</returns>
        public static Boolean SaveAllViews()
        {
            return CoreGlobalLibrary.ReplaceFile(ViewConfigurations.ViewConfigurationSettingsFileName, () => viewConfigurations.Serialise(FileMode.CreateNew));
        }

        /// <summary>
        /// Loads all views from disk image
        /// </summary>
        public static void LoadAllViews()
        {
            try
            {
                if (File.Exists(ViewConfigurations.ViewConfigurationSettingsFileName))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(ViewConfigurations), new[] { typeof(ViewConfigurationObject), typeof(QuarkObject) });

                    using (FileStream fileStream = new FileStream(ViewConfigurations.ViewConfigurationSettingsFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        viewConfigurations = (ViewConfigurations)xml.Deserialize(fileStream);

                    // Parent links are not in the XML, so they are rebuilt after loading.
                    foreach (ViewConfigurationObject viewConfigurationObject in viewConfigurations.viewConfigurationObjects)
                        viewConfigurationObject.childObjects.ForEach(x => x.parentAtomicObject = viewConfigurationObject);
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.EXCEPTION_LOADING_VIEWS,
                    associatedException = exception
                });
            }
        }

        #region Create New, Delete Or Clone Methods

        /// <summary>
        /// Creates a standard (and default) view for each control known to use views that has none.
        /// </summary>
        public static void CreateStandardViews()
        {
            Boolean newViewsCreated = false;

            foreach (Type viewOwnerType in viewOwnerTypes)
            {
                if (viewConfigurations.viewConfigurationObjects.Any(x => x.ViewControl == viewOwnerType.ToString()) is false)
                {
                    ViewConfigurationObject viewConfigurationObject = CreateNewView();
                    viewConfigurationObject.IsStandardView = true;
                    viewConfigurationObject.IsDefaultView = true;
                    viewConfigurationObject.InitStandardViewConfigurationObject(viewOwnerType);
                    newViewsCreated = true;
                }
            }

            if (newViewsCreated)
                SaveAllViews();
        }

        /// <summary>
        /// Creates a new instance of ViewConfigurationObject
        /// </summary>
        public static ViewConfigurationObject CreateNewView()
        {
            ViewConfigurationObject newViewConfigurationObject = new ViewConfigurationObject();
            viewConfigurations.viewConfigurationObjects.Add(newViewConfigurationObject);

            return newViewConfigurationObject;
        }

        /// <summary>
        /// Deletes a given view (matched by GUID)
        /// </summary>
        public static void DeleteView(ViewConfigurationObject sourceViewConfigurationObject)
        {
            viewConfigurations.viewConfigurationObjects.RemoveAll(x => x.ViewGuid == sourceViewConfigurationObject.ViewGuid);
        }

        #endregion

        #region Search/Obtain Views

        public static List<ViewConfigurationObject> GetViewConfigurations(Type viewControl)
        {
            viewOwnerTypes.AddUnique(viewControl);
            return GetViewConfigurations(viewControl.ToString());
        }

        public static ViewConfigurationObject GetDefaultViewConfiguration(Type viewControl)
        {
            List<ViewConfigurationObject> viewConfigurations = GetViewConfigurations(viewControl);

            // The first view flagged default wins, then the first view of the control, and null if
            // the control has none.
            return viewConfigurations.FirstOrDefault(x => x.IsDefaultView == true) ?? viewConfigurations.FirstOrDefault();
        }

        public static List<ViewConfigurationObject> GetViewConfigurations(String viewControl)
        {
            return viewConfigurations.viewConfigurationObjects.Where(x => x.ViewControl == viewControl).ToList();
        }

        #endregion
    }
}
