/*
 * Contract for a register that takes a string and exposes its address cells.
 */
using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree;

public interface IRegister {
    IEnumerable<string> UpdateRegister(string register);
    IEnumerable<AddressData> Cells { get; }
}
