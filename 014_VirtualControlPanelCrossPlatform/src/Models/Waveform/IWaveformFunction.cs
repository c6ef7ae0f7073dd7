/*
 * Contract for a waveform over time: a point list, a point lookup by ulong time, mode, wave kind
 * and duration.
 */
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform;

public interface IWaveformFunction
{
    IEnumerable<WaveformPoint> Points { get; }
    WaveformPoint GetValue(ulong time);

    EWaveformMode Mode { get; }
    EWaveformFunction Wave { get; }
    ulong Duration { get; }
    string WaveName();
}
