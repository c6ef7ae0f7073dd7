/*
 * Shared base for the package models, holding the id, version, type, container kind and cache flag
 * that subclasses fill in through protected setters while they read their source data.
 * Architecture and support are not stored. They are derived on each read from the enum name of
 * Type, so they follow any later change to Type. Obsolescence is likewise read by reflection from
 * an ObsoleteAttribute on the matching EPackage member.
 */
using System;
using App.Strings;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Helpers;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    internal abstract class PackageBase : IPackage
    {
        protected const string X86Marker = "86";
        protected const string X64Marker = "64";
        private string m_Id;
        private Version m_Version;
        private readonly EContainerType m_ContainerType;
        private EPackage m_Type;
        private bool m_Cache;

        public PackageBase(EContainerType containerType)
        {
            m_ContainerType = containerType;
        }

        public EArchitector Architector
        {
            get
            {
                return this.GetArchitecter(Type);
            }
        }

        public string Id
        {
            get
            {
                return m_Id;
            }

            protected set
            {
                m_Id = value;
            }
        }

        public Version Version
        {
            get
            {
                return m_Version;
            }

            protected set
            {
                m_Version = value;
            }
        }

        public EContainerType ContainerType
        {
            get
            {
                return m_ContainerType;
            }
        }

        public EPackage Type
        {
            get
            {
                return m_Type;
            }

            protected set
            {
                m_Type = value;
            }
        }

        public bool Cache
        {
            get
            {
                return m_Cache;
            }

            protected set
            {
                m_Cache = value;
            }
        }

        public bool IsObsolete()
        {
            return IsObsolate(Type);
        }

        public bool IsSupported
        {
            get
            {
                // The && clauses bind tighter than ||, so an architecture-independent package is
                // supported on any OS, while an X86 or X64 package needs the matching OS flag from
                // OSArchitectureResolver.
                if (Architector == EArchitector.INDEPENDENT ||
                    Architector == EArchitector.X86 && OSArchitectureResolver.Isx86OS ||
                    Architector == EArchitector.X64 && OSArchitectureResolver.Isx64OS)
                    return true;
                else
                    return false;
            }
        }

        protected EPackage ResolvePackage(string id)
        {
            return PackageResolver.PackageNameAsEPackage(id);
        }

        private EArchitector GetArchitecter(EPackage package)
        {
            // Enum.GetName returns null for a value with no named member, and that case falls
            // through to INDEPENDENT; the first marker is tested first, so a name holding both
            // markers resolves to X86.
            string name = Enum.GetName(typeof(EPackage), package);
            if (name != null && name.Contains(StringTable.CachedText78()))
                return EArchitector.X86;
            if (name != null && name.Contains(StringTable.CachedText79()))
                return EArchitector.X64;
            else
                return EArchitector.INDEPENDENT;
        }

        private bool IsObsolate(Enum enumValue)
        {
            // GetField expects the value to match a named enum member; inherited attributes are
            // not searched, and finding any ObsoleteAttribute on that member makes the package
            // obsolete.
            object[] customAttributes = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(ObsoleteAttribute), false);
            return customAttributes != null && customAttributes.Length != 0;
        }
    }
}
