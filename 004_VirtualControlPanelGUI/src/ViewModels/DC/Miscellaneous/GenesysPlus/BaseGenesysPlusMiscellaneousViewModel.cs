/*
 * A Genesys+ base that offers four numbered memory cells for save and restore, plus a confirmed
 * factory reset. Each of the eight commands is created lazily. When run, a command clears the
 * shared SaveEnabled or RestoreEnabled flag and calls the inherited send method with a cell string
 * from "1" to "4". A factory reset first asks the user, then stops background queries and sends
 * the reset with an optional interface mode. On reply it removes the main connection and fully
 * disconnects the device. InitialClass runs base setup before making both multiple-cell panels
 * visible.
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

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.GenesysPlus
{
    internal abstract class BaseGenesysPlusMiscellaneousViewModel : BaseMiscellaneousViewModel
    {
        #region Constants

        /// <summary>
        /// Cell numbers are kept as strings because they go straight to the inherited save and
        /// restore senders. Those senders take a string argument; the single-slot Genesys models
        /// pass null there instead.
        /// </summary>
        private const String Cell1Parameter = "1";
        private const String Cell2Parameter = "2";
        private const String Cell3Parameter = "3";
        private const String Cell4Parameter = "4";

        #endregion

        #region Attributes

        private Visibility saveMultipleVisibility;
        private Visibility restoreMultipleVisibility;

        #region Commands

        private ICommand save1Command;
        private ICommand save2Command;
        private ICommand save3Command;
        private ICommand save4Command;
        private ICommand restore1Command;
        private ICommand restore2Command;
        private ICommand restore3Command;
        private ICommand restore4Command;

        #endregion

        #endregion

        #region Constructors

        public BaseGenesysPlusMiscellaneousViewModel() : base()
        { }

        #endregion

        #region Properties

        #region SaveVisibility

        public Visibility SaveMultipleVisibility
        {
            get { return this.saveMultipleVisibility; }
            set
            {
                this.saveMultipleVisibility = value;
                this.OnPropertyChanged("SaveMultipleVisibility");
            }
        }

        public Visibility RestoreMultipleVisibility
        {
            get { return this.restoreMultipleVisibility; }
            set
            {
                this.restoreMultipleVisibility = value;
                this.OnPropertyChanged("RestoreMultipleVisibility");
            }
        }

        #endregion

        #region Save

        public ICommand Save1Command
        {
            get
            {
                // The command is created on first read and cached, so the getter returns the same
                // instance on every later read.
                if (this.save1Command == null)
                {
                    this.save1Command = new RelayCommand(this.Save1Execute);
                }
                return this.save1Command;
            }
        }

        private void Save1Execute(object a)
        {
            // All four save commands clear the same SaveEnabled flag, so saving to any cell
            // affects that one shared flag. Example: Save3Command runs Save3Execute, which sets
            // SaveEnabled false and sends "3".
            this.SaveEnabled = false;
            this.SendSaveCommand(Cell1Parameter);
        }

        public ICommand Save2Command
        {
            get
            {
                if (this.save2Command == null)
                {
                    this.save2Command = new RelayCommand(this.Save2Execute);
                }
                return this.save2Command;
            }
        }

        private void Save2Execute(object a)
        {
            this.SaveEnabled = false;
            this.SendSaveCommand(Cell2Parameter);
        }

        public ICommand Save3Command
        {
            get
            {
                if (this.save3Command == null)
                {
                    this.save3Command = new RelayCommand(this.Save3Execute);
                }
                return this.save3Command;
            }
        }

        private void Save3Execute(object a)
        {
            this.SaveEnabled = false;
            this.SendSaveCommand(Cell3Parameter);
        }

        public ICommand Save4Command
        {
            get
            {
                if (this.save4Command == null)
                {
                    this.save4Command = new RelayCommand(this.Save4Execute);
                }
                return this.save4Command;
            }
        }

        private void Save4Execute(object a)
        {
            this.SaveEnabled = false;
            this.SendSaveCommand(Cell4Parameter);
        }

        #endregion

        #region Restore

        public ICommand Restore1Command
        {
            get
            {
                if (this.restore1Command == null)
                {
                    this.restore1Command = new RelayCommand(this.Restore1Execute);
                }
                return this.restore1Command;
            }
        }

        private void Restore1Execute(object a)
        {
            // The restore commands mirror the save commands. Each clears the shared RestoreEnabled
            // flag and passes its own cell string; for example, Restore2Execute sends "2".
            this.RestoreEnabled = false;
            this.SendRestoreCommand(Cell1Parameter);
        }

        public ICommand Restore2Command
        {
            get
            {
                if (this.restore2Command == null)
                {
                    this.restore2Command = new RelayCommand(this.Restore2Execute);
                }
                return this.restore2Command;
            }
        }

        private void Restore2Execute(object a)
        {
            this.RestoreEnabled = false;
            this.SendRestoreCommand(Cell2Parameter);
        }

        public ICommand Restore3Command
        {
            get
            {
                if (this.restore3Command == null)
                {
                    this.restore3Command = new RelayCommand(this.Restore3Execute);
                }
                return this.restore3Command;
            }
        }

        private void Restore3Execute(object a)
        {
            this.RestoreEnabled = false;
            this.SendRestoreCommand(Cell3Parameter);
        }

        public ICommand Restore4Command
        {
            get
            {
                if (this.restore4Command == null)
                {
                    this.restore4Command = new RelayCommand(this.Restore4Execute);
                }
                return this.restore4Command;
            }
        }

        private void Restore4Execute(object a)
        {
            this.RestoreEnabled = false;
            this.SendRestoreCommand(Cell4Parameter);
        }

        /// <summary>
        /// This is protected so derived panels can attach their own factory reset button to it.
        /// InterfaceMode defaults to null and is passed unchanged to the reset request. Because it
        /// is async void, callers cannot await it, and it returns to its caller at the first
        /// pending await.
        /// </summary>
        protected async void OnFactoryResetButton(string InterfaceMode= null)
        {
            var Confirm = await HasUserConfirmFactoryReset();
            if (Confirm)
            {                
                // Background queries are stopped only after the user confirms, so a No answer
                // leaves polling as it was. They are not turned back on here, because the reply
                // callback ends the connection.
                this.BackgroundQueriesEnable(false);
                Programming.SetSYSTemFRST(InterfaceMode, GetInteractiveMsgOptin(SetSYSTemFRSTCallback));
            }
        }

        /// <summary>
        /// This runs for any reply, since the message is not examined. It publishes the
        /// main-connection removal event with true, then fully disconnects by device key.
        /// </summary>
        private void SetSYSTemFRSTCallback(IReceivedMessage receivedMessage)
        {            
            VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventsManager.Instance.eventHanlder.GetEvent<RemoveMainConnectionFromMultiModelEvent>().Publish(true);
            BaseCoreViewModel.FullDisconnection(Device.Key);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Derived classes that override this must call it to keep the multiple-cell save and
        /// restore panels visible.
        /// </summary>
        protected override void InitialClass(Boolean ConnectionState)
        {
            base.InitialClass(ConnectionState);
            this.SaveMultipleVisibility = Visibility.Visible;
            this.RestoreMultipleVisibility = Visibility.Visible;
        }

        #endregion
    }
}
