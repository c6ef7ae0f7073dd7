/*
 * Each attached property has a changed-callback that checks the element's type and hooks the
 * matching event; an element of another type keeps the value but gets no handler. The handlers do
 * not capture the command. At event time they read it back from the property and pass it to Run,
 * which checks CanExecute before Execute. Each callback unhooks before it hooks, so an element
 * holds one handler per event however often the command is set. SelectionChanged and Expanded go
 * through RunOwn to ignore bubbled events, while MouseDown and MouseUp also receive handled
 * presses.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace VirtualControlPanel.GUI.Behaviors;

/// <summary>
/// Runs a view model command when a control raises Loaded, SelectionChanged, DropDownOpened,
/// Expanded, MouseDown, MouseUp or MouseDoubleClick, for the view models' event commands
/// (LoadedCommand, TabSelectionChangedCommand, InterfaceSelectionChanged, ExpandedCommand,
/// MouseDownCommand, MouseDoubleClickCommand, ...) that the views' XAML binds. The command gets
/// the sender.
/// </summary>
public static class EventCommand
{
    /// <summary>
    /// The default is null, and WPF calls the changed-callback only when the value changes, so the
    /// event is hooked when a command is first bound.
    /// </summary>
    public static readonly DependencyProperty LoadedProperty =
        DependencyProperty.RegisterAttached("Loaded", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, OnLoadedChanged));

    public static readonly DependencyProperty SelectionChangedProperty =
        DependencyProperty.RegisterAttached("SelectionChanged", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, OnSelectionChangedChanged));

    public static readonly DependencyProperty DropDownOpenedProperty =
        DependencyProperty.RegisterAttached("DropDownOpened", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, OnDropDownOpenedChanged));

    public static readonly DependencyProperty ExpandedProperty =
        DependencyProperty.RegisterAttached("Expanded", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, OnExpandedChanged));

    public static readonly DependencyProperty MouseDownProperty =
        DependencyProperty.RegisterAttached("MouseDown", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, OnMouseDownChanged));

    public static readonly DependencyProperty MouseUpProperty =
        DependencyProperty.RegisterAttached("MouseUp", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, OnMouseUpChanged));

    public static readonly DependencyProperty MouseDoubleClickProperty =
        DependencyProperty.RegisterAttached("MouseDoubleClick", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, OnMouseDoubleClickChanged));

    /// <summary>
    /// XAML needs these Get and Set pairs to set the attached properties. The handlers use the
    /// getters to fetch the command bound at the moment of the event, so a rebound command takes
    /// effect without rehooking.
    /// </summary>
    public static ICommand GetLoaded(DependencyObject d) => (ICommand)d.GetValue(LoadedProperty);
    public static void SetLoaded(DependencyObject d, ICommand value) => d.SetValue(LoadedProperty, value);
    public static ICommand GetSelectionChanged(DependencyObject d) => (ICommand)d.GetValue(SelectionChangedProperty);
    public static void SetSelectionChanged(DependencyObject d, ICommand value) => d.SetValue(SelectionChangedProperty, value);
    public static ICommand GetDropDownOpened(DependencyObject d) => (ICommand)d.GetValue(DropDownOpenedProperty);
    public static void SetDropDownOpened(DependencyObject d, ICommand value) => d.SetValue(DropDownOpenedProperty, value);

    public static ICommand GetExpanded(DependencyObject d) => (ICommand)d.GetValue(ExpandedProperty);
    public static void SetExpanded(DependencyObject d, ICommand value) => d.SetValue(ExpandedProperty, value);
    public static ICommand GetMouseDown(DependencyObject d) => (ICommand)d.GetValue(MouseDownProperty);
    public static void SetMouseDown(DependencyObject d, ICommand value) => d.SetValue(MouseDownProperty, value);
    public static ICommand GetMouseUp(DependencyObject d) => (ICommand)d.GetValue(MouseUpProperty);
    public static void SetMouseUp(DependencyObject d, ICommand value) => d.SetValue(MouseUpProperty, value);
    public static ICommand GetMouseDoubleClick(DependencyObject d) => (ICommand)d.GetValue(MouseDoubleClickProperty);
    public static void SetMouseDoubleClick(DependencyObject d, ICommand value) => d.SetValue(MouseDoubleClickProperty, value);

    /// <summary>
    /// A null command, whether unbound or cleared, is ignored, as is one whose CanExecute returns
    /// false. The sender is the parameter to both CanExecute and Execute.
    /// </summary>
    private static void Run(ICommand command, object sender)
    {
        if (command != null && command.CanExecute(sender))
        {
            command.Execute(sender);
        }
    }

    /// <summary>
    /// Nested selectors and expanders bubble their events up to the bound control too; only the
    /// bound control's own event runs its command.
    /// </summary>
    private static void RunOwn(object sender, RoutedEventArgs e, DependencyProperty property)
    {
        // For a ListBox inside a bound TabControl, a change in the ListBox bubbles up to the
        // TabControl with OriginalSource set to the ListBox, so the TabControl's command is
        // skipped.
        if (ReferenceEquals(e.OriginalSource, sender))
        {
            // The command is read from the sender rather than passed in, so the value bound now is
            // the one that runs.
            Run((ICommand)((DependencyObject)sender).GetValue(property), sender);
        }
    }

    private static void OnLoadedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is FrameworkElement element)
        {
            // Removing a handler that is not attached does nothing. Removing first therefore
            // leaves exactly one handler after the command is set again, and the command runs once
            // per Loaded.
            element.Loaded -= OnLoaded;
            element.Loaded += OnLoaded;
        }
    }

    /// <summary>
    /// Loaded is a direct event and does not bubble from children, so no OriginalSource check is
    /// needed here.
    /// </summary>
    private static void OnLoaded(object sender, RoutedEventArgs e) => Run(GetLoaded((DependencyObject)sender), sender);

    private static void OnSelectionChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Selector covers ListBox, ComboBox, TabControl and similar controls. The property does
        // nothing on any other element.
        if (d is Selector selector)
        {
            selector.SelectionChanged -= OnSelectionChanged;
            selector.SelectionChanged += OnSelectionChanged;
        }
    }

    private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e) => RunOwn(sender, e, SelectionChangedProperty);

    private static void OnDropDownOpenedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // DropDownOpened is a plain CLR event on ComboBox, not a routed one, so it has no bubbling
        // to filter.
        if (d is ComboBox comboBox)
        {
            comboBox.DropDownOpened -= OnDropDownOpened;
            comboBox.DropDownOpened += OnDropDownOpened;
        }
    }

    private static void OnDropDownOpened(object sender, System.EventArgs e) => Run(GetDropDownOpened((DependencyObject)sender), sender);

    private static void OnExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is Expander expander)
        {
            expander.Expanded -= OnExpanded;
            expander.Expanded += OnExpanded;
        }
    }

    private static void OnExpanded(object sender, RoutedEventArgs e) => RunOwn(sender, e, ExpandedProperty);

    /// <summary>
    /// A chart marks the presses it pans or zooms with as handled; the mouse commands run for
    /// those too, so they are added with handledEventsToo.
    /// </summary>
    private static void OnMouseDownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UIElement element)
        {
            // Delegates for the same static method compare equal, so this new delegate still
            // removes the one added earlier, and the element keeps a single handler.
            element.RemoveHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown));
            element.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown), true);
        }
    }

    /// <summary>
    /// MouseDown fires for any button and bubbles up from children, with no OriginalSource check,
    /// so a press on a child also runs this element's command.
    /// </summary>
    private static void OnMouseDown(object sender, MouseButtonEventArgs e) => Run(GetMouseDown((DependencyObject)sender), sender);

    private static void OnMouseUpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UIElement element)
        {
            element.RemoveHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp));
            element.AddHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp), true);
        }
    }

    private static void OnMouseUp(object sender, MouseButtonEventArgs e) => Run(GetMouseUp((DependencyObject)sender), sender);

    private static void OnMouseDoubleClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // MouseDoubleClick is defined on Control, so elements that are only a UIElement or
        // FrameworkElement get no handler.
        if (d is Control control)
        {
            control.MouseDoubleClick -= OnMouseDoubleClick;
            control.MouseDoubleClick += OnMouseDoubleClick;
        }
    }

    private static void OnMouseDoubleClick(object sender, MouseButtonEventArgs e) => Run(GetMouseDoubleClick((DependencyObject)sender), sender);
}
