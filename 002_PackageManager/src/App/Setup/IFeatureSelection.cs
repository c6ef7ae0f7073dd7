/*
 * Feature info extended with an IsRequired query used when selecting features.
 */
namespace App.Setup
{
    internal interface IFeatureSelection : IFeatureInfo
    {
        bool IsRequired();
    }
}
