/*
 * Z+ variant of the Miscellaneous tab that adds four numbered memory cells for save and restore.
 * Each of the eight commands disables the shared Save or Restore flag and then passes its cell
 * number to SendSaveCommand or SendRestoreCommand in the base class, whose reply handlers
 * re-enable the flag. InitialClass also makes both multi-cell panels visible.
 */
using System.Windows;
using System.Windows.Input;
using VirtualControlPanel.GUI.ViewModels.Base;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.ZPlus
{
    internal abstract class BaseZPlusMiscellaneousViewModel : BaseMiscellaneousViewModel
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public BaseZPlusMiscellaneousViewModel() : base() { }

        #region Variables
        private Visibility saveMultipleVisibility;
        private Visibility restoreMultipleVisibility;
        #endregion

        #region Properties
        /// <summary>
        /// These cell numbers are passed unchanged to the base send methods. None of them is empty,
        /// so those methods never take their null branch for these commands.
        /// </summary>
        private const string Cell1Parameter = "1";
        private const string Cell2Parameter = "2";
        private const string Cell3Parameter = "3";
        private const string Cell4Parameter = "4";

        /// <summary>
        /// Both visibility setters raise OnPropertyChanged on every assignment; InitialClass sets
        /// them to Visible.
        /// </summary>
        public Visibility SaveMultipleVisibility
        {
            get { return saveMultipleVisibility; }
            set
            {
                saveMultipleVisibility = value;
                OnPropertyChanged(nameof(SaveMultipleVisibility));
            }
        }
        public Visibility RestoreMultipleVisibility
        {
            get { return restoreMultipleVisibility; }
            set
            {
                restoreMultipleVisibility = value;
                OnPropertyChanged(nameof(RestoreMultipleVisibility));
            }
        }
        #endregion

        #region Save1

        private ICommand save1Command;
        public ICommand Save1Command
        {
            get
            {
                return save1Command ??= new RelayCommand(Save1Execute);
            }
        }

        /// <summary>
        /// SaveEnabled is shared by all four save commands, so clearing it before sending disables
        /// every save button until IsSetSAVAccepted runs, or until SendSaveCommand finds the error
        /// queue not empty. The other three save handlers work the same way.
        /// </summary>
        private void Save1Execute(object _)
        {
            SaveEnabled = false;
            SendSaveCommand(Cell1Parameter);
        }
        #endregion

        #region Save2

        private ICommand save2Command;
        public ICommand Save2Command
        {
            get
            {
                return save2Command ??= new RelayCommand(Save2Execute);
            }
        }

        private void Save2Execute(object _)
        {
            SaveEnabled = false;
            SendSaveCommand(Cell2Parameter);
        }

        #endregion

        #region Save3

        private ICommand save3Command;
        public ICommand Save3Command
        {
            get
            {
                return save3Command ??= new RelayCommand(Save3Execute);
            }
        }

        private void Save3Execute(object _)
        {
            SaveEnabled = false;
            SendSaveCommand(Cell3Parameter);
        }

        #endregion

        #region Save4

        private ICommand save4Command;
        public ICommand Save4Command
        {
            get
            {
                return save4Command ??= new RelayCommand(Save4Execute);
            }
        }

        private void Save4Execute(object _)
        {
            SaveEnabled = false;
            SendSaveCommand(Cell4Parameter);
        }

        #endregion

        #region Restore1

        private ICommand restore1Command;
        public ICommand Restore1Command
        {
            get
            {
                return restore1Command ??= new RelayCommand(Restore1Execute);
            }
        }

        /// <summary>
        /// RestoreEnabled is shared by all four restore commands, so one pending recall blocks the
        /// others until IsSetRCLAccepted runs or the error queue check fails. The other three
        /// restore handlers work the same way.
        /// </summary>
        private void Restore1Execute(object _)
        {
            RestoreEnabled = false;
            SendRestoreCommand(Cell1Parameter);
        }
        #endregion

        #region Restore2

        private ICommand restore2Command;
        public ICommand Restore2Command
        {
            get
            {
                return restore2Command ??= new RelayCommand(Restore2Execute);
            }
        }

        private void Restore2Execute(object _)
        {
            RestoreEnabled = false;
            SendRestoreCommand(Cell2Parameter);
        }
        #endregion

        #region Restore3

        private ICommand restore3Command;
        public ICommand Restore3Command
        {
            get
            {
                return restore3Command ??= new RelayCommand(Restore3Execute);
            }
        }

        private void Restore3Execute(object _)
        {
            RestoreEnabled = false;
            SendRestoreCommand(Cell3Parameter);
        }
        #endregion

        #region Restore4

        private ICommand restore4Command;
        public ICommand Restore4Command
        {
            get
            {
                return restore4Command ??= new RelayCommand(Restore4Execute);
            }
        }

        private void Restore4Execute(object _)
        {
            RestoreEnabled = false;
            SendRestoreCommand(Cell4Parameter);
        }
        #endregion

        /// <summary>
        /// The base runs first so the enable and mode flags are set. The two panels are then made
        /// visible whatever the value of ConnectionState.
        /// </summary>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);

            SaveMultipleVisibility = Visibility.Visible;
            RestoreMultipleVisibility = Visibility.Visible;
        }
    }
}
