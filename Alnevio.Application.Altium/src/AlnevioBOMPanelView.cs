namespace Alnevio.Application.Altium
{
    /// <summary>
    /// The host's view of the persistent "Alnevio Search" panel: the panel form under the view
    /// name and caption the host shows it by.
    /// </summary>
    public class AlnevioBOMPanelView : DXP.ServerPanelView
    {
        public AlnevioBOMPanelView(AlnevioPersistentPanelForm panelForm, string viewName, string caption)
            : base(panelForm, viewName, caption)
        {
        }
    }
}
