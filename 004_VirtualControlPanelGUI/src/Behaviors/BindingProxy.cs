/*
 * Holds any object in a Data dependency property on a Freezable, so bindings can set and read it.
 */
using System.Windows;

namespace VirtualControlPanel.GUI.Behaviors;

public class BindingProxy : Freezable
{
    /// <summary>
    /// Freezable clones through this factory.
    /// </summary>
    protected override Freezable CreateInstanceCore() => new BindingProxy();

    public object Data
    {
        get { return GetValue(DataProperty); }
        set { SetValue(DataProperty, value); }
    }

    public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
}
