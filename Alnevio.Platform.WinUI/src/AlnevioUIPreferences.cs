/*
 * Lets the host application plug its own settings storage into the UI layer through static
 * delegate hooks. Each property forwards reads and writes to its matching get/set delegate when
 * one has been assigned. Until then, reads return a fixed default (an empty string, 100, 300 or
 * false), and writes are dropped without error. Save only forwards to savePreferences, so
 * persisting values is entirely the host's job, and setting a property does not save it.
 */
namespace Alnevio.Platform.WinUI {
   using System;

   /// <summary>
   /// All members are static, so one wiring serves every dialog and control in the process.
   /// </summary>
   public class AlnevioUIPreferences {
      // Method to call when user settings need to be saved (deferred to calling code to wire-up).
      public static Action savePreferences = null;

      // Required in order to get/set user settings (deferred to calling code to wire-up).
      public static Func<string> getDialogBoxLastHeight = null;
      public static Func<string> getDialogBoxLastWidth = null;
      public static Func<int> getSearchPeripheralPanelHeight = null;
      public static Func<bool> getUpdateColumnWidthOnResize = null;
      public static Func<int> getMaxColumnWidth = null;
      public static Func<bool> getArrangeSearchPanelsVertically = null;
      public static Func<bool> getArrangeChangeComponentPanelsVertically = null;

      public static Action<string> setDialogBoxLastHeight = null;
      public static Action<string> setDialogBoxLastWidth = null;
      public static Action<int> setSearchPeripheralPanelHeight = null;
      public static Action<bool> setUpdateColumnWidthOnResize = null;
      public static Action<int> setMaxColumnWidth = null;
      public static Action<bool> setArrangeSearchPanelsVertically = null;
      public static Action<bool> setArrangeChangeComponentPanelsVertically = null;

      /// <summary>
      /// Does nothing if savePreferences has not been assigned, so unwired hosts lose nothing but
      /// persistence.
      /// </summary>
      public static void Save() {
         if (savePreferences != null) {
            savePreferences();
         }
      }

      /// <summary>
      /// Kept as a string rather than a number; callers must parse it and handle the empty-string
      /// default.
      /// </summary>
      public static string DialogBoxLastHeight {
         get {
            if (getDialogBoxLastHeight != null) {
               return getDialogBoxLastHeight();
            }
            return string.Empty;
         }
         set {
            if (setDialogBoxLastHeight != null) {
               setDialogBoxLastHeight(value);
            }
         }
      }

      public static string DialogBoxLastWidth {
         get {
            if (getDialogBoxLastWidth != null) {
               return getDialogBoxLastWidth();
            }
            return string.Empty;
         }
         set {
            if (setDialogBoxLastWidth != null) {
               setDialogBoxLastWidth(value);
            }
         }
      }

      /// <summary>
      /// Falls back to 100 when no getter is wired.
      /// </summary>
      public static int SearchPeripheralPanelHeight {
         get {
            if (getSearchPeripheralPanelHeight != null) {
               return getSearchPeripheralPanelHeight();
            }
            return 100;
         }
         set {
            if (setSearchPeripheralPanelHeight != null) {
               setSearchPeripheralPanelHeight(value);
            }
         }
      }

      /// <summary>
      /// Reads false when unwired, so column widths are not adjusted on resize until the host opts
      /// in.
      /// </summary>
      public static bool UpdateColumnWidthOnResize {
         get {
            if (getUpdateColumnWidthOnResize != null) {
               return getUpdateColumnWidthOnResize();
            }
            return false;
         }
         set {
            if (setUpdateColumnWidthOnResize != null) {
               setUpdateColumnWidthOnResize(value);
            }
         }
      }

      /// <summary>
      /// Falls back to 300 when no getter is wired.
      /// </summary>
      public static int MaxColumnWidth {
         get {
            if (getMaxColumnWidth != null) {
               return getMaxColumnWidth();
            }
            return 300;
         }
         set {
            if (setMaxColumnWidth != null) {
               setMaxColumnWidth(value);
            }
         }
      }

      /// <summary>
      /// Reads false when unwired, as does ArrangeChangeComponentPanelsVertically below.
      /// </summary>
      public static bool ArrangeSearchPanelsVertically {
         get {
            if (getArrangeSearchPanelsVertically != null) {
               return getArrangeSearchPanelsVertically();
            }
            return false;
         }
         set {
            if (setArrangeSearchPanelsVertically != null) {
               setArrangeSearchPanelsVertically(value);
            }
         }
      }

      public static bool ArrangeChangeComponentPanelsVertically {
         get {
            if (getArrangeChangeComponentPanelsVertically != null) {
               return getArrangeChangeComponentPanelsVertically();
            }
            return false;
         }
         set {
            if (setArrangeChangeComponentPanelsVertically != null) {
               setArrangeChangeComponentPanelsVertically(value);
            }
         }
      }
   }
}
