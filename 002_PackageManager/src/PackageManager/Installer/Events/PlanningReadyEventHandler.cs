/*
 * Handler signature that receives PlanningReadyEventArgs and no sender.
 */
namespace PackageManager.Installer.Events
{
    public delegate void PlanningReadyEventHandler(PlanningReadyEventArgs e);
}
