// Stand-in for FenleVik.CoreHelpers (the maker's helper library): the program's dependency
// container, written from its callers. Two scopes: the constant registrations made once at start
// and the dynamic ones that are replaced (or cleared with null) each time a device connects or
// disconnects. Types are built through their public constructor with the most parameters, each
// parameter resolved from the container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FenleVik.CoreHelpers.Enums;

namespace FenleVik.CoreHelpers.BootstrapCore
{
    public static class ContainerManager
    {
        private static readonly object sync = new object();
        private static Dictionary<Type, Entry> constant = new Dictionary<Type, Entry>();
        private static Dictionary<Type, Entry> dynamic = new Dictionary<Type, Entry>();

        public static void InitializeConstant(IEnumerable<DynamicRegister> registers)
        {
            lock (sync)
            {
                constant = Build(registers);
            }
        }

        public static void InitializeDynamic(IEnumerable<DynamicRegister> registers)
        {
            lock (sync)
            {
                dynamic = Build(registers);
            }
        }

        public static bool IsRegistered<T>() where T : class
        {
            lock (sync)
            {
                return Find(typeof(T)) != null;
            }
        }

        public static T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public static object Resolve(Type type)
        {
            return Resolve(type, new HashSet<Type>());
        }

        // Types are built outside the container's lock, so a constructor may wait on another
        // thread that resolves another type.
        private static object Resolve(Type type, HashSet<Type> building)
        {
            Entry entry;
            lock (sync)
            {
                entry = Find(type);
            }
            if (entry == null)
            {
                // An unregistered concrete class is built on each call, as Unity does.
                if (type.IsAbstract || type.IsInterface || type.IsValueType)
                {
                    throw new InvalidOperationException("No registration for " + type.FullName);
                }
                return Create(type, building);
            }

            if (entry.Register.IsInstance)
            {
                return entry.Register.Instance;
            }
            if (!entry.Shared)
            {
                return Create(entry.Register.Type, building);
            }
            // A shared instance is built once, under its entry's own lock: a thread that asks
            // meanwhile waits for it. The lock is reentrant, so the building thread's nested
            // resolves go on.
            lock (entry)
            {
                if (entry.Value == null)
                {
                    entry.Value = Create(entry.Register.Type, building);
                }
                return entry.Value;
            }
        }

        private static Entry Find(Type type)
        {
            Entry entry;
            if (dynamic.TryGetValue(type, out entry) || constant.TryGetValue(type, out entry))
            {
                return entry;
            }
            return null;
        }

        private static object Create(Type type, HashSet<Type> building)
        {
            if (!building.Add(type))
            {
                throw new InvalidOperationException("Circular dependency while building " + type.FullName);
            }
            try
            {
                ConstructorInfo constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(c => !c.IsPrivate)
                    .OrderByDescending(c => c.IsPublic)
                    .ThenByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault();
                if (constructor == null)
                {
                    throw new InvalidOperationException("No usable constructor on " + type.FullName);
                }
                object[] arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType, building)).ToArray();
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    throw new InvalidOperationException("Failed to build " + type.FullName, ex.InnerException);
                }
            }
            finally
            {
                building.Remove(type);
            }
        }

        private static Dictionary<Type, Entry> Build(IEnumerable<DynamicRegister> registers)
        {
            var result = new Dictionary<Type, Entry>();
            if (registers == null)
            {
                return result;
            }
            // Entries marked as first registration go in first; a later entry for the same
            // service replaces an earlier one.
            foreach (DynamicRegister register in registers.Where(r => r.IsFirstRegistration).Concat(registers.Where(r => !r.IsFirstRegistration)))
            {
                var entry = new Entry(register);
                result[register.InterfaceType ?? register.Type] = entry;
                if (register.Register == ERegister.WithKey && register.InterfaceType != null)
                {
                    result[register.Type] = entry;
                }
            }
            return result;
        }

        private sealed class Entry
        {
            public Entry(DynamicRegister register)
            {
                Register = register;
                Shared = register.Register != ERegister.Transient && register.Register != ERegister.Unity;
            }

            public DynamicRegister Register { get; }

            public bool Shared { get; }

            public object Value { get; set; }
        }
    }
}
