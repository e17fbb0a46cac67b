/*
 * Tests conversion between text in millimetres, m/s, rpm or delay units and the register bits of
 * the File model. Scaled gives each axis a different micrometre scale, so a value converted on the
 * wrong axis shows up. SetAndReadRegister sets a property by name and widens the register to long,
 * so int, uint and short registers compare alike. The tests cover round trips, culture
 * independence, derived sizes and scales, clamping, speed and timing, and zero speed.
 */
using System;
using System.Globalization;
using Xunit;

namespace SolbeFen.Tests
{
    public class UnitsTests
    {
        /// <summary>
        /// 0.5 µm per bit in X, 1 µm in Y, 2 µm in Z.
        /// </summary>
        private static Configuration Scaled()
        {
            return new Configuration { MicrometersPerBitX = 0.5, MicrometersPerBitY = 1, MicrometersPerBitZ = 2 };
        }

        private static long SetAndReadRegister(Configuration configuration, string property, string text, string register)
        {
            typeof(Configuration).GetProperty(property)!.SetValue(configuration, text);
            // Reflection lookups fail with a null dereference if a property or register is
            // renamed.
            return Convert.ToInt64(typeof(ConfigFileModel).GetProperty(register)!.GetValue(configuration.File));
        }

        [Theory]
        [InlineData("ScanfieldStartX", "-10", "V_Offset", 12768 * 256)]
        [InlineData("ScanfieldEndX", "10", "V_Aperture", 52768 * 256)]
        [InlineData("ScanfieldStartY", "-5", "H_Offset", 27768 * 256)]
        [InlineData("ScanfieldEndY", "5", "H_Aperture", 37768 * 256)]
        [InlineData("ScanfieldStartZ", "1", "Scan_Start_Z", 500 * 256)]
        [InlineData("ScanfieldEndZ", "3", "Scan_Offset_Z", 1500 * 256)]
        [InlineData("ObjectPositionX", "1.5", "Pos_Start_X", 3000 * 256 + 8388608)]
        [InlineData("ObjectPositionY", "-2", "Pos_Start_Y", -2000 * 256 + 8388608)]
        [InlineData("ObjectPositionZ", "4", "Pos_Start_Z", 2000 * 256)]
        [InlineData("ObjectSizeX", "3", "Pos_Offset_X", 6000 * 256)]
        [InlineData("ObjectSizeY", "2", "Pos_Offset_Y", 2000 * 256)]
        [InlineData("ObjectSizeZ", "1", "Pos_Offset_Z", 500 * 256)]
        [InlineData("DataPositionX", "2", "Data_Start_X", 4000 * 256)]
        [InlineData("DataPositionY", "-1", "Data_Start_Y", -1000 * 256)]
        [InlineData("DataPositionZ", "6", "Data_Start_Z", 3000 * 256)]
        [InlineData("DataSizeZ", "8", "Data_Offset_Z", 4000 * 256)]
        [InlineData("SpaceX", "0.5", "Space_X", 1000 * 256)]
        [InlineData("SpaceY", "0.25", "Space_Y", 250 * 256)]
        [InlineData("Hatch", "10", "Galvo_Inc", 20 * 256)]
        [InlineData("Subhatch", "1", "Scan_Random", 2 * 256)]
        public void Geometry_StoresBitsAndShowsMillimetres(string property, string text, string register, long bits)
        {
            var configuration = Scaled();

            Assert.Equal(bits, SetAndReadRegister(configuration, property, text, register));
            // The same text must come back, so the conversion round-trips exactly for these
            // values.
            Assert.Equal(text, typeof(Configuration).GetProperty(property)!.GetValue(configuration));
        }

        [Fact]
        public void Geometry_TakesBackShownTextUnderCommaDecimalCulture()
        {
            // With comma as the decimal separator and dot as the group separator, a
            // current-culture parse would read "1.25" differently. The round trip passes only if
            // parsing and formatting ignore the current culture.
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            var previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = comma;
            try
            {
                foreach (var property in new[] { "ObjectPositionX", "ObjectPositionY", "ObjectPositionZ", "ObjectSizeX", "ObjectSizeY", "ObjectSizeZ",
                    "DataPositionX", "DataPositionY", "DataPositionZ", "DataSizeX", "DataSizeY", "DataSizeZ", "SpaceX", "SpaceY", "Hatch", "Subhatch" })
                {
                    var configuration = Scaled();
                    typeof(Configuration).GetProperty(property)!.SetValue(configuration, "1.25");

                    Assert.Equal("1.25", typeof(Configuration).GetProperty(property)!.GetValue(configuration));
                }
            }
            finally
            {
                // CurrentCulture is per thread, so it is restored to keep later tests on this
                // thread unaffected.
                CultureInfo.CurrentCulture = previous;
            }
        }

