/*
 * Backs a sub-window that lists chart choices and closes on command. The Charts collection is
 * created on first access and kept for the life of the view model. SetEntries refills it in place,
 * and CloseCommand, also created on first access, calls CloseWindow from the base class.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.CrossPlatform.Models.ChartSelection;
using System.Collections.Generic;

namespace VirtualControlPanel.GUI.ViewModels.DC.ChartSelection
{
    class ChartSelectionViewModel : SubWindowBaseViewModel
    {

        #region CTOR

        public ChartSelectionViewModel()
        {
        }
        #endregion
        #region properties
        private  ObservableCollection<ChartSelectionModel> charts;
        public ObservableCollection<ChartSelectionModel> Charts
        {
            get
            {
                if (charts == null)
                {
                    charts = new ObservableCollection<ChartSelectionModel>();
                }
                return charts;
            }
        }

        /// <summary>
        /// Clears and refills the existing collection instead of replacing it, so anything bound to
        /// Charts keeps the same instance and sees the change through collection notifications.
        /// </summary>
        public void SetEntries(IEnumerable<ChartSelectionModel> charts)
        {
            Charts.Clear();
            Charts.AddRange(charts);
        }
        #endregion


        #region close
        private ICommand closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                if(closeCommand == null)
                {
                    closeCommand = new RelayCommand(CloseExecute);
                }
                return closeCommand;
            }
        }

        private void CloseExecute()
        {
            CloseWindow();
        }

        #endregion

    }
}
