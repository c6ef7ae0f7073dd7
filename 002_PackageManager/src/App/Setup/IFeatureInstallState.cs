namespace App.Setup
{
    /// <summary>
    /// Installed state of a feature, with a step count for progress.
    /// </summary>
    internal interface IFeatureInstallState : IFeatureInfo
    {
        bool IsInstalled { get; }
        int StepCount { get; set; }
        void SetFlag(bool flag);
    }
}
