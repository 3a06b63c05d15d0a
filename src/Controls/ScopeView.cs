using SnS.Controls;


namespace XO.Controls
{

    /// <summary>
    /// The main window's signal view: one Y axis and one trace per channel, set up by MainForm.
    /// </summary>
    public class ScopeView : SignalView
    {
    }
}
