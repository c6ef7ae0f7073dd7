// Stand-in for MahApps.Metro: maps the XAML namespace that the parts' .xaml files use for the controls.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
