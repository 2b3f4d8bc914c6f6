/*
 * Raises a static event that tells subscribers the filter configuration has changed, and runs
 * every handler on the caller's thread before returning.
 */
namespace Alnevio.Platform.WinUI
{
    public class SynchronousEvents
    {
        public static event FilterConfigurationUpdatedHandler filterConfigurationUpdatedEvent;
        public delegate void FilterConfigurationUpdatedHandler();

        public static void OnFilterConfigurationUpdatedEvent()
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if (filterConfigurationUpdatedEvent != null)
            {
                filterConfigurationUpdatedEvent();
            }
        }
    }
}
