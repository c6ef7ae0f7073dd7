/*
 * Returns the versioned packages found for a given Version.
 */
using System;
using System.Collections.Generic;

namespace App.Setup
{
    internal interface IPackageFinder
    {
        IEnumerable<IVersionedPackage> FindPackages(Version version);
    }
}
