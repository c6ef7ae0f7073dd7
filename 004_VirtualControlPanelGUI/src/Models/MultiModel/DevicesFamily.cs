using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.GUI.ViewModels.MultiModel;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.GUI.Models.MultiModel
{
    /// <summary>
    /// Represent units that have the same device properties,
    /// From we can know that the units are similar and parallel, works the same
    /// </summary>
    
    internal class DevicesFamily
    {
        /// <summary>
        /// The constructor copies the given units into its own list, so later changes to the
        /// caller's sequence do not affect the family.
        /// </summary>
        public DevicesFamily(IEnumerable<BaseDCUnitViewModel> Units = null)
        {
            if (Units != null)
            {
                this.Units = new List<BaseDCUnitViewModel>(Units);
            }
            else
            {
                this.Units = new List<BaseDCUnitViewModel>();
            }
            // Holds one pair of unit and last status per request. AddUnit and RemoveUnit do not
            // update it.
            UnitsRequests = new List<Tuple<BaseDCUnitViewModel, UnitStatusEventArgs>>();
        }

        #region Public Properties
        /// <summary>
        /// device Properties used to recognize on the type of device this Family is
        /// </summary>
        public IDeviceProp DeviceProperties { get; set; }
        /// <summary>
        /// Collection of DC units in the family
        /// </summary>
        public List<BaseDCUnitViewModel> Units { get; private set; }
        /// <summary>
        /// last requests sent from each unit, used to check new value received on aa specific register
        /// </summary>
        public List<Tuple<BaseDCUnitViewModel, UnitStatusEventArgs>> UnitsRequests { get; private set; }
        #endregion Public Properties

        /// <summary>
        /// Add Unit to the members in the family
        /// </summary>
        /// <param name="baseUnitViewModel"></param>
        public void AddUnit(BaseDCUnitViewModel baseUnitViewModel)
        {
            Units.Add(baseUnitViewModel);
        }

        /// <summary>
        /// remove unit from the members of the family
        /// </summary>
        /// <param name="baseUnitViewModel"></param>
        public void RemoveUnit(BaseDCUnitViewModel baseUnitViewModel)
        {
            // Removing a unit that is not a member does nothing.
            Units.Remove(baseUnitViewModel);
        }
    }
}
