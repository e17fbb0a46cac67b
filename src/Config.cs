/*
 * Holds three groups of device settings as flat property bags, plus a static logger. Each setting
 * carries XmlSerializer attributes that fix its XML element name and DisplayName text used as a
 * label, and each class has a typed Clone for taking an independent copy. Logger filters messages
 * by level, then writes each accepted line to the console and, when LogFile is set, appends it to
 * that file and keeps it in a bounded in-memory queue. The queue raises LogQueueFullEvent once it
 * passes three quarters of QueueSize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace SolbeFen
{
    /// <summary>
    /// Groups settings and readouts whose XML element names come from the XmlElement attributes.
    /// The DisplayName strings are labels only and play no part in serialization.
    /// </summary>
    public class IO_Config : ICloneable
    {
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so Dummy1 is copied on its own and the clone does
        /// not share that array with the source. Changing bytes in one leaves the other as it was.
        /// </summary>
        public IO_Config Clone()
        {
            // Every member except Dummy1 is an int, uint or double, so the shallow copy already
            // gives the clone its own values for them.
            var clone = (IO_Config)this.MemberwiseClone();
            // Dummy1 must not be null here. If it was set to null, Clone throws a
            // NullReferenceException instead of returning a copy.
            clone.Dummy1 = (byte[])Dummy1.Clone();
            return clone;
        }

        /// <summary>
        /// Satisfies ICloneable by forwarding to the typed Clone, so both paths give the same copy
        /// and callers of the typed method need no cast.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
        /// <summary>
        /// XmlSerializer reads and writes this property under the element name given in XmlElement.
        /// Changing that string stops existing XML files from filling this property, while renaming
        /// the C# property does not.
        /// </summary>
        [Required, DisplayName("53:52 Global_Config: "), XmlElement("Global_Config")]
        public uint Global_Config { get; set; }
        [Required, DisplayName("95:96 Laser_delay: "), XmlElement("Laser_delay")]
        public uint Laser_delay { get; set; }
        [Required, DisplayName("128:129 Set_Res_Dir_Out_Config_X: "), XmlElement("Set_Res_Dir_Out_Config_X")]
        public uint Set_Res_Dir_Out_Config_X { get; set; }
        [Required, DisplayName("130:131 Set_Res_Dir_Out_Config_Y:"), XmlElement("Set_Res_Dir_Out_Config_Y")]
        public uint Set_Res_Dir_Out_Config_Y { get; set; }
        [Required, DisplayName("132:133 Set_Res_Dir_Out_Config_Z: "), XmlElement("Set_Res_Dir_Out_Config_Z")]
        public uint Set_Res_Dir_Out_Config_Z { get; set; }
        [Required, DisplayName("134:135 Shift_X_out2: "), XmlElement("Shift_X_out2")]
        public int Shift_X_out2 { get; set; }
        [Required, DisplayName("136:137 Shift_Y_out2: "), XmlElement("Shift_Y_out2")]
        public int Shift_Y_out2 { get; set; }
        [Required, DisplayName("138:139 Shift_Z_out2: "), XmlElement("Shift_Z_out2")]
        public int Shift_Z_out2 { get; set; }
        [Required, DisplayName("140:143 reset_value_x: "), XmlElement("reset_value_x")]
        public int reset_value_x { get; set; }
        [Required, DisplayName("144:147 reset_value_y:"), XmlElement("reset_value_y")]
        public int reset_value_y { get; set; }
        [Required, DisplayName("148:151 reset_value_z: "), XmlElement("reset_value_z")]
        public int reset_value_z { get; set; }
        [Required, DisplayName("152:155 Timer_set_X: "), XmlElement("Timer_set_X")]
        public uint Timer_set_X { get; set; }
        [Required, DisplayName("156:159 Timer_set_Y: "), XmlElement("Timer_set_Y")]
        public uint Timer_set_Y { get; set; }
        [Required, DisplayName("160:163 Timer_set_Z: "), XmlElement("Timer_set_Z")]
        public uint Timer_set_Z { get; set; }
        [Required, DisplayName("164:167 Timer_reset_X: "), XmlElement("Timer_reset_X")]
        public uint Timer_reset_X { get; set; }
        [Required, DisplayName("168:171 Timer_reset_Y: "), XmlElement("Timer_reset_Y")]
        public uint Timer_reset_Y { get; set; }
        [Required, DisplayName("172:175 Timer_reset_Z: "), XmlElement("Timer_reset_Z")]
        public uint Timer_reset_Z { get; set; }
        [Required, DisplayName("176:179 Shift_X_out: "), XmlElement("Shift_X_out")]
        public int Shift_X_out { get; set; }
        [Required, DisplayName("180:183 Shift_Y_out: "), XmlElement("Shift_Y_out")]
        public int Shift_Y_out { get; set; }
        [Required, DisplayName("184:187 Shift_Z_out: "), XmlElement("Shift_Z_out")]
        public int Shift_Z_out { get; set; }
        [Required, DisplayName("188:191 Set_Reset_count_X: "), XmlElement("Set_Reset_count_X")]
        public uint Set_Reset_count_X { get; set; }
        [Required, DisplayName("192:195 Set_Reset_count_Y: "), XmlElement("Set_Reset_count_Y")]
        public uint Set_Reset_count_Y { get; set; }
        [Required, DisplayName("196:199 Set_Reset_count_Z: "), XmlElement("Set_Reset_count_Z")]
        public uint Set_Reset_count_Z { get; set; }
        [Required, DisplayName("248:249 Pos_clk_Teiler: "), XmlElement("Pos_clk_Teiler")]
        public uint Pos_clk_Teiler { get; set; }
        /// <summary>
        /// Starts as 52 zero bytes. XmlSerializer writes a byte array as a single base64 text
        /// element, and deserializing replaces the array with whatever length the file holds.
        /// </summary>
        [Required, DisplayName("127:88 Dummy1: "), XmlElement("Dummy1")]
        public byte[] Dummy1 { get; set; } = new byte[52];
        [Required, DisplayName("A085 Dig_Out_Config: "), XmlElement("dig_out_config")]
        public uint dig_out_config { get; set; }
        [Required, DisplayName("A086 Teiler1_0: "), XmlElement("teiler1_0")]
        public uint teiler1_0 { get; set; }
        [Required, DisplayName("A087 Teiler3_2: "), XmlElement("teiler3_2")]
        public uint teiler3_2 { get; set; }
        [Required, DisplayName("A091 analog_config: "), XmlElement("analog_config")]
        public uint analog_config { get; set; }
        [Required, DisplayName("A092 analog_max_min_1: "), XmlElement("analog_max_min_1")]
        public uint analog_max_min_1 { get; set; }
        [Required, DisplayName("A093 analog_max_min_2: "), XmlElement("analog_max_min_2")]
        public uint analog_max_min_2 { get; set; }
        [Required, DisplayName("A094 analog_in_high_low: "), XmlElement("analog_in_high_low")]
        public uint analog_in_high_low { get; set; }
        [Required, DisplayName("A096 DelayBC: "), XmlElement("Delay_BC")]
        public uint delay_bc { get; set; }
        [Required, DisplayName("Galvo_Pos: "), XmlElement("Galvo_Pos")]
        public int Galvo_Pos { get; set; }
        [Required, DisplayName("Galvo_Pos_Error: "), XmlElement("Galvo_Pos_Error")]
        public uint Galvo_Pos_Error { get; set; }
        [Required, DisplayName("H_Error: "), XmlElement("H_Error")]
        public uint H_Error { get; set; }
        [Required, DisplayName("Scan_Zaehler: "), XmlElement("Scan_Zaehler")]
        public uint Scan_Zaehler { get; set; }
        /// <summary>
        /// Here the XML element name differs from the property name, so the file stores this value
        /// as PID_Stellwert and that element name is what links old files to this property.
        /// </summary>
        [Required, DisplayName("PID_Stellwert: "), XmlElement("PID_Stellwert")]
        public uint bmp_zaehler { get; set; }
        [Required, DisplayName("ENC_Counter: "), XmlElement("ENC_Counter")]
        public uint Y_Pos { get; set; }
        [Required, DisplayName("PID_Status: "), XmlElement("PID_Status")]
        public uint H_Err_low { get; set; }
        [Required, DisplayName("Fuellstand_RAM: "), XmlElement("Fuellstand_RAM")]
        public uint BmpWritePointer { get; set; }
        [Required, DisplayName("ENC_Status: "), XmlElement("ENC_Status")]
        public uint H_Err_high { get; set; }
        [Required, DisplayName("ENC_C_Round: "), XmlElement("ENC_C_Round")]
        public uint Z_Pos { get; set; }
        [Required, DisplayName("XY_100_Status: "), XmlElement("XY_100_Status")]
        public uint XY_100_Status { get; set; }
        [Required, DisplayName("xy_100_Data: "), XmlElement("xy_100_Data")]
        public uint xy_100_Data { get; set; }
        [Required, DisplayName("XcountsPerI: "), XmlElement("XcountsPerI")]
        public uint XcountsPerI { get; set; }
        [Required, DisplayName("Vektor_Anzahl: "), XmlElement("Vektor_Anzahl")]
        public uint Vektor_Anzahl { get; set; }
        [Required, DisplayName("OFFSET_X: "), XmlElement("OFFSET_X")]
        public uint OFFSET_X { get; set; }
        [Required, DisplayName("OFFSET_Y: "), XmlElement("OFFSET_Y")]
        public uint OFFSET_Y { get; set; }
        [Required, DisplayName("BIT_X: "), XmlElement("BIT_X")]
        public double BIT_X { get; set; }
        [Required, DisplayName("BIT_Y: "), XmlElement("BIT_Y")]
        public double BIT_Y { get; set; }
        [Required, DisplayName("BIT_Z: "), XmlElement("BIT_Z")]
        public double BIT_Z { get; set; }
        [Required, DisplayName("Shift X: "), XmlElement("shift_x")]
        public int shift_x { get; set; }
        [Required, DisplayName("Shift Y: "), XmlElement("shift_y")]
        public int shift_y { get; set; }
        [Required, DisplayName("Shift z: "), XmlElement("shift_z")]
        public int shift_z { get; set; }
        [Required, DisplayName("Shift z: "), XmlElement("Debug_A")]
        public int Debug_A { get; set; }
        [Required, DisplayName("Shift z: "), XmlElement("Debug_B")]
        public int Debug_B { get; set; }
        [Required, DisplayName("Shift z: "), XmlElement("Debug_C")]
        public int Debug_C { get; set; }
        [Required, DisplayName("staudruck: "), XmlElement("staudruck")]
        public int staudruck { get; set; }
        [Required, DisplayName("dy_jitter: "), XmlElement("dy_jitter")]
        public int dy_jitter { get; set; }
        [Required, DisplayName("sync_abw: "), XmlElement("sync_abw")]
        public int sync_abw { get; set; }
        /// <summary>
        /// Has no attributes, but XmlSerializer still writes every public read/write property, so
        /// this one appears in XML under its own property name.
        /// </summary>
        public uint Ram_belegung { get; set; }
    }


    /// <summary>
    /// Every member is an int, uint or double, so MemberwiseClone alone yields a copy that shares
    /// nothing with the source.
    /// </summary>
    public class Optik_Config : ICloneable
    {
        public Optik_Config Clone()
        {
            return (Optik_Config)this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
        [Required, DisplayName("BIT_X: "), XmlElement("BIT_X")]
        public double BIT_X { get; set; }
        [Required, DisplayName("BIT_Y: "), XmlElement("BIT_Y")]
        public double BIT_Y { get; set; }
        [Required, DisplayName("BIT_Z: "), XmlElement("BIT_Z")]
        public double BIT_Z { get; set; }
        [Required, DisplayName("H_Offset_Min: "), XmlElement("H_Offset_Min")]
        public uint H_Offset_Min { get; set; }
        [Required, DisplayName("H_Aperture_Max: "), XmlElement("H_Aperture_Max")]
        public uint H_Aperture_Max { get; set; }
        [Required, DisplayName("V_Offset_Min: "), XmlElement("V_Offset_Min")]
        public uint V_Offset_Min { get; set; }
        [Required, DisplayName("V_Aperture_Max: "), XmlElement("V_Aperture_Max")]
        public uint V_Aperture_Max { get; set; }
        [Required, DisplayName("75:72 kxa: "), XmlElement("kxa")]
        public int kxa { get; set; }
        [Required, DisplayName("75:72 kxb: "), XmlElement("kxb")]
        public int kxb { get; set; }
        [Required, DisplayName("A074  Kxc: "), XmlElement("kxc")]
        public int kxc { get; set; }
        [Required, DisplayName("A0XX  kxd: "), XmlElement("kxd")]
        public int kxd { get; set; }
        [Required, DisplayName("A0XX  kxe: "), XmlElement("kxe")]
        public int kxe { get; set; }
        [Required, DisplayName("A088 Kya: "), XmlElement("kya")]
        public int kya { get; set; }
        [Required, DisplayName("A089 Kyb: "), XmlElement("kyb")]
        public int kyb { get; set; }
        [Required, DisplayName("A090 Kyc: "), XmlElement("kyc")]
        public int kyc { get; set; }
        [Required, DisplayName("A101 Kyd: "), XmlElement("kyd")]
        public int kyd { get; set; }
        [Required, DisplayName("A0XX kye: "), XmlElement("kye")]
        public int kye { get; set; }
        [Required, DisplayName("97:100 k-PHI: "), XmlElement("K-PHI")]
        public int Kphi { get; set; }
    }


    /// <summary>
    /// Like Optik_Config, every member is a value type, so the shallow MemberwiseClone copy is
    /// fully independent.
    /// </summary>
    public class Hard_Config : ICloneable
    {
        public Hard_Config Clone()
        {
            return (Hard_Config)this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        [Required, DisplayName("002:005 H_Adjust 3-0: "), XmlElement("H_ADJ30")]
        public uint H_ADJ30 { get; set; }
        [Required, DisplayName("006:009 H_Adjust 7-4: "), XmlElement("H_ADJ74")]
        public uint H_ADJ74 { get; set; }
        [Required, DisplayName("47:44 V_Adj30: "), XmlElement("V_Adj30")]
        public uint V_Adj30 { get; set; }
        [Required, DisplayName("51:48 V_Adj74: "), XmlElement("V_Adj74")]
        public uint V_Adj74 { get; set; }
        [Required, DisplayName("53:52 Global_Config: "), XmlElement("Global_Config")]
        public uint Global_Config { get; set; }
        [Required, DisplayName("71:70 Facetten: "), XmlElement("Facetten")]
        public uint Facetten { get; set; }
        [Required, DisplayName("37:36 Galvo_Delay: "), XmlElement("Galvo_Delay")]
        public int Galvo_Delay { get; set; }
        [Required, DisplayName("95:96 Index_Shift: "), XmlElement("Index_Shift")]
        public uint Index_Shift { get; set; }
        [Required, DisplayName("95:96 Sync_ON_OFF: "), XmlElement("Sync_ON_OFF")]
        public uint Sync_ON_OFF { get; set; }
        
        [Required, DisplayName("A075 galvo_offset: "), XmlElement("galvo_offset")]
        public uint galvo_offset { get; set; }
        [Required, DisplayName("A076 dy_dynamisch: "), XmlElement("dy_dynamisch")]
        public int dy_dynamisch { get; set; }
        [Required, DisplayName("A077 Galvo Hysterese: "), XmlElement("ack_hysterese")]
        public uint ack_hysterese { get; set; }
        [Required, DisplayName("A097 Galvo_Sprung: "), XmlElement("galvo_sprung")]
        public int galvo_sprung_delay { get; set; }
        [Required, DisplayName("A099 Delta_Phi 3-0: "), XmlElement("Delta_Phi30")]
        public uint delta_phi30 { get; set; }
        [Required, DisplayName("A100 Delta_Phi 7-4: "), XmlElement("Delta_Phi74")]
        public uint delta_phi74 { get; set; }
        /// <summary>
        /// Has no attributes, so XmlSerializer writes it under its property name like any public
        /// read/write property.
        /// </summary>
        public uint Ram_belegung { get; set; }
    }

    /// <summary>
    /// Static state is shared by every caller in the process, so LogginglLevel, QueueSize, LogFile
    /// and LogEntries set anywhere affect all later Log calls.
    /// </summary>
    public static class Logger
    {

        /// <summary>
        /// One accepted log line with its level and the time it was queued; Log creates these only
        /// when a log file is configured.
        /// </summary>
        public struct LogEntry
        {
            public string logLine;
            public DateTime dateTime;
            public LogLevel level;

            public LogEntry(string logLine, LogLevel level, DateTime dateTime)
            {
                // Rejects a null line. Log always passes its formatted string, so the throw only
                // affects direct callers of this constructor.
                this.logLine = logLine ?? throw new ArgumentNullException(nameof(logLine));
                this.dateTime = dateTime;
                this.level = level;
            }
        }

        /// <summary>
        /// Values are ordered so that a higher setting admits every lower level. Log passes a
        /// message when LogginglLevel is greater than or equal to the message level.
        /// </summary>
        public enum LogLevel
        {
            Nothing = 0,
            Error = 1,
            Warning = 2,
            Information = 3,
            Everything = 4
        }

        public static System.Net.Sockets.UdpClient LogUdpClient { get; set; }

        /// <summary>
        /// Defaults to Nothing (0), and Nothing-level messages are discarded in the switch, so Log
        /// outputs nothing until this is raised.
        /// </summary>
        public static LogLevel LogginglLevel { get; set; }
        /// <summary>
        /// Defaults to 0. With 0, each file-logged message raises LogQueueFullEvent (1 &gt; 0) and
        /// is then dequeued at once, so LogEntries stays empty.
        /// </summary>
        public static int QueueSize { get; set; }

        public delegate void LogQueueFullEventHandler();
        /// <summary>
        /// Raised from inside Log's inner try. If a handler throws, the exception is caught there
        /// and the file write for that line is skipped.
        /// </summary>
        public static event LogQueueFullEventHandler? LogQueueFullEvent;

        /// <summary>
        /// Filters by level, formats one line, prints it, then queues and appends it to the file
        /// when LogFile is set. Errors inside are printed to the console instead of being thrown to
        /// the caller.
        /// </summary>
        public static void Log(string logString, LogLevel logLevel = LogLevel.Information)
        {
            // Example: with LogginglLevel = Warning (2), Error (1) and Warning (2) pass, while
            // Information (3) and Everything (4) are dropped here.
            if (LogginglLevel >= logLevel)
            {
                try
                {
                    string logLevelPrefix = string.Empty;

                    switch (logLevel)
                    {
                        // A Nothing-level message always passes the check above because the level
                        // is 0, so it is stopped here and never written.
                        case LogLevel.Nothing:
                            return;

                        case LogLevel.Error:
                            logLevelPrefix = "ERR";
                            break;

                        case LogLevel.Warning:
                            logLevelPrefix = "WARN";
                            break;

                        case LogLevel.Information:
                            logLevelPrefix = "INFO";
                            break;

                        case LogLevel.Everything:
                            logLevelPrefix = "GENERAL";
                            break;
                    }

                    // The format is date, then long time with the millisecond count appended after
                    // a colon, then the prefix and the text. DateTime.Now is read separately for
                    // each part, so the parts can come from slightly different instants.
                    string writeLine = ($"[{DateTime.Now.ToShortDateString()}]") +
                                       ($"[{DateTime.Now.ToLongTimeString()}:{DateTime.Now.Millisecond}]") +
                                       ($"[{logLevelPrefix}]: {logString}");

                    Console.WriteLine(writeLine);

                    // Checking for a whitespace-only path after the empty check means a LogFile of
                    // spaces turns off both the queue and the file write.
                    if (!string.IsNullOrEmpty(Logger.LogFile) && Logger.LogFile.Trim() != "")
                    {
                        try
                        {
                            // LogEntries has a public setter, so it can be null if a caller set it
                            // to null; it is recreated empty before use.
                            if (LogEntries == null)
                                LogEntries = new Queue<LogEntry>();

                            LogEntries.Enqueue(new LogEntry(writeLine, logLevel, DateTime.Now));
                            // Example: with QueueSize 100 the event fires on every call once the
                            // count reaches 76, and it keeps firing while the queue stays above
                            // 75.
                            if (LogEntries.Count > QueueSize * 0.75)
                                LogQueueFullEvent?.Invoke();
                            // Trimming runs after the event, so handlers see the queue with the
                            // new entry before the oldest entries are dropped to bring it back to
                            // QueueSize.
                            while (LogEntries.Count > QueueSize)
                                LogEntries.Dequeue();

                            // Opens the file in append mode for each line, so the file is not held
                            // open between calls and each line is on disk once the using block
                            // ends.
                            using (StreamWriter logFileWriter = new StreamWriter(Logger.LogFile, true))
                            {
                                logFileWriter.WriteLine(writeLine);
                                logFileWriter.Close();
                            }
                        }
                        catch (Exception exc)
                        {
                            // A failure in queueing, the event or the file write ends up here, and
                            // the console line has already been written by then.
                            Console.WriteLine("Error writing Logfile: " + exc.ToString());
                        }
                    }
                }
                catch
                {
                    // Catches anything thrown outside the file section, such as a failure in
                    // formatting or in the first console write.
                    Console.WriteLine("Logging failed");
                }
            }
        }

        /// <summary>
        /// An empty or whitespace value disables both the file output and the in-memory queue.
        /// </summary>
        public static string LogFile { get; set; } = string.Empty;

        /// <summary>
        /// Only entries logged while LogFile is set are added, and Log keeps its count at or below
        /// QueueSize.
        /// </summary>
        public static Queue<LogEntry> LogEntries { get; set; } = new Queue<LogEntry>();
    }
}
