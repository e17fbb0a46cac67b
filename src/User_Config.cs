/*
 * Holds one flat set of numeric settings that XmlSerializer can write to XML and read back. Each
 * property maps to the element name in its XmlElement attribute and carries a DisplayName label
 * for any code that reads those labels. Every property is a value type (uint, int, short or
 * double) with a public getter and setter, so an instance holds no references. Clone relies on
 * that: a memberwise copy gives a separate instance that can be edited without touching the
 * original.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;


namespace SolbeFen
{
    /// <summary>
    /// The class has no explicit constructor, so XmlSerializer uses the public parameterless one
    /// the compiler supplies. A new instance has zero in every property, and so does any property
    /// whose element is missing from the XML being read.
    /// </summary>
    public class User_Config : ICloneable
    {
        /// <summary>
        /// MemberwiseClone copies the backing field of every auto-property, and all of them hold
        /// plain numbers. So if PWM is 10 and the copy's PWM is then set to 20, the original still
        /// reads 10.
        /// </summary>
        public User_Config Clone()
        {
            return (User_Config)MemberwiseClone();
        }

        /// <summary>
        /// The untyped ICloneable entry point only forwards to the typed Clone, so both routes give
        /// the same kind of copy. Callers that already hold a User_Config get the typed result
        /// without a cast.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The XmlElement string, not the property name, decides which element is read and written.
        /// Renaming a property keeps stored files loadable, but changing the attribute string stops
        /// older files from filling that property.
        /// </summary>
        [Required]
        [DisplayName("000:001 UMin_Sollwert: ")]
        [XmlElement("UMin_Soll")]
        public uint UMin_Soll { get; set; }

        [Required]
        [DisplayName("010:013 Pixel_OnOff: ")]
        [XmlElement("Pixel_OnOff")]
        public uint Pixel_OnOff { get; set; }

        [Required]
        [DisplayName("014:015 Scan_Anzahl: ")]
        [XmlElement("Scan_Anzahl")]
        public uint Scan_Anzahl { get; set; }

        [Required]
        [DisplayName("020:023 Skalierung_X: ")]
        [XmlElement("Skalierung_X")]
        public uint Skalierung_X { get; set; }

        /// <summary>
        /// Signed and unsigned properties differ in what a stored file may hold. The text "-3" is
        /// fine in Space_Y, but the same text in an element bound to a uint property such as
        /// Skalierung_X makes XmlSerializer fail while reading.
        /// </summary>
        [Required]
        [DisplayName("024:025 Space_Y: ")]
        [XmlElement("Space_Y")]
        public int Space_Y { get; set; }

        /// <summary>
        /// A short only holds -32768 to 32767, so a stored value of 40000 cannot be read into
        /// Bmp_Fill_X or Bmp_Fill_Y.
        /// </summary>
        [Required]
        [DisplayName("33:30 Bmp_Fill_X: ")]
        [XmlElement("Bmp_Fill_X")]
        public short Bmp_Fill_X { get; set; }

        [Required]
        [DisplayName("33:30 Bmp_Fill_Y: ")]
        [XmlElement("Bmp_Fill_Y")]
        public short Bmp_Fill_Y { get; set; }

        [Required]
        [DisplayName("39:38 Scan_Start_Z: ")]
        [XmlElement("Scan_Start_Z")]
        public uint Scan_Start_Z { get; set; }

        [Required]
        [DisplayName("41:40 Galvo_Inc: ")]
        [XmlElement("Galvo_Inc")]
        public int Galvo_Inc { get; set; }

        [Required]
        [DisplayName("35:34 Space_X: ")]
        [XmlElement("Space_X")]
        public int Space_X { get; set; }

        [Required]
        [DisplayName("53:52 Global_Config: ")]
        [XmlElement("Global_Config")]
        public uint Global_Config { get; set; }

        [Required]
        [DisplayName("55:54 Bmp_Anzahl_Pixel: ")]
        [XmlElement("Bmp_Anzahl_Pixel")]
        public uint Bmp_Anzahl_Pixel { get; set; }

        [Required]
        [DisplayName("57:56 Bmp_Anzahl_Lines: ")]
        [XmlElement("Bmp_Anzahl_Lines")]
        public uint Bmp_Anzahl_Lines { get; set; }

        [Required]
        [DisplayName("75:72 Bild_Modi: ")]
        [XmlElement("Bild_Modi")]
        public uint Bild_Modi { get; set; }

        [Required]
        [DisplayName("75:72 Skalierung_Y: ")]
        [XmlElement("Skalierung_Y")]
        public uint Skalierung_Y { get; set; }

        [Required]
        [DisplayName("101:104 Scan_Offset_Z: ")]
        [XmlElement("Scan_Offset_Z")]
        public uint Scan_Offset_Z { get; set; }

        [Required]
        [DisplayName("104:108 Schwell_Inc: ")]
        [XmlElement("Schwell_Inc")]
        public uint Schwell_Inc { get; set; }

        [Required]
        [DisplayName("109:112 Scan_Random: ")]
        [XmlElement("Scan_Random")]
        public int Scan_Random { get; set; }

        [Required]
        [DisplayName("123:126 Pattern On/Off: ")]
        [XmlElement("Pattern_OnOff")]
        public uint Pattern_OnOff { get; set; }

        [Required]
        [DisplayName("127 PWM: ")]
        [XmlElement("PWM")]
        public uint PWM { get; set; }

        [Required]
        [DisplayName("200:204 Data_Start_X: ")]
        [XmlElement("Data_Start_X")]
        public int Data_Start_X { get; set; }

        [Required]
        [DisplayName("208:211 Data_Start_Y: ")]
        [XmlElement("Data_Start_Y")]
        public int Data_Start_Y { get; set; }

        [Required]
        [DisplayName("212:215 Data_Start_Z: ")]
        [XmlElement("Data_Start_Z")]
        public int Data_Start_Z { get; set; }

        [Required]
        [DisplayName("200:204 Data_Offset_X: ")]
        [XmlElement("Data_Offset_X")]
        public uint Data_Offset_X { get; set; }

        [Required]
        [DisplayName("208:211 Data_Offset_Y: ")]
        [XmlElement("Data_Offset_Y")]
        public uint Data_Offset_Y { get; set; }

        [Required]
        [DisplayName("212:215 Data_Offset_Z: ")]
        [XmlElement("Data_Offset_Z")]
        public uint Data_Offset_Z { get; set; }

        [Required]
        [DisplayName("200:204 Pos_Start_X: ")]
        [XmlElement("Pos_Start_X")]
        public int Pos_Start_X { get; set; }

        [Required]
        [DisplayName("208:211 Pos_Start_Y: ")]
        [XmlElement("Pos_Start_Y")]
        public int Pos_Start_Y { get; set; }

        [Required]
        [DisplayName("212:215 Pos_Start_Z: ")]
        [XmlElement("Pos_Start_Z")]
        public int Pos_Start_Z { get; set; }

        [Required]
        [DisplayName("200:204 Pos_Offset_X: ")]
        [XmlElement("Pos_Offset_X")]
        public uint Pos_Offset_X { get; set; }

        [Required]
        [DisplayName("208:211 Pos_Offset_Y: ")]
        [XmlElement("Pos_Offset_Y")]
        public uint Pos_Offset_Y { get; set; }

        [Required]
        [DisplayName("244:247 Pos_Offset_Z: ")]
        [XmlElement("Pos_Offset_Z")]
        public uint Pos_Offset_Z { get; set; }

        [Required]
        [DisplayName("248:249 Pos_clk_Teiler: ")]
        [XmlElement("Pos_clk_Teiler")]
        public uint Pos_clk_Teiler { get; set; }

        /// <summary>
        /// XML element names are case-sensitive, so this property is stored under lowercase
        /// bmp_anzahl while its label uses BMP_Anzahl. A file with a BMP_Anzahl element would leave
        /// it at zero.
        /// </summary>
        [Required]
        [DisplayName("250:251 BMP_Anzahl: ")]
        [XmlElement("bmp_anzahl")]
        public uint bmp_anzahl { get; set; }

        [Required]
        [DisplayName("252:252 line_count: ")]
        [XmlElement("line_count")]
        public uint line_count { get; set; }

        [Required]
        [DisplayName("A082 A: ")]
        [XmlElement("A")]
        public uint A { get; set; }
        
        [Required]
        [DisplayName("A083 B: ")]
        [XmlElement("B")]
        public uint B { get; set; }

        [Required]
        [DisplayName("A084 C: ")]
        [XmlElement("C")]
        public uint C { get; set; }

        [Required]
        [DisplayName("A095 Skalierung_Z: ")]
        [XmlElement("skalierung_z")]
        public uint skalierung_z { get; set; }

        /// <summary>
        /// Code refers to this property as position_statisch, but stored files use the element
        /// Position_statisch, so the two spellings must not be swapped.
        /// </summary>
        [Required]
        [DisplayName("A098 Position_Statisch: ")]
        [XmlElement("Position_statisch")]
        public int position_statisch { get; set; }

        [Required]
        [DisplayName("61:58 H_Offset: ")]
        [XmlElement("H_Offset")]
        public uint H_Offset { get; set; }

        [Required]
        [DisplayName("65:62 H_Aperture: ")]
        [XmlElement("H_Aperture")]
        public uint H_Aperture { get; set; }

        [Required]
        [DisplayName("67:66 V_Offset: ")]
        [XmlElement("V_Offset")]
        public uint V_Offset { get; set; }

        [Required]
        [DisplayName("69:68 V_Aperture: ")]
        [XmlElement("V_Aperture")]
        public uint V_Aperture { get; set; }

        [Required]
        [DisplayName("allignment_multiplier: ")]
        [XmlElement("allignment_multiplier")]
        public uint allignment_multiplier { get; set; }

        [Required]
        [DisplayName("Galvo_Pos: ")]
        [XmlElement("Galvo_Pos")]
        public int Galvo_Pos { get; set; }

        [Required]
        [DisplayName("Galvo_Pos_Error: ")]
        [XmlElement("Galvo_Pos_Error")]
        public uint Galvo_Pos_Error { get; set; }

        [Required]
        [DisplayName("H_Error: ")]
        [XmlElement("H_Error")]
        public uint H_Error { get; set; }

        [Required]
        [DisplayName("Scan_Zaehler: ")]
        [XmlElement("Scan_Zaehler")]
        public uint Scan_Zaehler { get; set; }

        /// <summary>
        /// From here, several properties are stored under element names unrelated to the property
        /// name. For example, bmp_zaehler is read from and written to PID_Stellwert, so search
        /// stored files by the XmlElement string, not by the property.
        /// </summary>
        [Required]
        [DisplayName("PID_Stellwert: ")]
        [XmlElement("PID_Stellwert")]
        public uint bmp_zaehler { get; set; }

        /// <summary>
        /// Y_Pos is stored as ENC_Counter in XML and also shown under that label.
        /// </summary>
        [Required]
        [DisplayName("ENC_Counter: ")]
        [XmlElement("ENC_Counter")]
        public uint Y_Pos { get; set; }

        [Required]
        [DisplayName("PID_Status: ")]
        [XmlElement("PID_Status")]
        public uint H_Err_low { get; set; }

        /// <summary>
        /// BmpWritePointer is stored as Fuellstand_RAM, so a file edited by hand must use that
        /// element name.
        /// </summary>
        [Required]
        [DisplayName("Fuellstand_RAM: ")]
        [XmlElement("Fuellstand_RAM")]
        public uint BmpWritePointer { get; set; }

        [Required]
        [DisplayName("ENC_Status: ")]
        [XmlElement("ENC_Status")]
        public uint H_Err_high { get; set; }

        /// <summary>
        /// Z_Pos is stored under ENC_C_Round, which is also the label it is shown with.
        /// </summary>
        [Required]
        [DisplayName("ENC_C_Round: ")]
        [XmlElement("ENC_C_Round")]
        public uint Z_Pos { get; set; }

        [Required]
        [DisplayName("XY_100_Status: ")]
        [XmlElement("XY_100_Status")]
        public uint XY_100_Status { get; set; }

        [Required]
        [DisplayName("xy_100_Data: ")]
        [XmlElement("xy_100_Data")]
        public uint xy_100_Data { get; set; }

        [Required]
        [DisplayName("XcountsPerI: ")]
        [XmlElement("XcountsPerI")]
        public uint XcountsPerI { get; set; }
        
        [Required]
        [DisplayName("Vektor_Anzahl: ")]
        [XmlElement("Vektor_Anzahl")]
        public uint Vektor_Anzahl { get; set; }
        
        [Required]
        [DisplayName("OFFSET_X: ")]
        [XmlElement("OFFSET_X")]
        public uint OFFSET_X { get; set; }

        [Required]
        [DisplayName("OFFSET_Y: ")]
        [XmlElement("OFFSET_Y")]
        public uint OFFSET_Y { get; set; }

        /// <summary>
        /// XmlSerializer writes doubles in the invariant culture, so 0.25 appears as "0.25"
        /// whatever the machine's locale. Files therefore read back the same on machines with
        /// different number formats.
        /// </summary>
        [Required]
        [DisplayName("BIT_X: ")]
        [XmlElement("BIT_X")]
        public double BIT_X { get; set; }

        [Required]
        [DisplayName("BIT_Y: ")]
        [XmlElement("BIT_Y")]
        public double BIT_Y { get; set; }

        [Required]
        [DisplayName("BIT_Z: ")]
        [XmlElement("BIT_Z")]
        public double BIT_Z { get; set; }

        [Required]
        [DisplayName("Shift X: ")]
        [XmlElement("shift_x")]
        public int shift_x { get; set; }

        [Required]
        [DisplayName("Shift Y: ")]
        [XmlElement("shift_y")]
        public int shift_y { get; set; }

        [Required]
        [DisplayName("Shift z: ")]
        [XmlElement("shift_z")]
        public int shift_z { get; set; }

        /// <summary>
        /// Debug_A, Debug_B and Debug_C carry the same label as shift_z. Only their XML element
        /// names tell them apart in a stored file.
        /// </summary>
        [Required]
        [DisplayName("Shift z: ")]
        [XmlElement("Debug_A")]
        public int Debug_A { get; set; }

        [Required]
        [DisplayName("Shift z: ")]
        [XmlElement("Debug_B")]
        public int Debug_B { get; set; }

        [Required]
        [DisplayName("Shift z: ")]
        [XmlElement("Debug_C")]
        public int Debug_C { get; set; }

        [Required]
        [DisplayName("staudruck: ")]
        [XmlElement("staudruck")]
        public int staudruck { get; set; }

        [Required]
        [DisplayName("dy_jitter: ")]
        [XmlElement("dy_jitter")]
        public int dy_jitter { get; set; }

        [Required]
        [DisplayName("sync_abw: ")]
        [XmlElement("sync_abw")]
        public int sync_abw { get; set; }


        /// <summary>
        /// With no XmlElement attribute, XmlSerializer still writes this property, under its own
        /// name Ram_belegung. It has no Required or DisplayName attribute, so code that reads those
        /// attributes finds none here.
        /// </summary>
        public uint Ram_belegung { get; set; }

    }
}
