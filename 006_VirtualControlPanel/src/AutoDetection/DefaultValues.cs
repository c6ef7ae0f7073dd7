using System.Collections.Generic;

namespace AutoDetection
{
    /// <summary>
    /// Creates a single shared VxiDiscovery when the class is first used. All GetVxiDevices calls go
    /// through that one instance.
    /// </summary>
    internal static class DefaultValues
    {
        private static readonly VxiDiscovery _vxiDiscovery;

        static DefaultValues()
        {
            _vxiDiscovery = new VxiDiscovery();
        }

        public static Dictionary<string, string> GetVxiDevices(bool OnlyIdentify = false)
        {
            return _vxiDiscovery.GetVxiDevices(OnlyIdentify);
        }
    }
}
