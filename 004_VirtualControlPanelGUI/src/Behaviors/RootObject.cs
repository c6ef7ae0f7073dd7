/*
 * A XAML markup extension that returns the root object of the markup being loaded, or null when no
 * root object provider is available.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;

namespace VirtualControlPanel.GUI.Behaviors;

[MarkupExtensionReturnType(typeof(ContentControl))]
public class RootObject : MarkupExtension
{
    public override object? ProvideValue(IServiceProvider serviceProvider)
    {
        System.Xaml.IRootObjectProvider? rootObjectProvider = (System.Xaml.IRootObjectProvider?)serviceProvider.GetService(typeof(System.Xaml.IRootObjectProvider));
        return rootObjectProvider?.RootObject;
    }
}
