namespace VirtualControlPanel.GUI.Models.WaveformModels;

/// <summary>
/// Imported with using static by WaveformViewModel, which starts and ends a waveform run with
/// SetOUTPut(OutputState.On) and SetOUTPut(OutputState.Off).
/// </summary>
internal static class WaveformSequencerService
{
    /// <summary>The output-state words, the same ones the other view models send ("on", "off").</summary>
    internal static class OutputState
    {
        public const string On = "on";
        public const string Off = "off";
    }
}
