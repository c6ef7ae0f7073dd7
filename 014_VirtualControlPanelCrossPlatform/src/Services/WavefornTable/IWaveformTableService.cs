using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Services.WavefornTable;

/// <summary>
/// Waveform table editing; Initialize must set Length before points are read or validated.
/// </summary>
public interface IWaveformTableService
{
    /// <summary>
    /// Initializes the function with the indicated length and empty points
    /// </summary>
    void Initialize(int Length);
    int Length { get; }

    /// <summary>
    /// For ARB functions, it returns the Y values of each point
    /// For ARB* functions, it returnst the Parameter value of each point
    /// </summary>
    IEnumerable<TablePoint> GetList();
    /// <summary>
    /// For ARB functions, it returns the time of each point
    /// For ARB* functions, it returnst the Time value of each point
    /// </summary>
    IEnumerable<TablePoint> GetList(IEnumerable<TablePoint> points);

    IEnumerable<TablePoint> GetWave();
    IEnumerable<TablePoint> GetWave(IEnumerable<TablePoint> points);
    /// <summary>
    /// Parses one row from text and checks parameter and time against the given limits.
    /// </summary>
    TablePoint HandlePoint(string parameter, string time, string index, double MaxParameter, double MinParameter, double MaxTime, double MinTime);
    /// <summary>
    /// Checks the whole point sequence against the same parameter and time limits used per point.
    /// </summary>
    bool IsSequenceValid(double MaxParameter, double MinParameter, double MaxTime, double MinTime);
}
