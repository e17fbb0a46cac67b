/*
 * Command-line demo that loads an XML settings file into a Configuration and prints its scan
 * field, object, data, velocity and copy values. It then writes the register block to a file
 * through Set. The arguments are the settings path, the output path and an optional device image
 * path. With the image given, the image's status and counters are printed first. Messages that
 * Configuration raises through Log are sent to the static Logger, whose level is set here to
 * Information.
 */
using System;
using System.IO;

namespace SolbeFen.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With fewer than two arguments it prints usage and returns exit code 1, without
            // opening any file.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: dotnet run --project example -- SETTINGS.xml DEVICE.bin [IMAGE.bin]");
                return 1;
            }

            Logger.LogginglLevel = Logger.LogLevel.Information;
            var configuration = new Configuration();
            // The colour is dropped; Logger.Log without a level logs as INFO, which passes the
            // Information level, so the save notice from Set reaches the console.
            configuration.Log += (message, color) => Logger.Log(message);

            // Read replaces every value in File, so the device's status is shown before Load.
            if (args.Length > 2)
            {
                // The whole image is buffered before parsing; an image that ends early makes Read
                // throw EndOfStreamException.
                configuration.Read(new MemoryStream(File.ReadAllBytes(args[2])));
                Console.WriteLine($"Slot {configuration.Slot}: running {configuration.ProcessRunning}, encoder OK {configuration.EncoderOK}, facet {configuration.CurrentFacet}, {configuration.RoundsPerMinute} rpm");
                Console.WriteLine($"Scanner at X {configuration.ScannerPositionX} mm, Y {configuration.ScannerPositionY} mm; lines processed {configuration.ProcessedLines}, dropped {configuration.DroppedLines}");
            }

            // Elements missing from the XML come back as zero, so nothing read from the image
            // survives into what Set writes below.
            configuration.Load(args[0]);
            Console.WriteLine($"Scan field   X {configuration.ScanfieldStartX} to {configuration.ScanfieldEndX} mm ({configuration.ScanfieldSizeX}), Y {configuration.ScanfieldStartY} to {configuration.ScanfieldEndY} mm ({configuration.ScanfieldSizeY}), Z {configuration.ScanfieldStartZ} to {configuration.ScanfieldEndZ} mm ({configuration.ScanfieldSizeZ})");
            Console.WriteLine($"Object       at {configuration.ObjectPositionX}, {configuration.ObjectPositionY}, {configuration.ObjectPositionZ} mm, size {configuration.ObjectSizeX} x {configuration.ObjectSizeY} x {configuration.ObjectSizeZ} mm");
            Console.WriteLine($"Data         at {configuration.DataPositionX}, {configuration.DataPositionY}, {configuration.DataPositionZ} mm, size {configuration.DataSizeX} x {configuration.DataSizeY} x {configuration.DataSizeZ} mm");
            Console.WriteLine($"Velocity     {configuration.Velocity} m/s, {configuration.VelocityRpm} rpm");
            Console.WriteLine($"Copies       X {configuration.CopyX}, Y {configuration.CopyY}");

            // The plain file stands in for the device.
            using (var device = new FileStream(args[1], FileMode.Create))
                configuration.Set(device);
            // FileMode.Create above truncates an existing output file, so the written block is
            // never merged with old bytes.
            return 0;
        }
    }
}
