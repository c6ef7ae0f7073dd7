/*
 * Feature info plus an installed check, a step count and a settable flag.
 */
namespace App.Setup
{
    internal interface IFeatureInstallState : IFeatureInfo
    {
        bool IsInstalled();
        int StepCount();
        void SetFlag(bool flag);
    }
}
