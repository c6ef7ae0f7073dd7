/*
 * Declares a delegate that returns bool and takes one object result, which defaults to null.
 */
namespace PackageManager.GUI.Delagets
{
  internal delegate bool CloseWindow(object childWindowResult = null);
}
