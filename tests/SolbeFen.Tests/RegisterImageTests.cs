/*
 * Tests the binary register image. Read parses a 640-byte device image into Slot and the File
 * model, and Set writes the settings block that Read takes back. DeviceImage lays out the image
 * with BinaryWriter in little-endian order and puts a nonzero value right after each zero run, so
 * a field read even one byte off fails. SentImage surrounds Set's output with the same 8-byte
 * header and 208 zero bytes. Read therefore gets an image of the same size as DeviceImage's.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace SolbeFen.Tests
{
    public class RegisterImageTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("solbefen").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// A register image as the device sends it, 640 bytes, with a value at each boundary.
        /// </summary>
        private static byte[] DeviceImage()
        {
            var memoryStream = new MemoryStream();
            var writer = new BinaryWriter(memoryStream);
            // Byte 1 of the header is read as Slot, expected to be 3.
            writer.Write(new byte[] { 0, 3, 0, 0, 0, 0, 0, 0 });   // header, Slot in byte 1
            writer.Write(2000000u);                                // UMin_Soll
            writer.Write(new byte[32]);                            // H_ADJ30 ... Bmp_Anzahl_Pixel
            // -1 in a 16-bit field checks that Bmp_Fill_Y is read as signed.
            writer.Write((short)-1);                               // Bmp_Fill_Y
            writer.Write((short)4);                                // Bmp_Fill_X
            writer.Write(new byte[272]);                           // Scan_Start_Z ... ack_hysterese
            // In 8.24 fixed point, 0x00800000 is 2^23 / 2^24 = 0.5, which Read must turn into
            // BIT_X 0.5.
            writer.Write(0x00800000u);                             // BIT_X, 8.24 fixed point
            writer.Write(new byte[104]);                           // BIT_Y ... comparator_level
            writer.Write(0xABu);                                   // gpio_neg
            // Bytes 8 to 431 run from UMin_Soll to gpio_neg, the fields that the round-trip test
            // checks.
            writer.Write(new byte[88]);                            // padding
            // A negative value checks that Galvo_Pos is read as a signed 32-bit integer.
            writer.Write(-5);                                      // Galvo_Pos
            writer.Write(new byte[36]);                            // Galvo_Pos_Error ... Z_Pos
            writer.Write(0x80u);                                   // XY_100_Status
            writer.Write(new byte[20]);                            // xy_100_Data ... shift_y
            writer.Write(7);                                       // shift_z
            writer.Write(new byte[12]);                            // padding
            writer.Write(9);                                       // Debug_A
            writer.Write(new byte[32]);                            // Debug_B ... GPIO_Status_0
            writer.Write(0x11u);                                   // GPIO_Status_1
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Header, the block that Set writes at the stream's position, then zeros for the rest.
        /// </summary>
        private byte[] SentImage(Configuration configuration)
        {
            // Both calls in the round-trip test use the same file name; FileMode.Create truncates
            // it, so the second image replaces the first.
            string fileName = Path.Combine(_folder, "device.bin");
            using (var file = new FileStream(fileName, FileMode.Create))
            {
                // Set writes at the stream's current position, so the header must come first to
                // put its block at offset 8.
                file.Write(new byte[] { 0, 3, 0, 0, 0, 0, 0, 0 });
                configuration.Set(file);
                // The total of 8 + block + 208 bytes has to reach the length Read consumes, or
                // copy.Read throws EndOfStreamException.
                file.Write(new byte[208]);
            }
            return File.ReadAllBytes(fileName);
        }

        [Fact]
        public void Read_ParsesHeaderSettingsStatusAndDebugCounters()
        {
            var configuration = new Configuration();

            configuration.Read(new MemoryStream(DeviceImage()));

            Assert.Equal(3, configuration.Slot);
            Assert.Equal(2000000u, configuration.File.UMin_Soll);
            Assert.Equal(-1, configuration.File.Bmp_Fill_Y);
            Assert.Equal(4, configuration.File.Bmp_Fill_X);
            Assert.Equal(0.5, configuration.File.BIT_X);
            Assert.Equal(0xABu, configuration.File.gpio_neg);
            Assert.Equal(-5, configuration.File.Galvo_Pos);
            Assert.Equal(0x80u, configuration.File.XY_100_Status);
            Assert.Equal(7, configuration.File.shift_z);
            Assert.Equal(9, configuration.File.Debug_A);
            Assert.Equal(0x11u, configuration.File.GPIO_Status_1);
        }

        [Fact]
        public void Read_StreamEndingEarly_Throws()
        {
            byte[] image = DeviceImage();

            // Two bytes short cuts into GPIO_Status_1, and Read throws instead of returning a
            // partial result.
            Assert.Throws<EndOfStreamException>(() => new Configuration().Read(new MemoryStream(image[..^2])));
        }

        [Fact]
        public void Set_WritesBlockThatReadsBackToTheSameSettings()
        {
            var configuration = new Configuration();
            int n = 0;
            // Each non-array property gets its own value n, so two fields swapped by Set or Read
            // would not compare equal. Doubles are multiples of 0.25, which have an exact binary
            // form.
            foreach (var property in typeof(ConfigFileModel).GetProperties())
                if (property.PropertyType != typeof(byte[]))
                    property.SetValue(configuration.File,
                        Convert.ChangeType(++n * (property.PropertyType == typeof(double) ? 0.25 : 1), property.PropertyType));
            string? message = null;
            Color color = Color.Empty;
            // The handler keeps the last message and colour that Set raises.
            configuration.Log += (text, textColor) => { message = text; color = textColor; };

            byte[] image = SentImage(configuration);
            var copy = new Configuration();
            copy.Read(new MemoryStream(image));

            // The message ends with the full path of the stream that Set wrote to.
            Assert.Equal("Configuration saved as " + Path.Combine(_folder, "device.bin"), message);
            Assert.Equal(Color.Green, color);
            // Slot comes from the header that SentImage wrote, not from Set.
            Assert.Equal(3, copy.Slot);
            Assert.Equal(configuration.File.UMin_Soll, copy.File.UMin_Soll);
            Assert.Equal(configuration.File.Bmp_Fill_X, copy.File.Bmp_Fill_X);
            Assert.Equal(configuration.File.BIT_Z, copy.File.BIT_Z);
            Assert.Equal(configuration.File.gpio_neg, copy.File.gpio_neg);
            // Writing the copy again must give the same bytes, so every field Set writes survives
            // Read, not only the four checked above.
            Assert.Equal(image, SentImage(copy));
        }

        [Fact]
        public void Set_WithNull_RaisesNoLog()
        {
            var configuration = new Configuration();
            bool logged = false;
            configuration.Log += (text, color) => logged = true;

            // With a null stream, Set returns without throwing and raises no Log.
            configuration.Set(null);

            Assert.False(logged);
        }
    }
}
