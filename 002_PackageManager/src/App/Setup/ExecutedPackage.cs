/*
 * Records one package's id, type and result as a value that does not change: the constructor
 * stores all three in readonly fields, and the getters only read them back, so an instance stays
 * as it was built.
 */
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    internal class ExecutedPackage : IExecutedPackage
    {
        private readonly string m_Id;
        private readonly EPackage m_Type;
        private readonly EResult m_Result;

        public ExecutedPackage(string pakId, EPackage pakType, EResult pakResult)
        {
            m_Id = pakId;
            m_Type = pakType;
            m_Result = pakResult;
        }

        public string Id
        {
            get
            {
                return m_Id;
            }
        }

        public EPackage Type
        {
            get
            {
                return m_Type;
            }
        }

        public EResult Result
        {
            get
            {
                return m_Result;
            }
        }
    }
}
