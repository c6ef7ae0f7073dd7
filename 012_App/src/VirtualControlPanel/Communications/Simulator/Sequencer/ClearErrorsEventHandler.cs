/*
 * Declares the handler signature receiving a ClearErrorsEvent with its sender.
 */
using System;
using VirtualControlPanel.Communications.Simulator.Sequencer;

namespace VirtualControlPanel.Communications.Simulator.Sequencer
{
    public delegate void ClearErrorsEventHandler(Object sender, ClearErrorsEvent e);
}
