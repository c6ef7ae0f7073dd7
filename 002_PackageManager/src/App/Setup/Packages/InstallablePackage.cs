/*
 * Adds installation state to the package base: the flags read from the bundle description, an
 * ordering index, an optional related package, and an installed flag that is set from outside
 * through SetPackageState. State is recomputed on every read from these values. It therefore
 * changes as soon as the installed flag, IsNewerInstalled or the related package changes.
 */
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    internal abstract class InstallablePackage : PackageBase, IAvailablePackage, IPackage
    {
        private bool m_Permanent;
        private bool m_Vital;
        private bool m_DisplayInternalUI;
        private bool m_IsRepairable;

        /// <summary>
        /// Read and written through the paired Index methods rather than a property; the parsers
        /// fill it from the description's index attribute.
        /// </summary>
        private int m_Index;
        private IRelatedPackage m_ReleatedPackage;
        private bool m_installed;
        private bool m_IsNewerInstalled;

        public InstallablePackage(EContainerType containerType)
            : base(containerType)
        {
            this.m_installed = false;
            IsNewerInstalled = false;
        }

        public bool Permanent
        {
            get
            {
                return m_Permanent;
            }

            protected set
            {
                m_Permanent = value;
            }
        }

        public bool Vital
        {
            get
            {
                return m_Vital;
            }
            protected set
            {
                m_Vital = value;
            }
        }

        public bool DisplayInternalUI
        {
            get
            {
                return m_DisplayInternalUI;
            }

            protected set
            {
                m_DisplayInternalUI = value;
            }
        }
        public bool IsRepairable
        {
            get
            {
                return m_IsRepairable;
            }

            protected set
            {
                m_IsRepairable = value;
            }
        }

        public bool IsNewerInstalled
        {
            get
            {
                return m_IsNewerInstalled;
            }

            protected set
            {
                m_IsNewerInstalled = value;
            }
        }

        public int Index()
        {
            return m_Index;
        }

        public void Index(int value)
        {
            m_Index = value;
        }

        public IRelatedPackage ReleatedPackage
        {
            get
            {
                return m_ReleatedPackage;
            }

            set
            {
                m_ReleatedPackage = value;
            }
        }

        public EPackageState State
        {
            get
            {
                return this.GetState();
            }
        }

        /// <summary>
        /// IsNewerInstalled takes precedence over everything else; without a related package, the
        /// installed flag alone decides the state.
        /// </summary>
        private EPackageState GetState()
        {
            if (IsNewerInstalled)
                return EPackageState.NewerInstalled;
            if (ReleatedPackage == null)
            {
                if (!this.m_installed)
                    return EPackageState.NotInstalled;
                else
                    return EPackageState.Installed;
            }
            else
            {
                // With a related package, only an installed package whose version equals the
                // related one counts as Installed. Any other case, including a package not
                // installed at all, is ShouldUpgraded. For example, installed at 2.1 with a
                // related package at 2.0 gives ShouldUpgraded.
                if (this.m_installed && this.Version == ReleatedPackage.Version)
                    return EPackageState.Installed;
                else
                    return EPackageState.ShouldUpgraded;
            }
        }

        /// <summary>
        /// Only writer of the installed flag; the constructor starts it false, so State reads
        /// NotInstalled until this is called with true.
        /// </summary>
        public void SetPackageState(bool state)
        {
            this.m_installed = state;
        }
    }
}
