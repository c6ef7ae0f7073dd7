/*
 * An attached bool property that, when set true on a text box, scrolls it to the end on every text
 * change; setting it false unhooks the handler again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using FenleVik.WindowsHelpers;

namespace VirtualControlPanel.GUI.Behaviors;

public class ListBoxItem : BaseAttachedProperty<ListBoxItem, bool>
{
    public override void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        FrameworkElement? element = sender as FrameworkElement;

        TextBoxBase? textbox = element as TextBoxBase;

        // Elements that are not TextBoxBase are ignored.
        if (textbox == null)
        {
            return;
        }

        if ((bool)e.NewValue)
        {
            textbox.TextChanged += OnTextChange;
        }
        else
        {
            textbox.TextChanged -= OnTextChange;
        }
    }

    private void OnTextChange(object sender, TextChangedEventArgs e)
    {
        // Only a TextBox is scrolled; other TextBoxBase types get the handler attached but are
        // left untouched.
        TextBox? textBox = sender as TextBox;
        if (textBox != null)
        {
            if (textBox != null)
            {
                textBox.ScrollToEnd();
            }
        }
    }
}
