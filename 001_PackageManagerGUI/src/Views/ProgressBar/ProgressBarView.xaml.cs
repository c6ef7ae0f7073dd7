using System.Windows.Controls;
using PackageManager.GUI.Events.EventAggregator;

namespace PackageManager.GUI.Views.ProgressBar;

/// <summary>
/// Interaction logic for ProgressBarView.xaml: the finish button takes the focus when the
/// progress view model asks for it.
/// </summary>
public partial class ProgressBarView : UserControl
{
    public ProgressBarView()
    {
        InitializeComponent();
        EventsManager.Instance.eventHanlder.GetEvent<SetFinishButtonFocusEvent>().Subscribe(OnSetFinishButtonFocus);
    }

    private void OnSetFinishButtonFocus(bool focus)
    {
        FinishButton.Focus();
    }
}
