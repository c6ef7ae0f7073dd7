/*
 * Drives a keyword search box that lets the user jump to a view by typing a word. When a device
 * connects, the panel is shown and filled with words from a TabFeaturesResolver built from the
 * device's series, language and interface. When it disconnects, the panel is collapsed, the
 * resolver dropped and the word list emptied. Running the search command asks the current resolver
 * for the view matching SearchText and publishes a DisplayViewEvent with it. Show and Hide make
 * their changes through SynchronizeDispatcher, and they share the resolver field with the command.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Models.AutoCompleteWords;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.CrossPlatform.Services.AutoCompleteWords;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.GUI.ViewModels.KeywordNavigation
{
    internal class KeywordNavigationViewModel : ConstantBaseViewModel, IKeywordNavigation
    {
        /// <summary>
        /// Starts hidden, so the search box is collapsed and holds no words until a connection
        /// shows it.
        /// </summary>
        public KeywordNavigationViewModel()
        {
            Hide();
        }

        #region Properties

        /// <summary>
        /// Null while hidden. Show sets it and Hide clears it, so the search command only finds
        /// views after Show has run.
        /// </summary>
        private TabFeaturesResolver tabFeaturesResolver;
        private Visibility keywordNavigationVisibility;
        public Visibility KeywordNavigationVisibility
        {
            get { return keywordNavigationVisibility; }
            set { keywordNavigationVisibility = value; OnPropertyChanged(); }
        }

        private ObservableCollection<AutoWordModel> words;
        /// <summary>
        /// Created on first read so the bound list is never null; Show appends to this same
        /// instance and Hide clears it rather than replacing it.
        /// </summary>
        public ObservableCollection<AutoWordModel> Words
        {
            get
            {
                if (words == null)
                {
                    words = new ObservableCollection<AutoWordModel>();
                }
                return words;
            }
        }

        private string searchSelectedItem;
        public string SearchSelectedItem
        {
            get { return searchSelectedItem; }
            set { searchSelectedItem = value; OnPropertyChanged(); }
        }
        private string searchText;
        public string SearchText
        {
            get { return searchText; }
            set { searchText = value; OnPropertyChanged(); }
        }
        #endregion

        #region commands
        private ICommand selectedSearchItemCommand;
        public ICommand SelectedSearchItemCommand
        {
            get
            {
                if (selectedSearchItemCommand == null)
                {
                    selectedSearchItemCommand = new RelayCommand(SelectedSearchItemExecuted);
                }
                return selectedSearchItemCommand;
            }
        }

        private void SelectedSearchItemExecuted()
        {
            // Empty or whitespace text is ignored; otherwise the resolver maps the text to a view
            // type, and a null result means no match, so nothing is published.
            if (!string.IsNullOrEmpty(SearchText) && !string.IsNullOrWhiteSpace(SearchText))
            {
                var view = tabFeaturesResolver.GetViewType(SearchText);
                if (view != null)
                {
                    // The event is published through the dispatcher, as the visibility and word
                    // changes in Show and Hide are.
                    SynchronizeDispatcher.InvokeDispatcher(() => EventsManager.Instance.eventHanlder.GetEvent<DisplayViewEvent>().Publish(view.Value));
                }
            }
        }

        #endregion

        public void Hide()
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                KeywordNavigationVisibility = Visibility.Collapsed;
                tabFeaturesResolver = null;
                this.Words.Clear();
            });
        }

        public void Show(ESeries series, ELanguage language, EInterface eInterface)
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                KeywordNavigationVisibility = Visibility.Visible;
                tabFeaturesResolver = new TabFeaturesResolver(series, language, eInterface);
                // If the resolver returns no word list, the panel is hidden again, which also
                // drops the resolver just created.
                var words = tabFeaturesResolver.GetWords();
                if (words != null)
                {
                    this.Words.AddRange(words.Select(word => new AutoWordModel(word)));
                }
                else
                {
                    Hide();
                }
            });
        }

        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            if (e.IsConnected)
            {
                // Show runs only when product, programming and interface all have the expected
                // types; otherwise the panel is left as it was.
                if (Device.Product is ISeries prod && Device.Programming is IProgramming prog && Device.Interface is EInterface @interface)
                {
                    Show(prod.GetSeries(), prog.GetLanguage(), @interface);
                }
            }
            else
            {
                // Any disconnect collapses the panel and empties the words, so the next connection
                // starts from an empty list.
                Hide();
            }
        }
    }
}
