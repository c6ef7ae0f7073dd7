/*
 * A path read and written through two Path overloads, plus a Title.
 */
namespace App.Setup
{
    internal interface IPathSettings
    {
        string Path();
        string Title();
        void Path(string value);
    }
}
