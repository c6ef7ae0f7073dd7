/*
 * Identifies a device group by master interface and resource, and builds a description of the form
 * "MasterInterface - Resource". The suffix is left out when Resource is null, empty or whitespace.
 * Equality compares both strings by value, and the hash comes from ToString, which joins the two
 * strings with a space.
 */
using System;
using VirtualControlPanel.CrossPlatform.Models.Base;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public class GroupInfo : BaseModel
    {
        #region Ctor
        public GroupInfo(string MasterInterface, string Resource)
        {
            this.MasterInterface = MasterInterface;
            this.Resource = Resource;

            GroupDescription = this.MasterInterface;

            if (!string.IsNullOrEmpty(this.Resource) && !string.IsNullOrWhiteSpace(this.Resource))
            {
                GroupDescription += " - " + this.Resource;
            }
        }
        #endregion

        #region Public Methods / Properties

        public string MasterInterface { get; private set; }

        public string Resource { get; private set; }

        public string GroupDescription { get; private set; }

        #endregion


        #region Overriden Methods

        public override bool Equals(object obj)
        {
            if(!(obj is GroupInfo Info))
            {
                return false;
            }

            // Compares MasterInterface and Resource by value; either may be null.
            return string.Equals(MasterInterface, Info.MasterInterface) && string.Equals(Resource, Info.Resource);
        }

        public override string ToString()
        {
            return MasterInterface + " " + Resource;
        }

        public override int GetHashCode()
        {
            // Equal objects give the same ToString and so the same hash. A null Resource and an
            // empty one also hash alike ("A " for master "A") but are not Equal.
            return ToString().GetHashCode();
        }
        #endregion
    }

}
