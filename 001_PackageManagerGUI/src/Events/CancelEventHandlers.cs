/*
 * Declares two delegate types: one takes a sender and DisplayItemDetailsEventArgs, the other takes
 * only ShowWindowEventArgs.
 */
namespace PackageManager.GUI.Events
{
  internal delegate void DisplayItemDetailsEventHandler(object sender, DisplayItemDetailsEventArgs e);

  internal delegate void ShowWindowEventHandler(ShowWindowEventArgs e);
}
