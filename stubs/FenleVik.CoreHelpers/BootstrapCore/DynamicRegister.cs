// Stand-in for FenleVik.CoreHelpers (the maker's helper library): one container registration,
// written from its callers (002, 001, 004).
using System;
using FenleVik.CoreHelpers.Enums;

namespace FenleVik.CoreHelpers.BootstrapCore
{
    public class DynamicRegister
    {
        /// <summary>
        /// Registers a type to build, under its interface (or under itself when interfaceType is
        /// null). Entries with isFirstRegistration are registered before the others of the list.
        /// </summary>
        public DynamicRegister(ERegister register, Type type, Type interfaceType = null, bool isFirstRegistration = false)
        {
            Register = register;
            Type = type ?? throw new ArgumentNullException(nameof(type));
            InterfaceType = interfaceType;
            IsFirstRegistration = isFirstRegistration;
        }

        /// <summary>
        /// Registers an object built by the caller under interfaceType.
        /// </summary>
        public DynamicRegister(ERegister register, object instance, Type interfaceType, bool isFirstRegistration = false)
        {
            Register = register;
            Instance = instance;
            IsInstance = true;
            Type = instance?.GetType() ?? interfaceType;
            InterfaceType = interfaceType;
            IsFirstRegistration = isFirstRegistration;
        }

        public ERegister Register { get; }

        public Type Type { get; }

        public Type InterfaceType { get; }

        public object Instance { get; }

        /// <summary>True when the caller handed in the object itself: it is handed out as it is.</summary>
        public bool IsInstance { get; }

        public bool IsFirstRegistration { get; }
    }
}