        [Fact]
        public void Sizes_FollowEndsAndDataScale()
        {
            var configuration = Scaled();
            configuration.File.Bmp_Anzahl_Lines = 2000;
            configuration.File.Bmp_Anzahl_Pixel = 1000;

            configuration.ScanfieldStartX = "-10";
            configuration.ScanfieldEndX = "10";
            configuration.ScanfieldStartY = "-5";
            configuration.ScanfieldEndY = "5";
            configuration.ScanfieldStartZ = "1";
            configuration.ScanfieldEndZ = "3";
            configuration.DataSizeX = "1";
            configuration.DataSizeY = "2";

            Assert.Equal("20", configuration.ScanfieldSizeX);
            Assert.Equal("10", configuration.ScanfieldSizeY);
            Assert.Equal("2", configuration.ScanfieldSizeZ);
            // DataSizeX 1 mm / 0.5 µm = 2000 steps × 256. Skalierung_X is 2000 lines × 65536 /
            // 512000 = 256.
            Assert.Equal(2000 * 256u, configuration.File.Data_Offset_X);
            Assert.Equal(2000u * 65536 / (2000 * 256), configuration.File.Skalierung_X);
            Assert.Equal(2000 * 256u, configuration.File.Data_Offset_Y);
            // DataSizeY 2 mm / 1 µm gives the same 512000. Skalierung_Y uses the pixel count: 1000
            // × 65536 / 512000 = 128.
            Assert.Equal(1000u * 65536 / (2000 * 256), configuration.File.Skalierung_Y);
        }

        [Theory]
        [InlineData("ScanfieldEndX", "100000", "V_Aperture", 65535 * 256)]
        [InlineData("ScanfieldStartY", "-100000", "H_Offset", 0)]
        [InlineData("ScanfieldEndZ", "1000000000", "Scan_Offset_Z", 16776960L * 256)]
        [InlineData("ScanfieldStartZ", "-1", "Scan_Start_Z", 0)]
        public void Scanfield_ClampsToRegisterRange(string property, string text, string register, long bits)
        {
            Assert.Equal(bits, SetAndReadRegister(Scaled(), property, text, register));
        }

        [Fact]
        public void Speed_AndTiming()
        {
            var configuration = Scaled();
            configuration.File.XcountsPerI = 2000000;

            // The velocity shown for 6000 rpm is saved. Setting 3000 rpm and then giving that text
            // back as Velocity must restore 6000 rpm, so Velocity and VelocityRpm convert through
            // the same UMin_Soll.
            configuration.VelocityRpm = "6000";
            string velocity = configuration.Velocity;
            configuration.VelocityRpm = "3000";
            configuration.Velocity = velocity;
            configuration.LaserOnDelay = 2;
            configuration.GalvoLeadTime = 1.5;

            // UMin_Soll is expected as 2000000 at 6000 rpm. The expected LineFrequency of 800 is 8
            // × (6000 / 60).
            Assert.Equal("52.4288", velocity);
            Assert.Equal(2000000u, configuration.File.UMin_Soll);
            Assert.Equal("6000", configuration.VelocityRpm);
            Assert.Equal(6000, Convert.ToDouble(configuration.RoundsPerMinute), 6);
            Assert.Equal(800, Convert.ToDouble(configuration.LineFrequency), 6);
            Assert.Equal(52.4288, Convert.ToDouble(configuration.ScanSpeed), 6);
            // Both delays store 200 steps per unit: 2 × 200 = 400 and 1.5 × 200 = 300.
            Assert.Equal(400u, configuration.File.Laser_delay);
            Assert.Equal(300, configuration.File.Galvo_Delay);
            Assert.Equal(2, configuration.LaserOnDelay);
            Assert.Equal(1.5, configuration.GalvoLeadTime);
        }

        [Fact]
        public void Velocity_ZeroOrLess_ClearsPeriodAndReadsZero()
        {
            var configuration = Scaled();
            configuration.File.UMin_Soll = 5;

            // A velocity of zero clears UMin_Soll, and both velocity properties then read "0".
            configuration.Velocity = "0";
            Assert.Equal(0u, configuration.File.UMin_Soll);
            Assert.Equal("0", configuration.Velocity);
            Assert.Equal("0", configuration.VelocityRpm);

            configuration.File.UMin_Soll = 5;
            // A negative rpm also clears UMin_Soll.
            configuration.VelocityRpm = "-1";
            Assert.Equal(0u, configuration.File.UMin_Soll);
        }
    }
}
