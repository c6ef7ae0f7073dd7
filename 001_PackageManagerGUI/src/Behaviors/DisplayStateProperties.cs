/*
 * Declares WPF attached-property holder classes that add no members of their own; each derives
 * from BaseAttachedProperty, with string, bool or ICommand as the second type argument.
 */
using PackageManager.GUI.Events;
using PackageManager.GUI.Helpers;
using PackageManager.GUI.Services;
using System.Windows;
using PackageManager.Installer;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.Behaviors
{
  public class Title : BaseAttachedProperty<Title, string> { }
  public class Description : BaseAttachedProperty<Description, string> { }
  public class Selected : BaseAttachedProperty<Selected, bool> { }
  public class IsInstalled : BaseAttachedProperty<IsInstalled, bool> { }
  public class DisplayState : BaseAttachedProperty<DisplayState, string> { }
  public class ViewDetailsCommand : BaseAttachedProperty<DisplayState, System.Windows.Input.ICommand> { }
}
