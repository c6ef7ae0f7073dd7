/*
 * Child window that shows the EULA: the constructor reads an RTF file into a FlowDocument, shows
 * it in EULAText, makes that box unfocusable and moves focus to another element.
 */
using MahApps.Metro.SimpleChildWindow;
using PackageManager.GUI.Helpers;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PackageManager.GUI.Views.Eula;

/// <summary>
/// Interaction logic for EulaView.xaml
/// </summary>
public partial class EulaView : ChildWindow
{
    internal EulaView()
    {
        InitializeComponent();
        EULAText.Document = LoadScript();
        EULAText.Focusable = false;
        SomeElement.Focus();
    }

    /// <summary>
    /// Load the RTF document into the internamilized
    /// FlowDocument
    /// </summary>
    /// <returns>FlowDocument version of the EULA</returns>
    private FlowDocument LoadScript()
    {
        // The CodeBase is a file URI, so wrapping the combined path in a Uri and taking LocalPath
        // gives a plain file path.
        var codeBasePath = new Uri(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().CodeBase),PathHelper.EULAPath));
        string rtfFile = Path.GetFullPath(codeBasePath.LocalPath);

        // A fixed page width of 780 makes the text wrap at that width instead of the control's
        // width.
        FlowDocument document = new FlowDocument
        {
            PageWidth = 780
        };
        TextRange range = new TextRange(document.ContentStart, document.ContentEnd);

        // Any error opening or loading the file leaves the constructor as an exception.
        var fileStream = new FileStream(rtfFile, FileMode.OpenOrCreate);
        range.Load(fileStream, DataFormats.Rtf);
        fileStream.Close();

        return document;
    }
}
