/*
 * Tests the Configuration properties that pack into register words. On/off switches each own one
 * bit of Global_Config or Bild_Modi. Copy counts combine an endless flag in Global_Config with a
 * signed count in Bmp_Fill_X or Bmp_Fill_Y. Threshold and OutputMode share Bild_Modi. Plain fields
 * map onto single registers. Refused text must leave the registers as they were.
 */
using System;
using Xunit;

namespace SolbeFen.Tests
{
    public class SwitchesTests
    {
        [Fact]
        public void Copies_TakeCountOrEndlessInEitherDirection()
        {
            var configuration = new Configuration();

            // A plain number is stored as the count and read back as the same text.
            configuration.CopyX = "3";
            Assert.Equal("3", configuration.CopyX);
            // "∞" sets flag 0x100000 with count 1; "-" keeps the flag and sets count -1, which
            // reads "-∞".
            configuration.CopyX = "∞";
            Assert.Equal(0x100000u, configuration.File.Global_Config);
            Assert.Equal(1, configuration.File.Bmp_Fill_X);
            Assert.Equal("∞", configuration.CopyX);
            configuration.CopyX = "-";
            Assert.Equal(-1, configuration.File.Bmp_Fill_X);
            Assert.Equal("-∞", configuration.CopyX);

            // "+" sets Y's own flag 0x200000 next to X's 0x100000 and reads "∞".
            configuration.CopyY = "+";
            Assert.Equal(0x300000u, configuration.File.Global_Config);
            Assert.Equal("∞", configuration.CopyY);
            configuration.CopyY = "-∞";
            Assert.Equal("-∞", configuration.CopyY);
            // A plain count clears only Y's flag, leaving 0x100000 for X.
            configuration.CopyY = "2";
            Assert.Equal(0x100000u, configuration.File.Global_Config);
            Assert.Equal(2, configuration.File.Bmp_Fill_Y);
            Assert.Equal("2", configuration.CopyY);
        }

        [Fact]
        public void Copies_RefusedCount_ThrowsAndChangesNothing()
        {
            var configuration = new Configuration();
            configuration.CopyX = "-∞";
            configuration.CopyY = "+";

            // "many" does not parse and 40000 does not fit the 16-bit count. Both throw before any
            // register changes, as the checks below show.
            Assert.Throws<FormatException>(() => configuration.CopyX = "many");
            Assert.Throws<OverflowException>(() => configuration.CopyY = "40000");

            Assert.Equal(0x300000u, configuration.File.Global_Config);
            Assert.Equal("-∞", configuration.CopyX);
            Assert.Equal(-1, configuration.File.Bmp_Fill_X);
            Assert.Equal("∞", configuration.CopyY);
            Assert.Equal(1, configuration.File.Bmp_Fill_Y);
        }

        [Theory]
        [InlineData("InvertDataX", "Bild_Modi", 0x100u)]
        [InlineData("InvertDataY", "Bild_Modi", 0x200u)]
        [InlineData("InvertScanfieldX", "Global_Config", 0x10000u)]
        [InlineData("InvertScanfieldY", "Global_Config", 0x1u)]
        [InlineData("MotorEnabled", "Global_Config", 0x4u)]
        [InlineData("EngravingEnabled", "Global_Config", 0x40u)]
        [InlineData("PingPongEnabled", "Global_Config", 0x400000u)]
        [InlineData("ScanEnabled", "Global_Config", 0x20u)]
        [InlineData("OpticalCorrectionEnabled", "Global_Config", 0x1000000u)]
        [InlineData("InvertBmp", "Global_Config", 0x800u)]
        [InlineData("Pause", "Global_Config", 0x4000u)]
        public void Switch_SetsAndClearsOnlyItsOwnBit(string property, string register, uint bit)
        {
            var configuration = new Configuration();
            var sw = typeof(Configuration).GetProperty(property)!;
            var word = typeof(ConfigFileModel).GetProperty(register)!;

            // Starting from zero, setting the switch leaves exactly its bit in the word.
            sw.SetValue(configuration, true);
            Assert.Equal(bit, word.GetValue(configuration.File));
            Assert.True((bool)sw.GetValue(configuration)!);

            // Starting from all ones, clearing the switch must leave every other bit set.
            word.SetValue(configuration.File, uint.MaxValue);
            sw.SetValue(configuration, false);
            Assert.Equal(~bit, word.GetValue(configuration.File));
            Assert.False((bool)sw.GetValue(configuration)!);
        }

        [Fact]
        public void Modes_AndRegisterFields()
        {
            var configuration = new Configuration();
            // Preset words show which bits each property keeps or ignores.
            configuration.File.Bild_Modi = 0x1234;
            configuration.File.Facetten = 0x1FF;
            configuration.File.line_count = 0x1FF;

            configuration.Threshold = "300";
            configuration.OutputMode = "5";
            configuration.GlobalXShift = 11;
            configuration.GlobalYShift = 12;
            configuration.NegatedGPIOs = 13;
            configuration.ObjectCount = "14";

            // Threshold 300 fills the upper 16 bits, and OutputMode 5 changes only bits 4 to 7:
            // 0x1234 becomes 0x1254.
            Assert.Equal((300u << 16) | 0x1254, configuration.File.Bild_Modi);
            // Threshold also writes 300 × 256 into Pos_Start_Z.
            Assert.Equal(300 << 8, configuration.File.Pos_Start_Z);
            Assert.Equal("300", configuration.Threshold);
            Assert.Equal("5", configuration.OutputMode);
            // Facetten and line_count are both 0x1FF, but 0xFF and "255" are expected, so only the
            // low 8 bits are read.
            Assert.Equal(0xFF, configuration.EnabledFacets);
            Assert.Equal("255", configuration.LineCount);
            // GlobalXShift goes to galvo_offset, GlobalYShift to Index_Shift, NegatedGPIOs to
            // gpio_neg, and ObjectCount to bmp_anzahl.
            Assert.Equal(11u, configuration.File.galvo_offset);
            Assert.Equal(12u, configuration.File.Index_Shift);
            Assert.Equal(13u, configuration.File.gpio_neg);
            Assert.Equal(14u, configuration.File.bmp_anzahl);
        }

        [Fact]
        public void Modes_UnknownOrBadText()
        {
            var configuration = new Configuration();
            // Bits 4 to 7 hold 9 here, which OutputMode shows as empty text.
            configuration.File.Bild_Modi = 0x12345694;
            configuration.File.Pos_Start_Z = 7;

            Assert.Equal(string.Empty, configuration.OutputMode);
            // Text that does not parse leaves both Bild_Modi and Pos_Start_Z as they were.
            configuration.Threshold = "high";
            Assert.Equal(0x12345694u, configuration.File.Bild_Modi);
            Assert.Equal(7, configuration.File.Pos_Start_Z);
            // Mode 9 is not taken; the field is written as 0, so 0x94 becomes 0x04 and it reads
            // "0".
            configuration.OutputMode = "9";
            Assert.Equal(0x12345604u, configuration.File.Bild_Modi);
            Assert.Equal("0", configuration.OutputMode);
        }
    }
}
