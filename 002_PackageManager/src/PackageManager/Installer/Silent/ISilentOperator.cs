/*
 * Runs silent operation; Start returns a Task for the caller to await.
 */
using System.Threading.Tasks;

namespace PackageManager.Installer.Silent
{
    public interface ISilentOperator
    {
        Task Start();
    }
}
