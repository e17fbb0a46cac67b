/*
 * Tests Save and Load of the XML settings file through Configuration. Some fields are stored under
 * element names that differ from their property names, and the save test checks four of them. Load
 * gives a model in which missing elements are zero and arrays have their default length. A value
 * that cannot be read makes Load throw and keep the old File object.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace SolbeFen.Tests
{
    public class SettingsFileTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("solbefen").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public void Save_WritesEachValueUnderItsElementName()
        {
            var configuration = new Configuration();
            // These values go into properties whose element names differ from the property names.
            configuration.File.Kphi = -7;
            configuration.File.delay_bc = 3;
            configuration.File.galvo_sprung_delay = 12;
            configuration.File.bmp_zaehler = 5;
            string fileName = Path.Combine(_folder, "settings.xml");

            configuration.Save(fileName);

            var root = XDocument.Load(fileName).Root!;
            // The root element is PC_ConfigFile.
            Assert.Equal("PC_ConfigFile", root.Name.LocalName);
            Assert.Equal("-7", root.Element("K-PHI")!.Value);
            Assert.Equal("3", root.Element("Delay_BC")!.Value);
            Assert.Equal("12", root.Element("galvo_sprung")!.Value);
            // bmp_zaehler is saved under PID_Stellwert.
            Assert.Equal("5", root.Element("PID_Stellwert")!.Value);
        }

        [Fact]
        public void Load_ReadsElementsAndLeavesMissingOnesAtZero()
        {
            var configuration = new Configuration();
            configuration.File.UMin_Soll = 9;
            // Preset values that Load must discard: UMin_Soll is not in the XML and Dummy1 has a
            // non-default length.
            configuration.File.Dummy1 = new byte[] { 1, 2 };
            string fileName = Path.Combine(_folder, "settings.xml");
            File.WriteAllText(fileName,
                "<PC_ConfigFile><K-PHI>-7</K-PHI><Delay_BC>3</Delay_BC><BIT_X>0.5</BIT_X></PC_ConfigFile>");

            configuration.Load(fileName);

            Assert.Equal(-7, configuration.File.Kphi);
            Assert.Equal(3u, configuration.File.delay_bc);
            Assert.Equal(0.5, configuration.File.BIT_X);
            Assert.Equal(0u, configuration.File.UMin_Soll);
            // Dummy1 comes back as a fresh 52-byte zero array, so Load builds a new model instead
            // of filling the old one.
            Assert.Equal(new byte[52], configuration.File.Dummy1);
        }

        [Fact]
        public void Load_NegativeNumberInUintElement_ThrowsAndKeepsFile()
        {
            var configuration = new Configuration();
            configuration.File.UMin_Soll = 9;
            var before = configuration.File;
            string fileName = Path.Combine(_folder, "settings.xml");
            // UMin_Soll is unsigned, so "-1" cannot be read into it.
            File.WriteAllText(fileName, "<PC_ConfigFile><UMin_Soll>-1</UMin_Soll></PC_ConfigFile>");

            Assert.Throws<InvalidOperationException>(() => configuration.Load(fileName));

            // The same object with the old value shows that File is not replaced when Load fails.
            Assert.Same(before, configuration.File);
            Assert.Equal(9u, configuration.File.UMin_Soll);
        }
    }
}
