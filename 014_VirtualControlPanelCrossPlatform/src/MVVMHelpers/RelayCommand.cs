/*
 * Wraps a parameterless action as a Prism delegate command by passing it straight to the base
 * constructor.
 */
using Prism.Commands;
using System;

namespace VirtualControlPanel.CrossPlatform.MVVMHelpers
{
    public class RelayCommand : DelegateCommand
    {
        public RelayCommand(Action executeMethod) : base(executeMethod) { }
    }
}
