/*
 * Tests product identity handling: `ProductResolver` reads `Identity` strings into a series,
 * model, product object and firmware map, and rejects strings it does not recognise.
 * Rating-derived limits are checked on Genesys+ DC, Z+ and Genesys+ AC products, with the rated
 * power checked again under a culture that writes decimals with a comma. Further tests cover the
 * baud-rate and interface helpers, the language lookup, and the copy constructors of the LAN and
 * RS device descriptors.
 */
using System;
using System.Linq;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Helpers;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Products.Products.AC;
using VirtualControlPanel.Products.Products.DC;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class ProductsTests
    {
        [Fact]
        public void ResolverReadsAnIdentityIntoSeriesRatingsAndFirmware()
        {
            // The identity carries rated voltage 20, rated current 10 and firmware 1.2, and every
            // assertion below reads its value back from this one string.
            var idn = Identity.GenesysPlusDC("20", "10", "1.2");

            Assert.True(ProductResolver.IsIDNValid(idn));
            Assert.Equal(ESeries.GenesysPlusDC, ProductResolver.ResolveESeries(idn));
            Assert.Equal(GenesysPlusDCProduct.AllModels().First(), ProductResolver.ResolveModel(idn));
            var product = Assert.IsType<GenesysPlusDCProduct>(ProductResolver.ResolveSeriesProduct(idn));
            Assert.Equal("20", product.GetRatedVoltage());
            Assert.Equal("10", product.GetRatedCurrent());
            // The firmware result is a map keyed by `EVersionType`, and "1.2" is expected to parse
            // to `Version(1, 2)` under the master-control key.
            Assert.Equal(new Version(1, 2), ProductResolver.ResolveFirmwareVersion(idn)[EVersionType.GenesysPlusMasterControl]);
        }

        [Fact]
        public void ResolverRejectsAnotherMakerAndABadFirmwareField()
        {
            // The maker and its separator (Maker.Length + 1 characters) are cut off and "x" is put
            // in their place, so only the maker differs from a valid identity.
            var foreign = "x" + Identity.GenesysPlusDC().Substring(Identity.Maker.Length + 1);
            Assert.Null(ProductResolver.ResolveSeriesProduct("," + foreign));
            Assert.Equal(ESeries.NONE, ProductResolver.ResolveESeries("," + foreign));
            // A firmware field of "1", which has no minor part, yields null rather than a map.
            Assert.Null(ProductResolver.ResolveFirmwareVersion(Identity.GenesysPlusDC(firmware: "1")));
            // Here the model and "20-10" are joined with no firmware field, and the result is an
            // empty map, unlike the null for a malformed field.
            Assert.Empty(ProductResolver.ResolveFirmwareVersion(Identity.Maker + "," + GenesysPlusDCProduct.AllModels().First() + "20-10"));
            Assert.False(ProductResolver.IsGENLanguageCustomDevice("1.2"));
        }

        [Fact]
        public void RatingsGiveTheLimitsForLowAndHighVoltageUnits()
        {
            IDCSeries low = new GenesysPlusDCProduct("20", "10", "m");
            // The limits follow from the ratings: 20 × 1.05 = 21 V max, 21 × 1.05 = 22.05 OVP, 20
            // × 10 = 200 W rated and 200 × 1.05 = 220.5 W max.
            Assert.Equal("21", low.GetMaxVoltage());
            Assert.Equal("22.05", low.GetMaxOVP());
            Assert.Equal("200", low.GetRatedPower());
            Assert.Equal("220.5", low.GetMaxPower());
            // A Z+ 60 V unit expects 72, which is 60 × 1.2, so its OVP factor differs from the
            // Genesys+ one.
            Assert.Equal("72", new ZPlusProduct("60", "5", "m").GetMaxOVP());

            // The rated power is written like the rated voltage and current it comes from.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // de-DE uses a comma as the decimal separator, so "31.25" (12.5 × 2.5) shows the
                // inputs and the result are read and written consistently; the finally block
                // restores the thread's culture for later tests.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                Assert.Equal("31.25", new GenesysPlusDCProduct("12.5", "2.5", "m").GetRatedPower());
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }

            IACSeries ac = new GenesysPlusACProduct("300", "10", "m");
            // The AC limits follow the same pattern: 300 × 1.05 = 315 V, 10 × 1.05 = 10.5 A, and
            // an OVP of 360 = 300 × 1.2.
            Assert.Equal("315", ac.GetMaxRMSACVoltage());
            Assert.Equal("10.5", ac.GetMaxRMSCurrent());
            Assert.Equal("360", ac.GetMaxRMSOVP());
            // The series name the product reports resolves back to its own enum value.
            Assert.Equal(ESeries.GenesysPlusAC, ProductResolver.ResolveSeriesName(ac.GetSeriesName()));
        }

        [Fact]
        public void BaudRatesAndInterfacesAreListed()
        {
            Assert.Equal(8, BaudRateHelper.GetAllBaudRates().Count());
            Assert.Equal(EBaudRate.Bd9600, BaudRateHelper.ConvertStrToEBaudRate("9600"));
            // "09600" gives null, so the match is on the exact text and not on the numeric value.
            Assert.Null(BaudRateHelper.ConvertStrToEBaudRate("09600"));
            Assert.Equal(new[] { 19200 }, new GenesysProduct().GetLANBaudRates());
            Assert.Equal(EInterface.LAN, InterfaceHelper.GetAllInterfaces().First());
            Assert.Equal(ELanguage.SCPI, ProductResolver.GetLanguageType("LAN", "GEN"));
            // `Assert.Throws` needs exactly `System.Exception`, so a derived exception type would
            // fail this test.
            Assert.Throws<Exception>(() => ProductResolver.GetLanguageType("RS", "none"));
        }

        [Fact]
        public void DeviceDescriptorsAreCopied()
        {
            var lan = new LANDevice(ESeries.ZPlus, "127.0.0.1");
            var copy = new LANDevice(lan);
            Assert.Equal(lan.GetIP(), copy.GetIP());
            Assert.Equal(EInterface.LAN, copy.GetInterface());
            Assert.Equal(ESeries.ZPlus, copy.GetSeriesType());
            // The RS copy is made from a temporary instance, and the language set on it must
            // survive the copy.
            var rs = new RSDevice(new RSDevice(ESeries.Genesys, "COM1", EBaudRate.Bd9600, ELanguage.GEN));
            Assert.Equal(ELanguage.GEN, rs.GetLanguage());
        }
    }
}
