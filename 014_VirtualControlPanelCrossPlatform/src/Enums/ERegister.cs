/*
 * Registration lifetime choices: per dependency, per lifetime scope, or single instance.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
    public enum ERegister {
        PerDependency,
        PerLifetimeScope,
        SingleInstance
    }

}
