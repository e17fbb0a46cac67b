/*
 * Checks that Configuration's read-only status properties decode XY_100_Status, Vektor_Anzahl, the
 * GPIO words, the counters and the position registers of its File model. One test fills every
 * source register and checks each derived value. Another test checks facet numbering at both ends.
 * A theory checks each status flag against its single bit, first with only that bit set and then
 * with every other bit set.
 */
using Xunit;

namespace SolbeFen.Tests
{
    public class DeviceStatusTests
    {
        [Fact]
        public void Status_ShowsCountersPositionsAndFacet()
        {
            // X and Y get different micrometre scales, so a position read on the wrong axis gives
            // a different number.
            var configuration = new Configuration { MicrometersPerBitX = 0.5, MicrometersPerBitY = 1 };
            // 0x80 is the running flag; the low three bits hold 6, which is shown as facet "7"
            // because counting starts at one.
            configuration.File.XY_100_Status = 0x80 | 0x6;
            // The upper 16 bits (3) are expected as processed lines and the lower 16 bits (2) as
            // dropped lines.
            configuration.File.Vektor_Anzahl = 0x00030002;
            configuration.File.GPIO_Status_0 = 0x21;
            configuration.File.GPIO_Status_1 = 0x22;
            configuration.File.bmp_zaehler = 23;
            configuration.File.Scan_Zaehler = 24;
            // The expected reading subtracts 8388608 and divides by 256: 4000 steps × 0.5 µm =
            // 2000 µm, shown as "2" mm.
            configuration.File.Galvo_Pos = 8388608 + 4000 * 256;
            // The top byte is all ones, yet "-1" is expected, so only the low 24 bits count: -1000
            // steps × 1 µm = -1 mm.
            configuration.File.Y_Pos = 0xFF000000 | (8388608 - 1000 * 256);

            Assert.True(configuration.ProcessRunning);
            Assert.Equal("7", configuration.CurrentFacet);
            Assert.Equal("3", configuration.ProcessedLines);
            Assert.Equal("2", configuration.DroppedLines);
            Assert.Equal(0x21u, configuration.GpioStatusField);
            Assert.Equal(0x22u, configuration.GpioStatusField2);
            Assert.Equal("23", configuration.CurrentObjectCount);
            Assert.Equal("24", configuration.CurrentScanCount);
            Assert.Equal("2", configuration.ScannerPositionX);
            Assert.Equal("-1", configuration.ScannerPositionY);
        }

        [Fact]
        public void CurrentFacet_CountsFromOneToEight()
        {
            var configuration = new Configuration();

            // Every bit except the low three is set, and the facet still reads "1", so only those
            // three bits are used.
            configuration.File.XY_100_Status = 0xFFFFFFF8;
            Assert.Equal("1", configuration.CurrentFacet);
            configuration.File.XY_100_Status = 0x7;
            Assert.Equal("8", configuration.CurrentFacet);
        }

        [Theory]
        [InlineData("ProcessRunning", 0x80u, true)]
        [InlineData("EncoderOK", 0x10000u, false)]
        [InlineData("DataValid", 0x400u, true)]
        [InlineData("PositionValid", 0x200u, true)]
        [InlineData("GalvoInPosition", 0x10u, true)]
        [InlineData("RotationSyncronized", 0x100u, true)]
        [InlineData("SecondaryScannerSyncronized", 0x20000u, true)]
        [InlineData("DataLoaded", 0x800u, true)]
        [InlineData("GalvoX", 0x100000u, true)]
        [InlineData("GalvoXPower", 0x200000u, true)]
        [InlineData("GalvoY", 0x1000000u, true)]
        [InlineData("GalvoYPower", 0x2000000u, true)]
        public void StatusBit_ReadsOnlyItsOwnBit(string property, uint bit, bool whenSet)
        {
            var configuration = new Configuration();
            // Properties are looked up by name; a renamed property fails here with a null
            // dereference rather than an assertion.
            var status = typeof(Configuration).GetProperty(property)!;

            configuration.File.XY_100_Status = bit;
            Assert.Equal(whenSet, status.GetValue(configuration));
            // All bits except this one are set, so any property that also looks at a neighbouring
            // bit fails this second check.
            configuration.File.XY_100_Status = ~bit;
            Assert.Equal(!whenSet, status.GetValue(configuration));
        }
    }
}
