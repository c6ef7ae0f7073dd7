/*
 * Provides the save and restore controls shared by the Genesys family, on top of the common
 * miscellaneous view model. Each button press clears the matching enabled flag and then passes a
 * null slot argument to the inherited send method, so these models save or restore without
 * choosing a memory cell. InitialClass runs the base setup first and then shows both controls.
 * Derived classes that override it must call it to keep them visible.
 */
using System;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using System.Windows;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.UserMessages;
using Prism.Events;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.Genesys
{
    internal abstract class BaseGenesysMiscellaneousViewModel : BaseMiscellaneousViewModel
    {
        #region Attributes

        private Visibility saveVisibility;
        private Visibility restoreVisibility;

        #region Commands

        private ICommand saveCommand;
        private ICommand restoreCommand;

        #endregion

        #endregion

        #region Constructors

        public BaseGenesysMiscellaneousViewModel() : base()
        { }

        #endregion

        #region Properties

        #region Visibility

        public Visibility SaveVisibility
        {
            get { return this.saveVisibility; }
            set
            {
                this.saveVisibility = value;
                // The string must match the property name exactly, or bound views won't refresh.
                // The event is raised even when the value is unchanged.
                this.OnPropertyChanged("SaveVisibility");
            }
        }

        public Visibility RestoreVisibility
        {
            get { return this.restoreVisibility; }
            set
            {
                this.restoreVisibility = value;
                this.OnPropertyChanged("RestoreVisibility");
            }
        }

        #endregion

        #region Save

        public ICommand SaveCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // command instance.
                if (this.saveCommand == null)
                {
                    this.saveCommand = new RelayCommand(this.SaveExecute);
                }
                return this.saveCommand;
            }
        }

        private void SaveExecute(object a)
        {
            // The flag is cleared before the send, so a second press is blocked from that point.
            // Null passes no memory cell number, unlike the numbered variants in the GenesysPlus
            // base.
            this.SaveEnabled = false;
            this.SendSaveCommand(null);
        }

        #endregion

        #region Restore

        public ICommand RestoreCommand
        {
            get
            {
                if (this.restoreCommand == null)
                {
                    this.restoreCommand = new RelayCommand(this.RestoreExecute);
                }
                return this.restoreCommand;
            }
        }

        private void RestoreExecute(object a)
        {
            this.RestoreEnabled = false;
            this.SendRestoreCommand(null);
        }

        #endregion

        #endregion

        #region Methods

        protected override void InitialClass(Boolean ConnectionState)
        {
            base.InitialClass(ConnectionState);
            this.SaveVisibility = Visibility.Visible;
            this.RestoreVisibility = Visibility.Visible;
        }

        #endregion
    }
}
