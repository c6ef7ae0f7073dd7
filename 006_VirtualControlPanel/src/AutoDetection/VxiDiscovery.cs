using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.Products;
using VirtualControlPanel.VXI11;

namespace AutoDetection
{
    /// <summary>
    /// Lists VXI-11 devices and keeps only keys whose model part passes the manufacturer check.
    /// </summary>
    internal class VxiDiscovery
    {
        private readonly VirtualControlPanel.VXI11.VXI11Resolver resolver;
        public VxiDiscovery()
        {
            resolver = new VXI11Resolver();
        }

        /// <summary>
        /// flag is passed unchanged to the resolver.
        /// </summary>
        public Dictionary<string, string> GetVxiDevices(bool flag)
        {

            return resolver.GetVXIDic(flag)
            .Where(k => CheckCorrectIDN(k.Key))
            .ToDictionary(v => v.Key, v => v.Value); //filter for supported power supplies only

        }
        //it need a verification when browsing each device so it will not write exceptions due to the failed trial of connections to a non genesys device
        private bool CheckCorrectIDN(string idn)
        {
            if (idn != null)

            {
                // The text after the first comma is used. With no comma, IndexOf gives -1, so the
                // whole string is used.
                string Name = idn.Substring(idn.IndexOf(',') + 1);
                string theString = "";
                foreach (char c in Name)
                {
                    // Letters and '+' are collected up to the first other character. For "X,GEN60"
                    // the result is "GEN".
                    if ((c >= 'A' && c <= 'z') || c == '+') // remember a character is just an integer
                    {
                        theString += c;
                    }
                    else
                    {
                        break;// exit the loop
                    }

                }
                return IDNManufacturerIsValid(theString);
            }
            return false;
        }
        /// <summary>
        /// Empty or whitespace gives false. Any string starting with 'G' or 'Z' gives true, and
        /// everything else gives false.
        /// </summary>
        private bool IDNManufacturerIsValid(string theString)
        {
            if (String.IsNullOrEmpty(theString) || String.IsNullOrWhiteSpace(theString))
            {
                return false;
            }
            if (theString[0] == 'G') // for GEN or GEL or GENESYS
            {
                if (theString.Length > 2)
                {
                    if (theString[0] == 'G' && theString[1] == 'E' &&
                        (theString[2] == 'N' ||// for ten400 and above
                        theString[1] == 'L'))
                    {
                        return true;
                    }
                    return true;
                }
                return true;
            }
            else if (theString[0] == 'Z')
            {
                return true;

            }
            else
            {
                return false;
            }
        }


    }
}
