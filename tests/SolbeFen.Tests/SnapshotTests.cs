/*
 * Tests the four snapshot classes IO_Config, User_Config, Optik_Config and Hard_Config. Clone must
 * give a copy that can be edited without touching the original, including the Dummy1 array.
 * XmlSerializer must write a chosen property under its element name and read it back unchanged.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;

namespace SolbeFen.Tests
{
    public class SnapshotTests
    {
        [Fact]
        public void Clone_GivesCopyThatIsEditedApart()
        {
            var io = new IO_Config { Laser_delay = 5 };
            // Dummy1 is an array, so this checks that Clone copies it rather than sharing it.
            io.Dummy1[0] = 1;
            var user = new User_Config { UMin_Soll = 5 };
            var optik = new Optik_Config { BIT_X = 5 };
            var hard = new Hard_Config { H_ADJ30 = 5 };

            var ioCopy = io.Clone();
            ioCopy.Laser_delay = 6;
            ioCopy.Dummy1[0] = 9;
            // User_Config is cloned through ICloneable, whose Clone returns object, hence the
            // cast.
            var userCopy = (User_Config)((ICloneable)user).Clone();
            userCopy.UMin_Soll = 6;
            var optikCopy = optik.Clone();
            optikCopy.BIT_X = 6;
            var hardCopy = hard.Clone();
            hardCopy.H_ADJ30 = 6;

            Assert.Equal(5u, io.Laser_delay);
            Assert.Equal(1, io.Dummy1[0]);
            Assert.Equal(9, ioCopy.Dummy1[0]);
            Assert.Equal(5u, user.UMin_Soll);
            Assert.Equal(5, optik.BIT_X);
            Assert.Equal(5u, hard.H_ADJ30);
        }

        [Theory]
        [InlineData(typeof(User_Config), "bmp_zaehler", "PID_Stellwert")]
        [InlineData(typeof(IO_Config), "H_Err_high", "ENC_Status")]
        [InlineData(typeof(Optik_Config), "Kphi", "K-PHI")]
        [InlineData(typeof(Hard_Config), "galvo_sprung_delay", "galvo_sprung")]
        public void Snapshot_SavesAndLoadsUnderElementName(Type type, string property, string element)
        {
            var serializer = new XmlSerializer(type);
            var snapshot = Activator.CreateInstance(type)!;
            var value = type.GetProperty(property)!;
            // Convert.ChangeType turns 7 into the property's type, so one theory serves int, uint
            // and double properties.
            value.SetValue(snapshot, Convert.ChangeType(7, value.PropertyType));
            var writer = new StringWriter();

            serializer.Serialize(writer, snapshot);
            var loaded = serializer.Deserialize(new StringReader(writer.ToString()))!;

            // The serializer's text is parsed separately to confirm the element name, not just the
            // round trip.
            Assert.Equal("7", XDocument.Parse(writer.ToString()).Root!.Element(element)!.Value);
            Assert.Equal(value.GetValue(snapshot), value.GetValue(loaded));
        }
    }
}
