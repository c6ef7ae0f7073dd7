/*
 * Contract for four timestamped series feeding a real-time chart: programmed and measured voltage
 * and current. It also has methods for adding and clearing values and for acquiring and releasing
 * access.
 */
using System;
using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Services.RealTimeChart;

public interface IChartRepository {

    /// <summary>
    /// Each entry pairs a value with a DateTime, yet the Add methods take only the value.
    /// </summary>
    IReadOnlyList<Tuple<double, DateTime>> ProgrammedVoltageList { get; }
    IReadOnlyList<Tuple<double, DateTime>> ProgrammedCurrentList { get; }
    IReadOnlyList<Tuple<double, DateTime>> MeasuredVoltageList { get; }
    IReadOnlyList<Tuple<double, DateTime>> MeasuredCurrentList { get; }

    public void AddProgrammedVoltageValue(double newValue);
    public void AddProgrammedCurrentValue(double newValue);
    public void AddMeasuredVoltageValue(double newValue);
    public void AddMeasuredCurrentValue(double newValue);

    public void UpdateTimePerDivision(int TimePerDevision);
    public void ClearAll();
    public void ClearAndFillVoltagelines();
    public void ClearAndFillCurrentlines();

    /// <summary>
    /// GetAccess reports through its bool whether access was obtained, and ReleaseAccess takes no
    /// argument.
    /// </summary>
    public bool GetAccess();
    public void ReleaseAccess();

}
