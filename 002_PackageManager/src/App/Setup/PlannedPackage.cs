/*
 * Pairs an available package with the planning action chosen for it. The action is fixed at
 * construction. Type, ContainerType and Id are read from the wrapped package on each access, so
 * they reflect that package as it currently is.
 */
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    internal class PlannedPackage : IPlannedPackage
    {
        private readonly IAvailablePackage m_package;
        private readonly EPlanningAction m_action;

        public PlannedPackage(IAvailablePackage package, EPlanningAction action)
        {
            m_package = package;
            m_action = action;
        }

        public EPackage Type
        {
            get
            {
                return m_package.Type;
            }
        }

        public EPlanningAction Action
        {
            get
            {
                return m_action;
            }
        }

        public EContainerType ContainerType
        {
            get
            {
                return m_package.ContainerType;
            }
        }

        public string Id
        {
            get
            {
                return m_package.Id;
            }
        }
    }
}
