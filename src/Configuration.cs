/*
 * Converts between the raw words of a ConfigFileModel and user-facing strings, numbers and flags.
 * Most length properties divide a raw word by 256 and scale it by a per-axis factor (BIT_X, BIT_Y,
 * BIT_Z) and by 1/1000. Flag properties test or change single bits of Global_Config, Bild_Modi or
 * XY_100_Status. Read fills the model from a 640-byte little-endian image that holds a header, the
 * settings and live status words, while Set serialises only the settings block in the same order
 * and can copy it to a file. Save and Load keep the whole model as XML. Because conversions read
 * the per-bit factors at call time, the factors must be in place before lengths are entered.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace SolbeFen
{
    /// <summary>
    /// Wraps ConfigFileModel and maps its raw register words to strings in physical units. Those
    /// strings are formatted with the invariant culture, and the setters parse them with it too.
    /// Velocity and VelocityRpm format and parse with the current culture.
    /// </summary>
    public class Configuration
    {
        #region Private Properties

        /// <summary>
        /// Most length properties format and parse with this invariant culture, so a dot is the
        /// decimal separator whatever the regional settings. Several others do not pass it and
        /// follow the current culture, among them Velocity, VelocityRpm, ObjectCount, LineCount,
        /// CopyX, CopyY, the Threshold parse and the formatting of the ScanfieldSize results.
        /// </summary>
        private System.Globalization.CultureInfo _culture = System.Globalization.CultureInfo.InvariantCulture;

        #endregion

        #region Public Properties

        /// <summary>
        /// Raised by Set after the settings block has been copied to a file. Invocation is
        /// null-conditional, so no subscriber is needed.
        /// </summary>
        public event LogEventHandler? Log;
        public delegate void LogEventHandler(string message, Color color);
        /// <summary>
        /// Every property reads and writes this model. Load replaces the instance, so a reference
        /// to it taken before Load keeps pointing at the old model.
        /// </summary>
        public ConfigFileModel File;
        /// <summary>
        /// Taken from byte 1 of the 8-byte header in Read. It is zero until the first Read, and
        /// Load does not change it.
        /// </summary>
        public byte Slot { get; private set; }

        public string BmpFileName { get; set; } = string.Empty;

        #endregion

        /// <summary>
        /// Starts from a default model, so every property can be used before Load or Read.
        /// </summary>
        public Configuration()
        {
            File = new ConfigFileModel();
        }

        /// <summary>
        /// The raw word divided by 256 is a bit count centred at 32768. The getter subtracts the
        /// centre, multiplies by the X factor and divides by 1000, rounding to two decimals.
        /// Example with MicrometersPerBitX 0.5: V_Aperture 8644608 / 256 = 33768, minus 32768 is
        /// 1000, times 0.5 is 500, and over 1000 this gives "0.5".
        /// </summary>
        public string ScanfieldEndX
        {
            get
            {

                return Convert.ToString(Math.Round((((double)File.V_Aperture / 256) - 32768) * MicrometersPerBitX / 1000, 2), _culture);
            }
            set
            {
                // This inverts the getter in bit units. With factor 0.5, "0.5" becomes 1000 bits
                // plus the 32768 centre, which is 33768, or 8644608 after scaling by 256. The
                // clamp holds the bit count to 0..65535, so the stored word stays within
                // 0..16776960 and out-of-range input saturates instead of wrapping in the uint
                // cast. Text that is not a number throws FormatException.
                double val = Convert.ToDouble(value, _culture) * 1000 / MicrometersPerBitX + 32768;

                if (val > 65535)
                    val = 65535;

                if (val < 0)
                    val = 0;

                File.V_Aperture = (uint)Math.Round(val * 256);
            }
        }
        /// <summary>
        /// This uses the same centred encoding and clamp as ScanfieldEndX, but on H_Aperture with
        /// the Y factor. The Y scanfield properties use the H_ words and the X ones use the V_
        /// words.
        /// </summary>
        public string ScanfieldEndY
        {
            get
            {
                return Convert.ToString(Math.Round((((double)File.H_Aperture / 256) - 32768) * MicrometersPerBitY / 1000, 2), _culture);
            }
            set
            {
                double val = Convert.ToDouble(value, _culture) * 1000 / MicrometersPerBitY + 32768;

                if (val > 65535)
                    val = 65535;

                if (val < 0)
                    val = 0;

                File.H_Aperture = (uint)Math.Round(val * 256);
            }
        }

        /// <summary>
        /// This is the start counterpart of ScanfieldEndY on H_Offset. Start and end share the Y
        /// factor, so ScanfieldSizeY depends only on the two raw words and that factor.
        /// </summary>
        public string ScanfieldStartY
        {
            get
            {
                return Convert.ToString(Math.Round((((double)File.H_Offset / 256) - 32768) * MicrometersPerBitY / 1000, 2), _culture);
            }
            set
            {
                double val = Convert.ToDouble(value, _culture) * 1000 / MicrometersPerBitY + 32768;

                if (val > 65535)
                    val = 65535;

                if (val < 0)
                    val = 0;

                File.H_Offset = (uint)Math.Round(val * 256);
            }
        }
        /// <summary>
        /// The Z words are not centred: the getter takes the word / 256, times the Z factor, over
        /// 1000. Example with factor 0.5: raw 512000 is 2000 bits, times 0.5 is 1000, giving "1".
        /// </summary>
        public string ScanfieldEndZ
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Scan_Offset_Z / 256 * MicrometersPerBitZ / 1000, 2), _culture); 
            }
            set
            {

                // The bound 16776960 applies in bit units here, so the largest stored word is
                // 16776960 × 256 = 4294901760, just inside the uint range. Negative input stores
                // 0.
                double val = Convert.ToDouble(value, _culture) * 1000 / MicrometersPerBitZ;

                if (val > 16776960)
                    val = 16776960;

                if (val < 0)
                    val = 0;

                File.Scan_Offset_Z = (uint)Math.Round(val * 256);
            }
        }

        /// <summary>
        /// This uses the same uncentred encoding and clamp as ScanfieldEndZ, applied to
        /// Scan_Start_Z.
        /// </summary>
        public string ScanfieldStartZ
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Scan_Start_Z / 256 * MicrometersPerBitZ / 1000, 2), _culture); 
            }
            set
            {
                double val = Convert.ToDouble(value, _culture) * 1000 / MicrometersPerBitZ;

                if (val > 16776960)
                    val = 16776960;

                if (val < 0)
                    val = 0;

                File.Scan_Start_Z = (uint)Math.Round(val * 256);
            }
        }
        /// <summary>
        /// This uses the same centred encoding and clamp as ScanfieldEndX, applied to V_Offset.
        /// </summary>
        public string ScanfieldStartX
        {
            get
            {
                return Convert.ToString(Math.Round((((double)File.V_Offset / 256) - 32768) * MicrometersPerBitX / 1000, 2), _culture);
            }
            set
            {
                double val = Convert.ToDouble(value, _culture) * 1000 / MicrometersPerBitX + 32768;

                if (val > 65535)
                    val = 65535;

                if (val < 0)
                    val = 0;

                File.V_Offset = (uint)Math.Round(val * 256);
            }
        }

        /// <summary>
        /// Each size is end minus start after both have been rounded to two decimals and parsed
        /// back with the invariant culture. The difference is not rounded again and is formatted
        /// with the current culture. Example: start "1.25" and end "3.5" give 2.25.
        /// </summary>
        public string ScanfieldSizeX => (Convert.ToDouble(ScanfieldEndX,_culture) - Convert.ToDouble(ScanfieldStartX,_culture)).ToString();
        public string ScanfieldSizeY => (Convert.ToDouble(ScanfieldEndY,_culture) - Convert.ToDouble(ScanfieldStartY, _culture)).ToString();
        public string ScanfieldSizeZ => (Convert.ToDouble(ScanfieldEndZ, _culture) - Convert.ToDouble(ScanfieldStartZ, _culture)).ToString();

        /// <summary>
        /// This uses the centred X encoding on the signed Pos_Start_X, rounded to three decimals
        /// instead of two.
        /// </summary>
        public string ObjectPositionX
        {
            get
            {
                return Convert.ToString(Math.Round((((double)File.Pos_Start_X / 256) - 32768) * MicrometersPerBitX / 1000, 3), _culture);
            }
            set
            {
                // 8388608 is 32768 × 256, which is the centre in raw units. There is no clamp. A
                // value outside the Int32 range makes the cast result undefined.
                File.Pos_Start_X = (Int32)Math.Round(Convert.ToDouble(value, _culture)/ MicrometersPerBitX *1000 * 256 + 8388608);
            }
        }
        /// <summary>
        /// This is the Y counterpart of ObjectPositionX: it uses the Y factor and the same 8388608
        /// centre, and its setter has no clamp either.
        /// </summary>
        public string ObjectPositionY
        {
            get
            {
                return Convert.ToString(Math.Round((((double)File.Pos_Start_Y / 256) - 32768) * MicrometersPerBitY / 1000, 3), _culture);
            }
            set
            {
                File.Pos_Start_Y = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitY * 1000 * 256 + 8388608);
            }
        }

        /// <summary>
        /// The Z position has no centre offset: raw / 256 × Z factor / 1000, rounded to three
        /// decimals.
        /// </summary>
        public string ObjectPositionZ
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Pos_Start_Z / 256 * MicrometersPerBitZ / 1000, 3), _culture);
            }
            set
            {
                // No clamp, unlike the Scanfield Z setters.
                File.Pos_Start_Z = (Int32)Math.Round(Convert.ToDouble(value, _culture) * 1000 / MicrometersPerBitZ * 256);
            }
        }

        /// <summary>
        /// This tests bit 0x80 of XY_100_Status. Read fills that word from the status part of the
        /// image, and Set never writes it.
        /// </summary>
        public bool ProcessRunning
        {
            get
            {
                return ((File.XY_100_Status & 0x80) == 0x80);
            }
        }

        /// <summary>
        /// Unlike the X and Y sizes, this getter does not round. Example with factor 0.5: raw
        /// 512000 is 2000 bits, 1000 after scaling, "1" after /1000.
        /// </summary>
        public string ObjectSizeZ
        {
            get
            {
                return Convert.ToString((double)File.Pos_Offset_Z / 256 * MicrometersPerBitZ / 1000, _culture);
            }
            set
            {
                // The size setters have neither a centre offset nor a clamp: the parsed value is
                // divided by the factor, multiplied by 1000 and 256, and rounded.
                File.Pos_Offset_Z = (UInt32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitZ * 1000 * 256);
            }
        }

        /// <summary>
        /// This is unsigned and uncentred, with three decimals. Example with factor 0.5: "2" gives
        /// 2 × 1000 / 0.5 = 4000 bits, stored as 1024000.
        /// </summary>
        public string ObjectSizeY
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Pos_Offset_Y / 256 * MicrometersPerBitY / 1000, 3), _culture);
            }
            set
            {
                File.Pos_Offset_Y = (UInt32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitY * 1000 * 256);
            }
        }
        public string ObjectSizeX
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Pos_Offset_X / 256 * MicrometersPerBitX / 1000, 3), _culture);
            }
            set
            {
                File.Pos_Offset_X = (UInt32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitX * 1000 * 256);
            }
        }

        /// <summary>
        /// The getter uses the same uncentred encoding as the object sizes, on Data_Offset_Y.
        /// </summary>
        public string DataSizeY
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Data_Offset_Y / 256 * MicrometersPerBitY / 1000, 3), _culture);
            }
            set
            {
                // This is the unrounded raw word, and the scaling ratio on the next lines uses it.
                double val = Convert.ToDouble(value, _culture) / MicrometersPerBitY * 1000 * 256;

                File.Data_Offset_Y =(UInt32)Math.Round(val);
                // Skalierung_Y is the pixel count divided by the raw size, held as a ratio with 16
                // fraction bits and truncated by the cast. Example: 1000 pixels over raw 256000
                // give 1000 / 256000 × 65536 = 256. The pixel count is read at this moment, so a
                // later change to Bmp_Anzahl_Pixel leaves the ratio stale until DataSizeY is set
                // again.
                File.Skalierung_Y = (uint)(File.Bmp_Anzahl_Pixel / val * 65536);
            }
        }

        /// <summary>
        /// This is bit 0x100 of Bild_Modi. The setter changes only that bit, so Threshold in the
        /// upper half and OutputMode in bits 4 to 7 stay intact.
        /// </summary>
        public Boolean InvertDataX
        {
            get
            {
                return ((File.Bild_Modi & 0x100) == 0x100);
            }
            set
            {
                if (value == true)               
                    File.Bild_Modi = File.Bild_Modi | 0x100;                
                else                
                    File.Bild_Modi = File.Bild_Modi & ~0x100u;                           
            }
        }

        /// <summary>
        /// This is bit 0x200 of Bild_Modi, with the same single-bit read-modify-write as
        /// InvertDataX.
        /// </summary>
        public Boolean InvertDataY
        {
            get
            {
                return ((File.Bild_Modi & 0x200) == 0x200);
            }
            set
            {
                if (value == true)
                    File.Bild_Modi = File.Bild_Modi | 0x200;
                else
                    File.Bild_Modi = File.Bild_Modi & ~0x200u;
            }
        }

        /// <summary>
        /// This is bit 0x10000 of Global_Config, while the Y flag is bit 0x1. Each Global_Config
        /// flag setter ORs or masks out only its own bit.
        /// </summary>
        public Boolean InvertScanfieldX
        {
            get
            {
                return ((File.Global_Config & 0x10000) == 0x10000);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x10000;
                else
                    File.Global_Config = File.Global_Config & ~0x10000u;
            }
        }

        public Boolean InvertScanfieldY
        {
            get
            {
                return ((File.Global_Config & 0x1) == 0x1);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x1;
                else
                    File.Global_Config = File.Global_Config & ~0x1u;
            }
        }

            /// <summary>
            /// This works like DataSizeY, but the ratio written to Skalierung_X divides
            /// Bmp_Anzahl_Lines by the raw X size instead of a pixel count.
            /// </summary>
            public string DataSizeX
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Data_Offset_X / 256 * MicrometersPerBitX / 1000, 3), _culture);
            }
            set
            {
                double val = Convert.ToDouble(value, _culture) / MicrometersPerBitX * 1000 * 256;

                File.Data_Offset_X = (UInt32)Math.Round(val);
                // The line count is also read at set time, and the cast truncates toward zero.
                File.Skalierung_X = (uint)(File.Bmp_Anzahl_Lines / val * 65536);
            }
        }

        /// <summary>
        /// This uses the same uncentred encoding as the other data sizes, but Z has no scaling word
        /// to update.
        /// </summary>
        public string DataSizeZ
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Data_Offset_Z / 256 * MicrometersPerBitZ / 1000, 3), _culture);
            }
            set
            {
                File.Data_Offset_Z = (UInt32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitZ * 1000 * 256);
            }
        }
        /// <summary>
        /// The data positions are signed and uncentred, so negative strings store negative words.
        /// Example with factor 0.5: "-1" gives -2000 bits, stored as -512000.
        /// </summary>
        public string DataPositionX
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Data_Start_X / 256 * MicrometersPerBitX / 1000, 3), _culture);
            }
            set
            {
                File.Data_Start_X = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitX * 1000 * 256);
            }
        }

        /// <summary>
        /// This writes the whole model as XML, including the status words last copied by Read.
        /// StreamWriter creates the file or overwrites an existing one.
        /// </summary>
        public void Save(string fileName)
        {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigFileModel));
                TextWriter writer = new StreamWriter(fileName);
                serializer.Serialize(writer, File);
                writer.Close();
        }

        public void Load(string fileName)
        {
            // File is replaced by the deserialized instance, so every property afterwards reads
            // the loaded words and per-bit factors. Slot is not part of the model and keeps its
            // value.
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigFileModel));
            using TextReader reader = new StreamReader(fileName);
            // A null deserialization result falls back to default settings. If deserialization
            // throws, the reader is still closed, and File keeps its previous value.
            File = (ConfigFileModel?)serializer.Deserialize(reader) ?? new ConfigFileModel();
        }

        public string DataPositionY
        {
            get
            {
                // Data positions have no centre offset, unlike the object and scanfield positions.
                return Convert.ToString(Math.Round((double)File.Data_Start_Y / 256 * MicrometersPerBitY / 1000, 3), _culture);
            }
            set
            {
                File.Data_Start_Y = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitY * 1000 * 256);
            }
        }
        /// <summary>
        /// This is the Z counterpart of DataPositionY, using the Z factor and a signed word without
        /// a centre.
        /// </summary>
        public string DataPositionZ
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Data_Start_Z / 256 * MicrometersPerBitZ / 1000, 3), _culture);
            }
            set
            {
                File.Data_Start_Z = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitZ * 1000 * 256);
            }
        }
        /// <summary>
        /// Galvo_Pos is centred at 8388608 raw units, which is 32768 bits × 256. The difference is
        /// taken before scaling, and the result is not rounded. Example with factor 1: Galvo_Pos
        /// 8388608 + 256000 gives 256000 / 1000 / 256 = 1.
        /// </summary>
        public string ScannerPositionX => Convert.ToString((File.Galvo_Pos - 8388608) * MicrometersPerBitX / 1000 / 256, _culture);
        /// <summary>
        /// Only the low 24 bits of Y_Pos count. Subtracting 2^23 maps them to −8388608 through
        /// 8388607 raw units. Example: Y_Pos 0x800100 keeps 8388864; minus 8388608 this is 256, or
        /// one bit, which shows as the Y factor over 1000.
        /// </summary>
        public string ScannerPositionY => Convert.ToString(((Math.Pow(2, 23) * -1) + (File.Y_Pos & 0xFFFFFF)) / 256 *  MicrometersPerBitY / 1000, _culture);

        /// <summary>
        /// Velocity is inversely proportional to UMin_Soll: 524288 × Y factor × 1e-6 / 5e-9 /
        /// UMin_Soll. Example with factor 1 and UMin_Soll 1048576: 524288 × 1e-6 / 5e-9 =
        /// 104857600, and dividing by 1048576 gives "100". A zero word reads as "0" instead of
        /// dividing by zero.
        /// </summary>
        public string Velocity
        {
            get
            {
                if (File.UMin_Soll > 0 )
                    return Convert.ToString(Math.Round(524288 * MicrometersPerBitY * 1e-6 / 5e-9 / File.UMin_Soll, 4));
                else 
                    return "0";
            }
            set
            {
                // Parsing uses the current culture and throws on non-numeric text. Any value of
                // zero or below stores 0. The stored word is rounded, so a read-back matches the
                // input only up to that rounding.
                if ( Convert.ToDouble(value) > 0)
                    File.UMin_Soll = (uint)Math.Round(524288 * MicrometersPerBitY * 1e-6 / 5e-9 / Convert.ToDouble(value));
                else
                    File.UMin_Soll = 0;
            }
        }

        /// <summary>
        /// VelocityRpm shares UMin_Soll with Velocity, so setting one changes the other. Both are
        /// inversely proportional to the word, and their ratio depends only on the Y factor.
        /// Example: UMin_Soll 120000000 gives 12e9 / 120000000 = "100".
        /// </summary>
        public string VelocityRpm
        {
            get
            {
                if (File.UMin_Soll > 0)
                    return Convert.ToString(Math.Round(12e9 / File.UMin_Soll,2));
                else
                    return "0";
            }
            set
            {
                if (Convert.ToDouble(value) > 0)
                    File.UMin_Soll = (uint)Math.Round(12e9 / Convert.ToDouble(value));
                else
                    File.UMin_Soll = 0;
            }
        }

        /// <summary>
        /// Convert.ToUInt32 uses the current culture. It throws for negative, too-large or
        /// non-numeric text, and null text stores 0.
        /// </summary>
        public string ObjectCount
        {
            get
            {
                return (File.bmp_anzahl).ToString();
            }
            set
            {
                File.bmp_anzahl = Convert.ToUInt32(value);
            }
        }


        /// <summary>
        /// The getter shows only the low 8 bits. The setter accepts 0 to 255 (other values throw)
        /// and replaces the whole word, so any upper bits Read brought in become zero.
        /// </summary>
        public string LineCount
        {
            get
            {
                return Convert.ToString(File.line_count & 0xFF);
            }
            set
            {
                File.line_count = Convert.ToByte(value);
            }
        }
        /// <summary>
        /// Unlike the position properties, this has no division by 1000. Example with factor 0.5:
        /// Galvo_Inc 512 is 2 bits and shows as "1". The setter stores the signed word without a
        /// clamp.
        /// </summary>
        public string Hatch
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Galvo_Inc * MicrometersPerBitX / 256, 2), _culture);
            }
            set
            {
                File.Galvo_Inc = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitX * 256);
            }
        }

        /// <summary>
        /// This uses the same scale as Hatch, applied to Scan_Random, but keeps seven decimals.
        /// </summary>
        public string Subhatch
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Scan_Random * MicrometersPerBitX / 256, 7), _culture);
            }
            set
            {
                File.Scan_Random = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitX * 256);
            }
        }
        /// <summary>
        /// Bit 0x100000 of Global_Config marks an unlimited count. When it is set, only the sign of
        /// Bmp_Fill_X matters: a positive value shows "∞", and zero or a negative value shows "-∞".
        /// When it is clear, the count is shown as stored.
        /// </summary>
        public string CopyX
        {
            get
            {
                if ((File.Global_Config & 0x100000) > 0)
                {
                    if (File.Bmp_Fill_X > 0)
                        return "∞";
                    else
                        return "-∞";
                }
                else
                    return Convert.ToString(File.Bmp_Fill_X);
            }
            set
            {
                // "∞" or "+" set the flag with direction 1, and "-∞" or "-" set it with direction
                // −1. Other text is parsed as Int16 before the flag is cleared, so text that does
                // not parse throws and leaves both count and flag unchanged. Example: "5" stores 5
                // and clears the flag, and "+" reads back as "∞".
                if ((value == "∞") || (value == "+"))
                {
                    File.Global_Config = File.Global_Config | 0x100000;
                    File.Bmp_Fill_X = 1;
                }
                else if ((value == "-∞") || (value == "-"))
                {
                    File.Global_Config = File.Global_Config | 0x100000;
                    File.Bmp_Fill_X = -1;
                }
                else
                {
                    File.Bmp_Fill_X = Convert.ToInt16(value);
                    File.Global_Config = File.Global_Config & ~0x100000u;
                }
            }
        }
        /// <summary>
        /// This mirrors CopyX using bit 0x200000 of Global_Config and Bmp_Fill_Y.
        /// </summary>
        public string CopyY
        {
            get
            {
                if ((File.Global_Config & 0x200000) > 0)
                {
                    if (File.Bmp_Fill_Y > 0)
                        return "∞";
                    else
                        return "-∞";
                }
                else
                    return Convert.ToString(File.Bmp_Fill_Y);
            }
            set
            {
                if ((value == "∞") || (value == "+"))
                {
                    File.Global_Config = File.Global_Config | 0x200000;
                    File.Bmp_Fill_Y = 1;
                }
                else if ((value == "-∞") || (value == "-"))
                {
                    File.Global_Config = File.Global_Config | 0x200000;
                    File.Bmp_Fill_Y = -1;
                }
                else
                {
                    File.Bmp_Fill_Y = Convert.ToInt16(value);
                    File.Global_Config = File.Global_Config & ~0x200000u;
                }
            }
        }

        /// <summary>
        /// This is signed and uncentred, with two decimals. Example with factor 0.5: "1" gives 1 ×
        /// 1000 / 0.5 = 2000 bits, stored as 512000.
        /// </summary>
        public string SpaceX
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Space_X / 256 * MicrometersPerBitX / 1000, 2), _culture);
            }
            set
            {
                File.Space_X = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitX * 1000 * 256);
            }
        }

        public string SpaceY
        {
            get
            {
                return Convert.ToString(Math.Round((double)File.Space_Y / 256 * MicrometersPerBitY / 1000, 2), _culture);
            }
            set
            {
                File.Space_Y = (Int32)Math.Round(Convert.ToDouble(value, _culture) / MicrometersPerBitY * 1000 * 256);
            }
        }

        /// <summary>
        /// This is a counter from the status part of the image; "{0:d}" prints it as plain decimal
        /// digits.
        /// </summary>
        public string CurrentObjectCount
        {
            get
            {
                return String.Format("{0:d}", (File.bmp_zaehler) );
            }
        }

        public string CurrentScanCount
        {
            get
            {
                return String.Format("{0:d}", ( File.Scan_Zaehler) );
            }
        }

        /// <summary>
        /// The sense is inverted: this is true when bit 0x10000 is clear, so a default model with a
        /// zero status word reads as OK.
        /// </summary>
        public Boolean EncoderOK
        {
            get
            {
                return (((File.XY_100_Status) & 0x10000) == 0x00000);
            }
        }

        public Boolean DataValid
        {
            get
            {
                return (((File.XY_100_Status) & 0x400) == 0x400);
            }
        }

        public Boolean PositionValid
        {
            get
            {
                return (((File.XY_100_Status) & 0x200) == 0x200);
            }
        }
        public Boolean GalvoInPosition
        {
            get
            {
                return (((File.XY_100_Status) & 0x10) == 0x10);
            }
        }

        public Boolean RotationSyncronized
        {
            get
            {
                return (((File.XY_100_Status) & 0x100) == 0x100);
            }
        }

        /// <summary>
        /// The "&gt; 0" test is equivalent to the "==" comparisons elsewhere because the mask has a
        /// single bit.
        /// </summary>
        public Boolean SecondaryScannerSyncronized
        {
            get
            {
                return (((File.XY_100_Status) & 0x20000) > 0);
            }
        }


        /// <summary>
        /// This is bit 0x4 of Global_Config. The flag setters change only the model; they reach a
        /// file only when Set writes the settings block.
        /// </summary>
        public Boolean MotorEnabled
        {
            get
            {
                return ((File.Global_Config & 0x4) == 0x4);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x4;
                else
                    File.Global_Config = File.Global_Config & ~0x4u;
            }
        }

        public Boolean DataLoaded
        {
            get
            {
                return (((File.XY_100_Status) & 0x800) == 0x800);
            }
        }
        /// <summary>
        /// The galvo status uses bits 0x100000 and 0x200000 for X, and 0x1000000 and 0x2000000 for
        /// Y.
        /// </summary>
        public Boolean GalvoX
        {
            get
            {
                return (((File.XY_100_Status) & 0x100000) == 0x100000);
            }
        }
        public Boolean GalvoXPower
        {
            get
            {
                return (((File.XY_100_Status) & 0x200000) == 0x200000);
            }
        }
        public Boolean GalvoY
        {
            get
            {
                return (((File.XY_100_Status) & 0x1000000) == 0x1000000);
            }
        }
        public Boolean GalvoYPower
        {
            get
            {
                return (((File.XY_100_Status) & 0x2000000) == 0x2000000); 
            }
        }

        /// <summary>
        /// Example: XcountsPerI 200000 gives 200000 × 5e-9 = 0.001, whose reciprocal is 1000, and ×
        /// 60 this is 60000. A zero word gives positive infinity rather than an exception.
        /// </summary>
        public string RoundsPerMinute => Convert.ToString(1 / (File.XcountsPerI * 5e-9) * 60, _culture);

        public string ScanSpeed
        {
            get
            {
                // Example with Y factor 1 and XcountsPerI 200000: 524288 / (200000 × 0.005) =
                // 524.288.
                return Convert.ToString(File.BIT_Y * Math.Pow(2, 19) / (File.XcountsPerI * 0.005) , _culture);
            }
        }
        /// <summary>
        /// The factor lives in the model, and each X length property reads it at call time.
        /// Changing it reinterprets the stored raw words instead of rescaling them, so set it
        /// before entering lengths. Read and Set carry it as an unsigned word with 24 fraction
        /// bits.
        /// </summary>
        public double MicrometersPerBitX
        {
            get
            {
                return File.BIT_X;
            }
            set
            {
                File.BIT_X = value;
            }
        }

        public double MicrometersPerBitY
        {
            get
            {
                return File.BIT_Y;
            }
            set
            {
                File.BIT_Y = value;
            }
        }

        public double MicrometersPerBitZ
        {
            get
            {
                return File.BIT_Z;
            }
            set
            {
                File.BIT_Z = value;
            }
        }

        /// <summary>
        /// Raw counts are divided by 200. Example: 1.5 stores 300, and raw 301 reads as 1.505.
        /// </summary>
        public double LaserOnDelay
        {
            get
            {
                return (double)File.Laser_delay / 200;
            }
            set
            {
                File.Laser_delay = (UInt32)Math.Round(value * 200);
            }
        }

        /// <summary>
        /// This uses the same scale as LaserOnDelay on a signed word, so -0.5 stores -100.
        /// </summary>
        public double GalvoLeadTime
        {
            get
            {
                return ((double)File.Galvo_Delay / 200) ;
            }
            set
            {
                File.Galvo_Delay = (Int32)Math.Round(value * 200);
            }
        }

        /// <summary>
        /// This is eight times the per-second rate from RoundsPerMinute. Example: XcountsPerI
        /// 200000 gives 1000 × 8 = 8000, which equals 60000 × 8 / 60.
        /// </summary>
        public string LineFrequency => Convert.ToString(1 / (File.XcountsPerI * 5e-9) * 8, _culture);
        /// <summary>
        /// The low 3 status bits plus one give 1 to 8, and "d1" prints at least one digit.
        /// </summary>
        public string CurrentFacet => String.Format("{0:d1}", (1 + (File.XY_100_Status & 0x7)));
        /// <summary>
        /// Vektor_Anzahl packs the processed count in its upper 16 bits and the dropped count in
        /// its lower 16. Example: 0x00050002 shows 5 processed and 2 dropped.
        /// </summary>
        public string ProcessedLines => String.Format("{0:d1}", ((File.Vektor_Anzahl & 0xFFFF0000) >> 16));
        public string DroppedLines => String.Format("{0:d1}", (File.Vektor_Anzahl & 0xFFFF));
        public uint GpioStatusField => File.GPIO_Status_0;
        public uint GpioStatusField2 => File.GPIO_Status_1;

        /// <summary>
        /// This is bit 0x40 of Global_Config. PingPong uses 0x400000, Scan uses 0x20,
        /// OpticalCorrection uses 0x1000000, Pause uses 0x4000, and InvertBmp uses 0x800; InvertBmp
        /// is separate from the InvertData bits in Bild_Modi.
        /// </summary>
        public Boolean EngravingEnabled
        {
            get
            {
                return ((File.Global_Config & 0x40) == 0x40);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x40;
                else
                    File.Global_Config = File.Global_Config & ~0x40u;
            }
        }

        public Boolean PingPongEnabled
        {
            get
            {
                return ((File.Global_Config & 0x400000) == 0x400000);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x400000;
                else
                    File.Global_Config = File.Global_Config & ~0x400000u;
            }
        }

        public Boolean ScanEnabled
        {
            get
            {
                return ((File.Global_Config &  0x20) == 0x20);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x20;
                else
                    File.Global_Config = File.Global_Config & ~0x20u;
            }
        }

        public Boolean OpticalCorrectionEnabled
        {
            get
            {
                return ((File.Global_Config & 0x1000000) == 0x1000000);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x1000000;
                else
                    File.Global_Config = File.Global_Config & ~0x1000000u;
            }
        }

        public Boolean InvertBmp
        {
            get
            {
                return ((File.Global_Config & 0x800) == 0x800);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x800;
                else
                    File.Global_Config = File.Global_Config & ~0x800u;
            }
        }

        /// <summary>
        /// Bytes 2 and 3 from BitConverter are the upper 16 bits of Bild_Modi on a little-endian
        /// machine. Example: Bild_Modi 0x012C0210 gives 0x01 × 256 + 0x2C = 300.
        /// </summary>
        public string Threshold
        {
            get
            {
                var bytes = BitConverter.GetBytes(File.Bild_Modi);
                return Convert.ToString(bytes[3] * 256 + bytes[2]);
            }
            set
            {
                // Text that uint.TryParse rejects under the current culture is ignored without
                // error. Beyond Bild_Modi, the setter writes the low 16 bits of the value into
                // bytes 1 and 2 of Pos_Start_Z and keeps bytes 0 and 3, so ObjectPositionZ changes
                // as well.
                if ( uint.TryParse(value, out uint val) == true )
                {
                    var bytes = BitConverter.GetBytes(File.Pos_Start_Z);
                    bytes[1] = (byte)(val & 0xFF);
                    bytes[2] = (byte)(val >> 8);

                    File.Pos_Start_Z = BitConverter.ToInt32(bytes, 0);


                    // The multiply by 65536 wraps in uint, so only the low 16 bits of the value
                    // survive. The low half, which holds the InvertData bits and OutputMode, is
                    // kept. Example: 300 with a low half of 0x0210 gives 0x012C0210.
                    File.Bild_Modi = val * (0xFFFF + 1) + (File.Bild_Modi & 0xFFFF);
                }
            }
        }

        /// <summary>
        /// The mode is bits 4 to 7 of the lowest byte of Bild_Modi. Nibble values 0 through 8 map
        /// to "0" through "8", and 9 through 15 return an empty string.
        /// </summary>
        public string OutputMode
        {
            get
            {

                var bytes = BitConverter.GetBytes(File.Bild_Modi);
                bytes[0] = (byte)(bytes[0] & 0xF0);
                switch (bytes[0])
                {
                    case 0x00: return "0"; 
                    case 0x10: return "1";
                    case 0x20: return "2";
                    case 0x30: return "3";
                    case 0x40: return "4";
                    case 0x50: return "5";
                    case 0x60: return "6";
                    case 0x70: return "7";
                    case 0x80: return "8";
                    default:return string.Empty;
                }

            }
            set
            {
                var bytes = BitConverter.GetBytes(File.Bild_Modi);
                // The nibble is cleared before the switch, so text other than "0" through "8"
                // stores mode 0 rather than keeping the previous mode. Example: Bild_Modi 0x0312
                // with "5" turns byte 0x12 into 0x02, then 0x52, giving 0x0352.
                bytes[0] = (byte)(bytes[0] & 0x0F);

                switch (value)
                {
                    case "0": bytes[0] = (byte)(bytes[0] | 0x00); break;
                    case "1": bytes[0] = (byte)(bytes[0] | 0x10); break;
                    case "2": bytes[0] = (byte)(bytes[0] | 0x20); break;
                    case "3": bytes[0] = (byte)(bytes[0] | 0x30); break;
                    case "4": bytes[0] = (byte)(bytes[0] | 0x40); break;
                    case "5": bytes[0] = (byte)(bytes[0] | 0x50); break;
                    case "6": bytes[0] = (byte)(bytes[0] | 0x60); break;
                    case "7": bytes[0] = (byte)(bytes[0] | 0x70); break;
                    case "8": bytes[0] = (byte)(bytes[0] | 0x80); break;
                }

                File.Bild_Modi = BitConverter.ToUInt32(bytes, 0);
            }
        }


        public Boolean Pause
        {
            get
            {
                return ((File.Global_Config & 0x4000) == 0x4000);
            }
            set
            {
                if (value == true)
                    File.Global_Config = File.Global_Config | 0x4000;
                else
                    File.Global_Config = File.Global_Config & ~0x4000u;
            }
        }

        /// <summary>
        /// The getter returns the lowest byte of Facetten. The setter widens the byte, clearing any
        /// upper bits that Read brought in.
        /// </summary>
        public byte EnabledFacets
        {
            get
            {
                return BitConverter.GetBytes(File.Facetten)[0];
            }
            set
            {
                File.Facetten = value;
            }
        }

        /// <summary>
        /// GlobalYShift, GlobalXShift and NegatedGPIOs pass their raw words through with no unit
        /// conversion.
        /// </summary>
        public UInt32 GlobalYShift
        {
            get
            {
                return File.Index_Shift;
            }
            set
            {
                File.Index_Shift = value;
            }
        }

        public UInt32 GlobalXShift
        {
            get
            {
                return File.galvo_offset;
            }
            set
            {
                File.galvo_offset = value;
            }
        }

        public UInt32 NegatedGPIOs
        {
            get
            {
                return File.gpio_neg;
            }
            set
            {
                File.gpio_neg = value;
            }
        }

        /// <summary>
        /// Read parses a 640-byte little-endian image: an 8-byte header, the settings in the order
        /// Set writes them, 88 reserved bytes, status words, 12 more reserved bytes, and further
        /// status words. Position is reset to 0 so the same stream can be parsed again, and the
        /// reader is not disposed, so the stream stays open. A short stream throws
        /// EndOfStreamException after earlier fields are assigned, which leaves the model partly
        /// updated.
        /// </summary>
        public void Read(MemoryStream memoryStream)
        {
            memoryStream.Position = 0;
            var reader = new BinaryReader(memoryStream);

            // The header is kept in Dummy1 only until the reserved blocks below overwrite it.
            File.Dummy1 = reader.ReadBytes(8);
            Slot = File.Dummy1[1];
            File.UMin_Soll  = reader.ReadUInt32();
            File.H_ADJ30  = reader.ReadUInt32();
            File.H_ADJ74  = reader.ReadUInt32();

            File.Pixel_OnOff  = reader.ReadUInt32();
            File.Scan_Anzahl  = reader.ReadUInt32();
            File.kxd  = reader.ReadInt32();

            File.Skalierung_X  = reader.ReadUInt32();
            File.Space_Y  = reader.ReadInt32();
            File.Bmp_Anzahl_Pixel  = reader.ReadUInt32();

            File.Bmp_Fill_Y  = reader.ReadInt16();
            File.Bmp_Fill_X  = reader.ReadInt16();
            File.Scan_Start_Z  = reader.ReadUInt32();

            File.Galvo_Inc  = reader.ReadInt32();
            File.Space_X  = reader.ReadInt32();
            File.V_Adj30  = reader.ReadUInt32();

            File.V_Adj74  = reader.ReadUInt32();
            File.Global_Config = reader.ReadUInt32();
            File.Bmp_Anzahl_Lines  = reader.ReadUInt32();

            File.H_Offset = reader.ReadUInt32();
            File.H_Aperture = reader.ReadUInt32();
            File.V_Offset = reader.ReadUInt32();

            File.V_Aperture = reader.ReadUInt32();
            File.Facetten  = reader.ReadUInt32();
            File.Bild_Modi = reader.ReadUInt32();

            File.Skalierung_Y  = reader.ReadUInt32();
            File.kxa  = reader.ReadInt32();
            File.kxb  = reader.ReadInt32();

            File.Galvo_Delay  = reader.ReadInt32();
            File.Kphi  = reader.ReadInt32();
            File.Scan_Offset_Z = reader.ReadUInt32();

            File.Schwell_Inc = reader.ReadUInt32();
            File.Scan_Random = reader.ReadInt32();
            File.Index_Shift = reader.ReadUInt32();

            File.Laser_delay = reader.ReadUInt32();
            File.Sync_ON_OFF = reader.ReadUInt32();
            File.OFFSET_X = reader.ReadUInt32();

            File.OFFSET_Y = reader.ReadUInt32();
            File.Pattern_OnOff = reader.ReadUInt32();
            File.PWM = reader.ReadUInt32();

            File.Set_Res_Dir_Out_Config_X = reader.ReadUInt32();
            File.Set_Res_Dir_Out_Config_Y = reader.ReadUInt32();
            File.Set_Res_Dir_Out_Config_Z = reader.ReadUInt32();

            File.Shift_X_out2 = reader.ReadInt32();
            File.Shift_Y_out2 = reader.ReadInt32();
            File.Shift_Z_out2 = reader.ReadInt32();

            File.reset_value_x = reader.ReadInt32();
            File.reset_value_y = reader.ReadInt32();
            File.reset_value_z = reader.ReadInt32();

            File.Timer_set_X = reader.ReadUInt32();
            File.Timer_set_Y = reader.ReadUInt32();
            File.Timer_set_Z = reader.ReadUInt32();

            File.Timer_reset_X = reader.ReadUInt32();
            File.Timer_reset_Y = reader.ReadUInt32();
            File.Timer_reset_Z = reader.ReadUInt32();

            File.Shift_X_out = reader.ReadInt32();
            File.Shift_Y_out = reader.ReadInt32();
            File.Shift_Z_out = reader.ReadInt32();

            File.Set_Reset_count_X = reader.ReadUInt32();
            File.Set_Reset_count_Y = reader.ReadUInt32();
            File.Set_Reset_count_Z = reader.ReadUInt32();

            File.Data_Start_X = reader.ReadInt32();
            File.Data_Start_Y = reader.ReadInt32();
            File.Data_Start_Z = reader.ReadInt32();

            File.Data_Offset_X = reader.ReadUInt32();
            File.Data_Offset_Y = reader.ReadUInt32();
            File.Data_Offset_Z = reader.ReadUInt32();

            File.Pos_Start_X = reader.ReadInt32();
            File.Pos_Start_Y = reader.ReadInt32();
            File.Pos_Start_Z = reader.ReadInt32();

            File.Pos_Offset_X = reader.ReadUInt32();
            File.Pos_Offset_Y = reader.ReadUInt32();
            File.Pos_Offset_Z = reader.ReadUInt32();

            File.Pos_clk_Teiler = reader.ReadUInt32();
            File.bmp_anzahl = reader.ReadUInt32();
            File.line_count = reader.ReadUInt32();

            File.kxc = reader.ReadInt32();
            File.galvo_offset = reader.ReadUInt32();
            File.dy_dynamisch = reader.ReadInt32();

            File.ack_hysterese = reader.ReadUInt32();
            // The per-bit factors arrive as unsigned words with 24 fraction bits. Example: raw
            // 8388608 is 0.5.
            File.BIT_X = reader.ReadUInt32() / Math.Pow(2.0, 24);
            File.BIT_Y = reader.ReadUInt32() / Math.Pow(2.0, 24);

            File.BIT_Z = reader.ReadUInt32() / Math.Pow(2.0, 24);
            File.pi_motor = reader.ReadUInt32();
            File.A = reader.ReadUInt32();

            File.B = reader.ReadUInt32();
            File.C = reader.ReadUInt32();
            File.dig_out_config = reader.ReadUInt32();
            File.teiler1_0 = reader.ReadUInt32();

            File.teiler3_2 = reader.ReadUInt32();
            File.kya  = reader.ReadInt32();
            File.kyb  = reader.ReadInt32();

            File.kyc  = reader.ReadInt32();
            File.analog_config = reader.ReadUInt32();
            File.analog_max_min_1 = reader.ReadUInt32();

            File.analog_max_min_2 = reader.ReadUInt32();
            File.analog_in_high_low = reader.ReadUInt32();
            File.skalierung_z = reader.ReadUInt32();

            File.delay_bc = reader.ReadUInt32();
            File.galvo_sprung_delay  = reader.ReadInt32();
            File.position_statisch  = reader.ReadInt32();

            File.delta_phi30 = reader.ReadUInt32();
            File.delta_phi74 = reader.ReadUInt32();
            File.kyd  = reader.ReadInt32();

            File.sync_pos = reader.ReadUInt32();
            File.oszi_config = reader.ReadUInt32();
            File.comparator_level = reader.ReadUInt32();

            File.gpio_neg = reader.ReadUInt32();
            // This reserved block overwrites Dummy1. After Read finishes, Dummy1 holds the final
            // 12-byte block.
            File.Dummy1 = reader.ReadBytes(88);
            // The status section starts here. Set writes none of the fields from this point on.
            File.Galvo_Pos  = reader.ReadInt32();

            File.Galvo_Pos_Error = reader.ReadUInt32();
            File.H_Error = reader.ReadUInt32();
            File.Scan_Zaehler = reader.ReadUInt32();

            File.bmp_zaehler = reader.ReadUInt32();
            File.Y_Pos = reader.ReadUInt32();
            File.H_Err_low = reader.ReadUInt32();

            File.BmpWritePointer = reader.ReadUInt32();
            File.BmpReadPointer = reader.ReadUInt32();
            File.Z_Pos = reader.ReadUInt32();

            File.XY_100_Status = reader.ReadUInt32();
            File.xy_100_Data = reader.ReadUInt32();
            File.XcountsPerI = reader.ReadUInt32();

            File.Vektor_Anzahl = reader.ReadUInt32();
            File.shift_x = reader.ReadInt32();
            File.shift_y = reader.ReadInt32();

            File.shift_z = reader.ReadInt32();
            File.Dummy1 = reader.ReadBytes(12);
            File.Debug_A = reader.ReadInt32();

            File.Debug_B = reader.ReadInt32();
            File.Debug_C = reader.ReadInt32();
            File.staudruck = reader.ReadInt32();

            File.dy_jitter = reader.ReadInt32();
            File.sync_abw = reader.ReadInt32();
            File.sync_pos_diff = reader.ReadUInt32();

            File.Motor_Current_pos = reader.ReadUInt32();
            File.GPIO_Status_0 = reader.ReadUInt32();
            File.GPIO_Status_1 = reader.ReadUInt32();
        }
        /// <summary>
        /// Set writes no header and no status words, only the settings from UMin_Soll through
        /// gpio_neg in the exact order Read consumes them after its header. Any field added to one
        /// method must be added at the same place in the other.
        /// </summary>
        public void Set(FileStream? file = null)
        {
            MemoryStream memoryStream = new MemoryStream();
            var writer = new BinaryWriter(memoryStream);

            writer.Write(File.UMin_Soll);
            writer.Write(File.H_ADJ30);        
            writer.Write(File.H_ADJ74);        
            writer.Write(File.Pixel_OnOff);    
            writer.Write(File.Scan_Anzahl);    
            writer.Write(File.kxd);            
            writer.Write(File.Skalierung_X);   
            writer.Write(File.Space_Y);        
            writer.Write(File.Bmp_Anzahl_Pixel);  
            writer.Write(File.Bmp_Fill_Y);       
            writer.Write(File.Bmp_Fill_X);       
            writer.Write(File.Scan_Start_Z);   
            writer.Write(File.Galvo_Inc);      
            writer.Write(File.Space_X);        
            writer.Write(File.V_Adj30);        
            writer.Write(File.V_Adj74);        
            writer.Write(File.Global_Config);  
            writer.Write(File.Bmp_Anzahl_Lines); 
            writer.Write(File.H_Offset);       
            writer.Write(File.H_Aperture);     
            writer.Write(File.V_Offset);       
            writer.Write(File.V_Aperture);     
            writer.Write(File.Facetten);       
            writer.Write(File.Bild_Modi);      
            writer.Write(File.Skalierung_Y);   
            writer.Write(File.kxa);            
            writer.Write(File.kxb);            
            writer.Write(File.Galvo_Delay);    
            writer.Write(File.Kphi);           
            writer.Write(File.Scan_Offset_Z);  
            writer.Write(File.Schwell_Inc);
            writer.Write(File.Scan_Random);    
            writer.Write(File.Index_Shift);    

            writer.Write(File.Laser_delay);    
            writer.Write(File.Sync_ON_OFF);    
            writer.Write(File.OFFSET_X);       
            writer.Write(File.OFFSET_Y);       
            writer.Write(File.Pattern_OnOff);  
            writer.Write(File.PWM);            
            writer.Write(File.Set_Res_Dir_Out_Config_X); 
            writer.Write(File.Set_Res_Dir_Out_Config_Y); 
            writer.Write(File.Set_Res_Dir_Out_Config_Z); 
            writer.Write(File.Shift_X_out2);   
            writer.Write(File.Shift_Y_out2);   
            writer.Write(File.Shift_Z_out2);   
            writer.Write(File.reset_value_x);  
            writer.Write(File.reset_value_y);  
            writer.Write(File.reset_value_z);  
            writer.Write(File.Timer_set_X);    
            writer.Write(File.Timer_set_Y);    
            writer.Write(File.Timer_set_Z);    
            writer.Write(File.Timer_reset_X);  
            writer.Write(File.Timer_reset_Y);  
            writer.Write(File.Timer_reset_Z);  
            writer.Write(File.Shift_X_out);    
            writer.Write(File.Shift_Y_out);    
            writer.Write(File.Shift_Z_out);    
            writer.Write(File.Set_Reset_count_X);  
            writer.Write(File.Set_Reset_count_Y);  
            writer.Write(File.Set_Reset_count_Z);  
            writer.Write(File.Data_Start_X);       
            writer.Write(File.Data_Start_Y);       
            writer.Write(File.Data_Start_Z);       
            writer.Write(File.Data_Offset_X);      
            writer.Write(File.Data_Offset_Y);      
            writer.Write(File.Data_Offset_Z);      
            writer.Write(File.Pos_Start_X);        
            writer.Write(File.Pos_Start_Y);        
            writer.Write(File.Pos_Start_Z);        
            writer.Write(File.Pos_Offset_X);       
            writer.Write(File.Pos_Offset_Y);       
            writer.Write(File.Pos_Offset_Z);       
            writer.Write(File.Pos_clk_Teiler);     
            writer.Write(File.bmp_anzahl);         
            writer.Write(File.line_count);

            writer.Write(File.kxc);                
            writer.Write(File.galvo_offset);       
            writer.Write(File.dy_dynamisch);
            writer.Write(File.ack_hysterese);

            // The factors are written back with 24 fraction bits, and the cast truncates. Example:
            // 0.5 becomes 8388608, and any finer fraction is dropped.
            writer.Write((uint)(File.BIT_X * Math.Pow(2.0, 24)));           
            writer.Write((uint)(File.BIT_Y * Math.Pow(2.0, 24)));           
            writer.Write((uint)(File.BIT_Z * Math.Pow(2.0, 24)));           
            writer.Write(File.pi_motor);           
            writer.Write(File.A);                  
            writer.Write(File.B);                  
            writer.Write(File.C);                  
            writer.Write(File.dig_out_config);     
            writer.Write(File.teiler1_0);          
            writer.Write(File.teiler3_2);          
            writer.Write(File.kya);                
            writer.Write(File.kyb);                
            writer.Write(File.kyc);                
            writer.Write(File.analog_config);      
            writer.Write(File.analog_max_min_1);   
            writer.Write(File.analog_max_min_2);   
            writer.Write(File.analog_in_high_low); 
            writer.Write(File.skalierung_z);       
            writer.Write(File.delay_bc);           
            writer.Write(File.galvo_sprung_delay); 
            writer.Write(File.position_statisch);  
            writer.Write(File.delta_phi30);        
            writer.Write(File.delta_phi74);        
            writer.Write(File.kyd);                
            writer.Write(File.sync_pos);           
            writer.Write(File.oszi_config);        
            writer.Write(File.comparator_level);   
            writer.Write(File.gpio_neg);

            // When a file is given, the whole buffer is written at the file's current position and
            // Log reports the file name in green. The file is not flushed or closed here; the
            // caller owns it.
            if (file != null)
            {
                // set config
                memoryStream.WriteTo(file);

                Log?.Invoke("Configuration saved as " + file.Name, Color.Green);
            }
        }


    }


}
