/*
 * Keeps four chart series (programmed and measured voltage and current) of rounded, timestamped
 * values. Each value goes into a history list that is trimmed to a 10-hour span. When it matches
 * the active time scale, it also goes into a shorter visible list trimmed to ten divisions of the
 * current time per division. Points are tagged as they are inserted: a point is a minute-scale
 * point when more than a second has passed since the series' last such point, and an hour-scale
 * point when more than a minute has passed. Every mutator holds one shared Mutex, and GetAccess
 * and ReleaseAccess let a reader hold that same lock while reading the visible lists, which the
 * properties return as the live lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Prism.Mvvm;

using T = System.Timers;
using S = System.Collections.Generic;
using Model = VirtualControlPanel.CrossPlatform.Models;
using System.Windows;
using System.Threading;

namespace VirtualControlPanel.CrossPlatform.Services.RealTimeChart
{
    public class ChartRepository : IChartRepository
    {

        /// <summary>
        /// Time-per-division values in milliseconds. A scale only matches when
        /// UpdateTimePerDivision received exactly one of these, since InsertPoint and the match
        /// helpers compare with ==.
        /// </summary>
        const int MinutePerDevision = 1 * 60 * 1000;
        const int HundredMillePerDivision = 1 * 100;
        const int SeconedPerDivision = 1 * 1000;
        const int HourPerDevision = 1 * 60 * 60 * 1000;

        const int MaxDigitAfterPeriod = 2;
        /// <summary>
        /// Both windows span ten divisions: 10 × 3,600,000 ms = 10 hours for the history list, and
        /// for example 10 × 1000 ms = 10 s for the visible list at the seconds scale.
        /// </summary>
        const int NumberOfDevisions = 10;

        /// <summary>
        /// Starts at 0, which gives a visible window of 0 ms. Until a scale is set, trimming cuts
        /// each visible list down to one point and the new point is then appended, because the
        /// scale tests only run on lists holding more than one point.
        /// </summary>
        private int TimePerDivision;
        private readonly Mutex UpdateChartMutex;

        /// <summary>
        /// Per-series markers of the last point tagged minute-scale or hour-scale; null makes the
        /// next point tagged automatically. ClearAll does not reset them.
        /// </summary>
        private SuperPoint MeasuredVoltageLastMinutePoint;
        private SuperPoint ProgrammedVoltageLastMinutePoint;
        private SuperPoint MeasuredCurrentLastMinutePoint;
        private SuperPoint ProgrammedCurrentLastMinutePoint;

        private SuperPoint MeasuredVoltageLastHourPoint;
        private SuperPoint ProgrammedVoltageLastHourPoint;
        private SuperPoint MeasuredCurrentLastHourPoint;
        private SuperPoint ProgrammedCurrentLastHourPoint;

        /// <summary>
        /// The read-only properties hand out these same instances, so a reader enumerating one
        /// while a value is added sees it change unless it holds GetAccess.
        /// </summary>
        private List<Tuple<double, DateTime>> programmedVoltageList = new List<Tuple<double, DateTime>>();
        private List<Tuple<double, DateTime>> programmedCurrentList = new List<Tuple<double, DateTime>>();
        private List<Tuple<double, DateTime>> measuredVoltageList = new List<Tuple<double, DateTime>>();
        private List<Tuple<double, DateTime>> measuredCurrentList = new List<Tuple<double, DateTime>>();

        /// <summary>
        /// History of every inserted point for each series, trimmed only by the 10-hour span; the
        /// ClearAndFill methods rebuild the visible lists from these.
        /// </summary>
        private List<SuperPoint> fullProgrammedVoltageList = new List<SuperPoint>();
        private List<SuperPoint> fullProgrammedCurrentList = new List<SuperPoint>();
        private List<SuperPoint> fullMeasuredVoltageList = new List<SuperPoint>();
        private List<SuperPoint> fullMeasuredCurrentList = new List<SuperPoint>();

        private int MinuteInMilliSeconeds = 60 * 1000;
        private int SeconedInMilliSeconeds = 1 * 1000;

        public ChartRepository()
        {
            TimePerDivision = 0;
            UpdateChartMutex = new Mutex();
            MeasuredVoltageLastMinutePoint = null;
            ProgrammedVoltageLastMinutePoint = null;
            MeasuredCurrentLastMinutePoint = null;
            ProgrammedCurrentLastMinutePoint = null;
        }

        public IReadOnlyList<Tuple<double, DateTime>> ProgrammedVoltageList
        {
            get=> programmedVoltageList;
        }
        public IReadOnlyList<Tuple<double, DateTime>> ProgrammedCurrentList
        {
            get=>programmedCurrentList;
        }
        public IReadOnlyList<Tuple<double, DateTime>> MeasuredVoltageList
        {
            get=>measuredVoltageList;
        }
        public IReadOnlyList<Tuple<double, DateTime>> MeasuredCurrentList
        {
            get=>measuredCurrentList;
        } 

        /// <summary>
        /// Trims the history and visible list of one series, tags the new value and appends it. The
        /// marker arguments are ref so that assigning them updates the caller's field for that
        /// series; the lists are only mutated, never replaced.
        /// </summary>
        private void InsertPoint(ref List<Tuple<double, DateTime>> current, ref List<SuperPoint> full, ref SuperPoint LastMinutePoint, ref SuperPoint LastHourPoint, double newValue)
        {
            try
            {

                // Drops the oldest points while the span from first to last exceeds 36,000,000 ms.
                // Each removal shrinks the span, and with one point left the span is 0, so the
                // loop always ends.
                if (full.Count > 1)
                {
                    //remove old points
                    while ((full[full.Count - 1].TimeStamp - full[0].TimeStamp).TotalMilliseconds > HourPerDevision * NumberOfDevisions)
                    {
                        full.RemoveAt(0);
                    }
                }

                //milli
                int TotalMilliseconds = ((TimePerDivision) * NumberOfDevisions);
                // The window is measured from the newest point before the new one is added. For
                // example, at 1000 ms per division, points more than 10 s older than the last
                // point are dropped. The break keeps at least one point, so indexing never hits an
                // empty list.
                if (current.Count > 1)
                {
                    //remove old points from current visable points
                    while ((current[current.Count - 1].Item2 - current[0].Item2).TotalMilliseconds > TotalMilliseconds)
                    {
                        current.RemoveAt(0);
                        if (current.Count <= 1)
                        {
                            break;
                        }
                    }
                }

                //update value
                SuperPoint item = new SuperPoint(Math.Round(newValue, MaxDigitAfterPeriod));

                // Example: with the marker at 0 s, values at 0.5 s and 1.2 s are tagged false and
                // true (500 ms is not over 1000 ms, 1200 ms is), and the 1.2 s point becomes the
                // new marker.
                if (LastMinutePoint != null)
                {
                    item.IsMinutePoint = (item.TimeStamp - LastMinutePoint.TimeStamp).TotalMilliseconds > (SeconedInMilliSeconeds * 1);
                }
                else
                {
                    item.IsMinutePoint = true;
                }

                if (item.IsMinutePoint)
                {
                    LastMinutePoint = item;
                }

                // Same test with a 60,000 ms gap, so about one hour-scale point per minute is
                // kept, roughly 600 across a ten-hour window.
                if (LastHourPoint != null)
                {
                    item.IsHourPoint = (item.TimeStamp - LastHourPoint.TimeStamp).TotalMilliseconds > (MinuteInMilliSeconeds * 1);
                }
                else
                {
                    item.IsHourPoint = true;
                }

                if (item.IsHourPoint)
                {
                    LastHourPoint = item;
                }

                // History is appended whatever the tags, so a later rebuild can pick points for
                // any scale.
                full.Add(item);

                //Add point into chart list data
                if (current.Count > 1)
                {
                    // With two or more visible points, the new point is added only if its tag
                    // matches the active scale. IsSeconedPoint and IsHundredMillePoint come from
                    // SuperPoint itself and are not set here.
                    if (TimePerDivision == MinutePerDevision && item.IsMinutePoint)
                    {
                        current.Add(new Tuple<double, DateTime>(item.Value, item.TimeStamp));
                    }
                    else if (TimePerDivision == HourPerDevision && item.IsHourPoint)
                    {
                        current.Add(new Tuple<double, DateTime>(item.Value, item.TimeStamp));
                    }
                    else if (TimePerDivision == SeconedPerDivision && item.IsSeconedPoint)
                    {
                        current.Add(new Tuple<double, DateTime>(item.Value, item.TimeStamp));
                    }
                    else if (TimePerDivision == HundredMillePerDivision && item.IsHundredMillePoint)
                    {
                        current.Add(new Tuple<double, DateTime>(item.Value, item.TimeStamp));
                    }
                }
                else
                {
                    // With zero or one visible point, the value is added whatever its tags, which
                    // seeds the list again after a clear or trim.
                    current.Add(new Tuple<double, DateTime>(item.Value, item.TimeStamp));

                }
            }
            catch
            {
                //used for clear chart
                full.Clear();
                // Any exception during trimming or insertion empties both lists of this series;
                // the markers keep their points.
                current.Clear();
            }

        }

        public void AddProgrammedVoltageValue(double newValue)
        {
            // Each Add method locks the shared mutex around InsertPoint and passes its own series'
            // visible list, history and markers.
            this.UpdateChartMutex.WaitOne();
            this.InsertPoint(ref programmedVoltageList, ref fullProgrammedVoltageList, ref ProgrammedVoltageLastMinutePoint, ref ProgrammedVoltageLastHourPoint, newValue);
            UpdateChartMutex.ReleaseMutex();
        }

        public void AddProgrammedCurrentValue(double newValue)
        {
            this.UpdateChartMutex.WaitOne();
            this.InsertPoint(ref programmedCurrentList, ref fullProgrammedCurrentList, ref ProgrammedCurrentLastMinutePoint, ref ProgrammedCurrentLastHourPoint, newValue);
            UpdateChartMutex.ReleaseMutex();
        }

        public void AddMeasuredVoltageValue(double newValue)
        {
            this.UpdateChartMutex.WaitOne();
            this.InsertPoint(ref measuredVoltageList, ref fullMeasuredVoltageList, ref MeasuredVoltageLastMinutePoint, ref MeasuredVoltageLastHourPoint, newValue);
            UpdateChartMutex.ReleaseMutex();
        }

        public void AddMeasuredCurrentValue(double newValue)
        {
            this.UpdateChartMutex.WaitOne();
            this.InsertPoint(ref measuredCurrentList, ref fullMeasuredCurrentList, ref MeasuredCurrentLastMinutePoint, ref MeasuredCurrentLastHourPoint, newValue);
            UpdateChartMutex.ReleaseMutex();
        }

        /// <summary>
        /// Rebuilds both current visible lists from history with the present TimePerDivision. The
        /// filter judges each point on its own, so the result can differ from what incremental
        /// insertion built, which adds unconditionally when the list is short.
        /// </summary>
        public void ClearAndFillCurrentlines()
        {
            this.UpdateChartMutex.WaitOne();

            measuredCurrentList.Clear();
            for (int i = 0; i < fullMeasuredCurrentList.Count; i++)
            {
                if (IsValidePoint(fullMeasuredCurrentList, i, TimePerDivision))
                {

                    measuredCurrentList.Add(new Tuple<double, DateTime>(fullMeasuredCurrentList[i].Value, fullMeasuredCurrentList[i].TimeStamp));
                }
            }

            programmedCurrentList.Clear();
            for (int i = 0; i < fullProgrammedCurrentList.Count; i++)
            {
                if (IsValidePoint(fullProgrammedCurrentList, i, TimePerDivision))
                {

                    programmedCurrentList.Add(new Tuple<double, DateTime>(fullProgrammedCurrentList[i].Value, fullProgrammedCurrentList[i].TimeStamp));
                }
            }
            UpdateChartMutex.ReleaseMutex();
        }

        /// <summary>
        /// Same rebuild for the voltage series; voltage and current are rebuilt by separate calls,
        /// each taking the lock once.
        /// </summary>
        public void ClearAndFillVoltagelines()
        {
            this.UpdateChartMutex.WaitOne();

            measuredVoltageList.Clear();

            for (int i = 0; i < fullMeasuredVoltageList.Count; i++)
            {
                if (IsValidePoint(fullMeasuredVoltageList, i, TimePerDivision))
                {
                    measuredVoltageList.Add(new Tuple<double, DateTime>(fullMeasuredVoltageList[i].Value, fullMeasuredVoltageList[i].TimeStamp));
                }
            }
            programmedVoltageList.Clear();
            for (int i = 0; i < fullProgrammedVoltageList.Count; i++)
            {
                if (IsValidePoint(fullProgrammedVoltageList, i, TimePerDivision))
                {
                    programmedVoltageList.Add(new Tuple<double, DateTime>(fullProgrammedVoltageList[i].Value, fullProgrammedVoltageList[i].TimeStamp));
                }
            }
            UpdateChartMutex.ReleaseMutex();
        }

        /// <summary>
        /// Empties the visible and history lists of all four series under one lock.
        /// </summary>
        public void ClearAll()
        {
            this.UpdateChartMutex.WaitOne();
            measuredCurrentList.Clear();
            fullMeasuredCurrentList.Clear();
            programmedCurrentList.Clear();
            fullProgrammedCurrentList.Clear();
            measuredVoltageList.Clear();
            fullMeasuredVoltageList.Clear();
            programmedVoltageList.Clear();
            fullProgrammedVoltageList.Clear();
            this.UpdateChartMutex.ReleaseMutex();
        }

        /// <summary>
        /// Blocks until the shared mutex is free. A Mutex is owned by a thread, so ReleaseAccess
        /// must run on the same thread, and Add, rebuild and clear calls wait until it does.
        /// </summary>
        public bool GetAccess()
        {
            return this.UpdateChartMutex.WaitOne();
        }
        public void ReleaseAccess()
        {
            this.UpdateChartMutex.ReleaseMutex();
        }

        /// <summary>
        /// Only stores the value and takes no lock. The visible lists keep their points until the
        /// next insert trims them or a ClearAndFill call rebuilds them.
        /// </summary>
        public void UpdateTimePerDivision(int TimePerDevision)
        {
            this.TimePerDivision = TimePerDevision;
        }

        /// <summary>
        /// Keeps a history point when it is less than ten divisions older than the newest history
        /// point and its tag matches the active scale. The test is strict, so a point exactly at
        /// the edge is dropped. The window uses the parameter, while the tag tests use the
        /// TimePerDivision field.
        /// </summary>
        private bool IsValidePoint(IEnumerable<SuperPoint> points, int index, int TimePerDevision)
        {
            //milli
            int TotalMilliseconds = ((TimePerDevision) * NumberOfDevisions);
            if ((points.ElementAt(points.Count() - 1).TimeStamp - points.ElementAt(index).TimeStamp).TotalMilliseconds < TotalMilliseconds)
            {
                if (IsHourTimeScaleMatch(points.ElementAt(index)) ||
                    IsMinuteTimeScaleMatch(points.ElementAt(index)) ||
                    IsSeconedTimeScaleMatch(points.ElementAt(index)) ||
                    IsHundredMilleTimeScaleMatch(points.ElementAt(index)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each helper is true only when the point has the tag for the scale TimePerDivision
        /// currently equals; the four constants differ, so at most one helper can hold.
        /// </summary>
        private bool IsHourTimeScaleMatch(SuperPoint point) => point.IsHourPoint && TimePerDivision == HourPerDevision;

        private bool IsMinuteTimeScaleMatch(SuperPoint point) => point.IsMinutePoint && TimePerDivision == MinutePerDevision;

        private bool IsSeconedTimeScaleMatch(SuperPoint point) => point.IsSeconedPoint && TimePerDivision == SeconedPerDivision;

        private bool IsHundredMilleTimeScaleMatch(SuperPoint point) => point.IsHundredMillePoint && TimePerDivision == HundredMillePerDivision;

    }
}
