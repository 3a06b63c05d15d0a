namespace XO
{

    /// <summary>
    /// What the toolbars last chose: the timebase with its rate and count, and the trigger mode.
    /// </summary>
    public struct CaptureSetup
    {
        public AquisitionSetup Aquisition;
        public TriggerModes TriggerMode;
    }

    /// <summary>
    /// The triggering toolbar's modes; the converter's own edge directions are
    /// XO.DeviceModel.TriggerModes.
    /// </summary>
    public enum TriggerModes
    {
        None,
        Auto,
        Repeat,
        Single
    }
}
