/*
 * Handler for feature changes; it receives only an EmptyEventArgs argument.
 */
namespace App.Setup
{
    internal delegate void FeatureChangedHandler(EmptyEventArgs e);
}
