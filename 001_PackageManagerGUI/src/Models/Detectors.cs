/*
 * Finds running processes of the main application and holds simple bindable records of a process.
 * VCPDetector selects processes by name through NameResolver, then keeps only those whose main
 * window title contains the expected window name. VCPProcessModel pairs a process identifier and a
 * name as strings that notify the view when they are set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using FenleVik.WindowsHelpers.MessageBox;
using PackageManager.GUI.Helpers;

namespace PackageManager.GUI.Models
{
    static class VCPDetector
    {
        public static IEnumerable<Process> GetAllOPenedVCPProcesses()
        {
            // A process name with no running match yields an empty array, so the method then
            // returns an empty list rather than null.
            var current_processes = Process.GetProcessesByName(NameResolver.PRIROVEXApplicationNme);
            List<Process> app_processes = new List<Process>();

            foreach (var process in current_processes)
            {
                // String.Contains is an ordinal, case-sensitive match, so a title that differs
                // only in letter case is not kept.
                if (process.MainWindowTitle.Contains(NameResolver.PRIROVEXApplicationMainWindowName))
                {
                    app_processes.Add(process);
                }
            }
            return app_processes;
        }
    }

    class VCPProcessModel : FenleVik.CoreHelpers.UI.SynchronizeDispatcher
    {
        private string processID;
        public string ProcessID 
        {
            get { return processID; }
            set
            {
                processID = value;
                OnPropertyChanged(nameof(ProcessID));
            }
        }


        private string processName;
        public string ProcessName 
        {
            get { return processName; }
            set
            {
                processName = value;
                OnPropertyChanged(nameof(ProcessName));
            }
        }


        public VCPProcessModel(string ProcessID, string ProcessName)
        {
            // Assigns through the setters, so both change notifications fire during construction;
            // the this qualifier is needed because the parameters share the property names.
            this.ProcessID = ProcessID;
            this.ProcessName = ProcessName;
        }
    }
}
