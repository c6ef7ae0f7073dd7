/*
 * Returns the known installed-product checks whose version is strictly lower than the given
 * version. It builds a fresh instance of each check on every call and filters them lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Setup.Packages;

namespace App.Setup
{
    internal class OlderPackageFinder : IPackageFinder
    {
        public OlderPackageFinder()
        {
        }

        public IEnumerable<IVersionedPackage> FindPackages(Version version)
        {
            List<IVersionedPackage> packages = new List<IVersionedPackage>
            {
                new LabViewPackageStates()
            };

            return packages.Where(x => x.Version < version);
        }
    }
}
