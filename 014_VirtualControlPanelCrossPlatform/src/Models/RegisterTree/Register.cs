/*
 * Turns a textual register reading into per-bit states. AddAddress attaches a named AddressData to
 * a bit index. UpdateRegister then parses the text into Value, tests each bit from 0 to Size-1 and
 * writes the result into the attached cells. It returns the error messages of cells that went from
 * off to on. Bits with no attached cell are tested but ignored.
 */
using System;
using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree
{

    public class Register : IRegister
    {
        public Register(int size, int initialValue = 0)
        {
            addresses = new AddressData[size];
            this.Size = size;
            Value = initialValue;
        }
        #region Properties
        private int Size = 0;
        private readonly AddressData[] addresses;
        protected bool IsInitializedOnce = false;
        protected const int InvalidateValue = -1;
        /// <summary>
        /// Sentinel returned by InterpretRegister for unparseable text; a reading that parses to -1
        /// is handled the same way and leaves all cells as they were.
        /// </summary>
        private int Error = InvalidateValue;
        #endregion
        public int Value { get; private set; }
        public IEnumerable<AddressData> Cells { get => addresses; }

        public IEnumerable<string> UpdateRegister(string register)
        {
            List<string> newErrors = new List<string>();
            Value = InterpretRegister(register);
            if (Value != Error)
            {
                foreach (var index in System.Linq.Enumerable.Range(0, Size))
                {
                    var state = ExtractRegister(index);
                    var cell = addresses[index];
                    if (cell != null)
                    {
                        // Only an off-to-on change adds a message; a cell already on, or turning
                        // off, adds none. A cell added without an error message contributes a null
                        // entry.
                        if (!(cell.State == state) & state)
                        {
                            newErrors.Add(cell.ErrorMessage);
                        }
                        cell.State = state;
                    }
                }
            }
            return newErrors;
        }

        /// <summary>
        /// Replaces any cell already at that index; the index must be below the size given to the
        /// constructor.
        /// </summary>
        public void AddAddress(int index, string name, string errrorMessage = null)
        {
            if (index < Size)
            {
                addresses[index] = new AddressData(index, name, errrorMessage);
            }
            else
            {
                throw new Exception("Register index is out of range");
            }
        }

        protected virtual int InterpretRegister(string register)
        {
            if (int.TryParse(register, out int result))
            {
                return result;
            }
            return Error;
        }

        private bool ExtractRegister(int shiftBits)
        {
            if (Value == Error)
            {
                return false;
            }
            else
            {
                // Example: Value 5 (binary 101) gives true for bits 0 and 2 and false for bit 1.
                return ((Value & (1 << shiftBits)) != 0);
            }
        }
    }
}
