/*
 * Holds one set of device parameters as plain get/set properties and maps each one to a child
 * element of a PC_ConfigFile XML root for System.Xml.Serialization. Each property carries up to
 * three attributes: XmlElement fixes its element name, DisplayName supplies a label string for any
 * code that reads it by reflection, and Required marks it for DataAnnotations validation. No
 * member has logic or depends on another, so properties can be set in any order. XmlSerializer
 * builds an instance through the implicit parameterless constructor and then fills it. Numeric
 * members start at zero and Dummy1 starts as a zeroed 52-byte array.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace SolbeFen
{
    /// <summary>
    /// No Namespace is given, so XmlSerializer writes and expects a root element named
    /// PC_ConfigFile in no namespace. A document whose root has another name or a namespace makes
    /// Deserialize throw an InvalidOperationException instead of returning a partly filled object.
    /// </summary>
    [XmlRoot("PC_ConfigFile")]
    public class ConfigFileModel
    {
        /// <summary>
        /// The XML name comes from XmlElement, not from the property name. A property can therefore
        /// be renamed without touching stored files, while changing an element name stops existing
        /// files from filling that property. When reading, an absent element leaves its property at
        /// the default, here 0, and elements matching no member are skipped. The DisplayName text,
        /// numeric prefix included, is only a label and plays no part in serialization.
        /// </summary>
        [Required,DisplayName("000:001 UMin_Sollwert: "), XmlElement("UMin_Soll")]
        public uint UMin_Soll { get; set; }

        /// <summary>
        /// As a uint, this element must hold a non-negative integer no larger than 4294967295. Text
        /// such as -1 or 5000000000 makes Deserialize throw rather than clamp or wrap, and this
        /// applies to every uint member here.
        /// </summary>
        [Required,DisplayName("002:005 H_Adjust 3-0: "), XmlElement("H_ADJ30")]
        public uint H_ADJ30 { get; set; }

        [Required,DisplayName("006:009 H_Adjust 7-4: "), XmlElement("H_ADJ74")]
        public uint H_ADJ74 { get; set; }

        [Required,DisplayName("010:013 Pixel_OnOff: "), XmlElement("Pixel_OnOff")]
        public uint Pixel_OnOff { get; set; }

        [Required,DisplayName("014:015 Scan_Anzahl: "), XmlElement("Scan_Anzahl")]
        public uint Scan_Anzahl { get; set; }

        /// <summary>
        /// kxd is int, unlike the unsigned members around it, so it accepts values from -2147483648
        /// to 2147483647. Switching a member between int and uint changes which stored files still
        /// load: -5 loads here but would throw on a uint.
        /// </summary>
        [Required,DisplayName("016:019 kxd: "), XmlElement("kxd")]
        public int kxd { get; set; }

        [Required,DisplayName("020:023 Skalierung_X: "), XmlElement("Skalierung_X")]
        public uint Skalierung_X { get; set; }

        [Required,DisplayName("024:025 Space_Y: "), XmlElement("Space_Y")]
        public int Space_Y { get; set; }

        /// <summary>
        /// Bmp_Fill_X and Bmp_Fill_Y are short, so their XML text must lie between -32768 and
        /// 32767. A stored 40000 fails deserialization with an overflow instead of being truncated.
        /// </summary>
        [Required,DisplayName("33:30 Bmp_Fill_X: "), XmlElement("Bmp_Fill_X")]
        public short Bmp_Fill_X { get; set; }

        /// <summary>
        /// This shares its label prefix with Bmp_Fill_X, and several later members also share
        /// prefixes. Only the element names keep them apart in the XML.
        /// </summary>
        [Required,DisplayName("33:30 Bmp_Fill_Y: "), XmlElement("Bmp_Fill_Y")]
        public short Bmp_Fill_Y { get; set; }

        [Required,DisplayName("39:38 Scan_Start_Z: "), XmlElement("Scan_Start_Z")]
        public uint Scan_Start_Z { get; set; }

        [Required,DisplayName("41:40 Galvo_Inc: "), XmlElement("Galvo_Inc")]
        public int Galvo_Inc { get; set; }

        [Required,DisplayName("35:34 Space_X: "), XmlElement("Space_X")]
        public int Space_X { get; set; }

        [Required,DisplayName("47:44 V_Adj30: "), XmlElement("V_Adj30")]
        public uint V_Adj30 { get; set; }

        [Required,DisplayName("51:48 V_Adj74: "), XmlElement("V_Adj74")]
        public uint V_Adj74 { get; set; }

        [Required,DisplayName("53:52 Global_Config: "), XmlElement("Global_Config")]
        public uint Global_Config { get; set; }

        [Required,DisplayName("55:54 Bmp_Anzahl_Pixel: "), XmlElement("Bmp_Anzahl_Pixel")]
        public uint Bmp_Anzahl_Pixel { get; set; }

        [Required,DisplayName("57:56 Bmp_Anzahl_Lines: "), XmlElement("Bmp_Anzahl_Lines")]
        public uint Bmp_Anzahl_Lines { get; set; }

        [Required,DisplayName("61:58 H_Offset: "), XmlElement("H_Offset")]
        public uint H_Offset { get; set; }

        [Required,DisplayName("65:62 H_Aperture: "), XmlElement("H_Aperture")]
        public uint H_Aperture { get; set; }

        [Required,DisplayName("67:66 V_Offset: "), XmlElement("V_Offset")]
        public uint V_Offset { get; set; }

        [Required,DisplayName("69:68 V_Aperture: "), XmlElement("V_Aperture")]
        public uint V_Aperture { get; set; }

        [Required,DisplayName("71:70 Facetten: "), XmlElement("Facetten")]
        public uint Facetten { get; set; }

        [Required,DisplayName("75:72 Bild_Modi: "), XmlElement("Bild_Modi")]
        public uint Bild_Modi { get; set; }

        [Required,DisplayName("75:72 Skalierung_Y: "), XmlElement("Skalierung_Y")]
        public uint Skalierung_Y { get; set; }

        [Required,DisplayName("75:72 kxa: "), XmlElement("kxa")]
        public int kxa { get; set; }

        [Required,DisplayName("75:72 kxb: "), XmlElement("kxb")]
        public int kxb { get; set; }

        [Required,DisplayName("37:36 Galvo_Delay: "), XmlElement("Galvo_Delay")]
        public int Galvo_Delay { get; set; }

        /// <summary>
        /// The element name K-PHI contains a hyphen, which XML names allow and C# identifiers do
        /// not, so it cannot match the property name Kphi. Both writing and reading use K-PHI.
        /// </summary>
        [Required,DisplayName("97:100 k-PHI: "), XmlElement("K-PHI")]
        public int Kphi { get; set; }

        [Required,DisplayName("101:104 Scan_Offset_Z: "), XmlElement("Scan_Offset_Z")]
        public uint Scan_Offset_Z { get; set; }

        [Required,DisplayName("104:108 Schwell_Inc: "), XmlElement("Schwell_Inc")]
        public uint Schwell_Inc { get; set; }

        [Required,DisplayName("109:112 Scan_Random: "), XmlElement("Scan_Random")]
        public int Scan_Random { get; set; }

        [Required,DisplayName("95:96 Index_Shift: "), XmlElement("Index_Shift")]
        public uint Index_Shift { get; set; }

        [Required,DisplayName("95:96 Laser_delay: "), XmlElement("Laser_delay")]
        public uint Laser_delay { get; set; }

        [Required,DisplayName("95:96 Sync_ON_OFF: "), XmlElement("Sync_ON_OFF")]
        public uint Sync_ON_OFF { get; set; }

        [Required,DisplayName("123:126 Pattern On/Off: "), XmlElement("Pattern_OnOff")]
        public uint Pattern_OnOff { get; set; }

        [Required,DisplayName("127 PWM: "), XmlElement("PWM")]
        public uint PWM { get; set; }

        [Required,DisplayName("128:129 Set_Res_Dir_Out_Config_X: "), XmlElement("Set_Res_Dir_Out_Config_X")]
        public uint Set_Res_Dir_Out_Config_X { get; set; }

        [Required,DisplayName("130:131 Set_Res_Dir_Out_Config_Y:"), XmlElement("Set_Res_Dir_Out_Config_Y")]
        public uint Set_Res_Dir_Out_Config_Y { get; set; }

        [Required,DisplayName("132:133 Set_Res_Dir_Out_Config_Z: "), XmlElement("Set_Res_Dir_Out_Config_Z")]
        public uint Set_Res_Dir_Out_Config_Z { get; set; }

        [Required,DisplayName("134:135 Shift_X_out2: "), XmlElement("Shift_X_out2")]
        public int Shift_X_out2 { get; set; }

        [Required,DisplayName("136:137 Shift_Y_out2: "), XmlElement("Shift_Y_out2")]
        public int Shift_Y_out2 { get; set; }

        [Required,DisplayName("138:139 Shift_Z_out2: "), XmlElement("Shift_Z_out2")]
        public int Shift_Z_out2 { get; set; }

        [Required,DisplayName("140:143 reset_value_x: "), XmlElement("reset_value_x")]
        public int reset_value_x { get; set; }

        [Required,DisplayName("144:147 reset_value_y:"), XmlElement("reset_value_y")]
        public int reset_value_y { get; set; }

        [Required,DisplayName("148:151 reset_value_z: "), XmlElement("reset_value_z")]
        public int reset_value_z { get; set; }

        [Required,DisplayName("152:155 Timer_set_X: "), XmlElement("Timer_set_X")]
        public uint Timer_set_X { get; set; }

        [Required,DisplayName("156:159 Timer_set_Y: "), XmlElement("Timer_set_Y")]
        public uint Timer_set_Y { get; set; }

        [Required,DisplayName("160:163 Timer_set_Z: "), XmlElement("Timer_set_Z")]
        public uint Timer_set_Z { get; set; }

        [Required,DisplayName("164:167 Timer_reset_X: "), XmlElement("Timer_reset_X")]
        public uint Timer_reset_X { get; set; }

        [Required,DisplayName("168:171 Timer_reset_Y: "), XmlElement("Timer_reset_Y")]
        public uint Timer_reset_Y { get; set; }

        [Required,DisplayName("172:175 Timer_reset_Z: "), XmlElement("Timer_reset_Z")]
        public uint Timer_reset_Z { get; set; }

        [Required,DisplayName("176:179 Shift_X_out: "), XmlElement("Shift_X_out")]
        public int Shift_X_out { get; set; }

        [Required,DisplayName("180:183 Shift_Y_out: "), XmlElement("Shift_Y_out")]
        public int Shift_Y_out { get; set; }

        [Required,DisplayName("184:187 Shift_Z_out: "), XmlElement("Shift_Z_out")]
        public int Shift_Z_out { get; set; }

        [Required,DisplayName("188:191 Set_Reset_count_X: "), XmlElement("Set_Reset_count_X")]
        public uint Set_Reset_count_X { get; set; }

        [Required,DisplayName("192:195 Set_Reset_count_Y: "), XmlElement("Set_Reset_count_Y")]
        public uint Set_Reset_count_Y { get; set; }

        [Required,DisplayName("196:199 Set_Reset_count_Z: "), XmlElement("Set_Reset_count_Z")]
        public uint Set_Reset_count_Z { get; set; }

        [Required,DisplayName("200:204 Data_Start_X: "), XmlElement("Data_Start_X")]
        public int Data_Start_X { get; set; }

        [Required,DisplayName("208:211 Data_Start_Y: "), XmlElement("Data_Start_Y")]
        public int Data_Start_Y { get; set; }

        [Required,DisplayName("212:215 Data_Start_Z: "), XmlElement("Data_Start_Z")]
        public int Data_Start_Z { get; set; }

        [Required,DisplayName("200:204 Data_Offset_X: "), XmlElement("Data_Offset_X")]
        public uint Data_Offset_X { get; set; }

        [Required,DisplayName("208:211 Data_Offset_Y: "), XmlElement("Data_Offset_Y")]
        public uint Data_Offset_Y { get; set; }

        [Required,DisplayName("212:215 Data_Offset_Z: "), XmlElement("Data_Offset_Z")]
        public uint Data_Offset_Z { get; set; }

        [Required,DisplayName("200:204 Pos_Start_X: "), XmlElement("Pos_Start_X")]
        public int Pos_Start_X { get; set; }

        [Required,DisplayName("208:211 Pos_Start_Y: "), XmlElement("Pos_Start_Y")]
        public int Pos_Start_Y { get; set; }
        
        [Required,DisplayName("212:215 Pos_Start_Z: "), XmlElement("Pos_Start_Z")]
        public int Pos_Start_Z { get; set; }

        [Required,DisplayName("200:204 Pos_Offset_X: "), XmlElement("Pos_Offset_X")]
        public uint Pos_Offset_X { get; set; }

        [Required,DisplayName("208:211 Pos_Offset_Y: "), XmlElement("Pos_Offset_Y")]
        public uint Pos_Offset_Y { get; set; }

        [Required,DisplayName("244:247 Pos_Offset_Z: "), XmlElement("Pos_Offset_Z")]
        public uint Pos_Offset_Z { get; set; }

        [Required,DisplayName("248:249 Pos_clk_Teiler: "), XmlElement("Pos_clk_Teiler")]
        public uint Pos_clk_Teiler { get; set; }

        /// <summary>
        /// The element is the lowercase bmp_anzahl, while the label reads BMP_Anzahl. Element
        /// matching is case-sensitive, so only the exact lowercase spelling fills this property.
        /// </summary>
        [Required, DisplayName("250:251 BMP_Anzahl: "), XmlElement("bmp_anzahl")]
        public uint bmp_anzahl { get; set; }

        [Required, DisplayName("252:252 line_count: "), XmlElement("line_count")]
        public uint line_count { get; set; }

        /// <summary>
        /// kxa, kxb, kxc and kxd, like kya, kyb, kyc and kyd, are all int. Every one of these eight
        /// can therefore carry a negative value through a save and load.
        /// </summary>
        [Required, DisplayName("A074 KXC: "), XmlElement("kxc")]
        public int kxc { get; set; }

        [Required, DisplayName("A075 galvo_offset: "), XmlElement("galvo_offset")]
        public uint galvo_offset { get; set; }

        [Required, DisplayName("A076 dy_dynamisch: "), XmlElement("dy_dynamisch")]
        public int dy_dynamisch { get; set; }

        [Required, DisplayName("A077 Galvo Hysterese: "), XmlElement("ack_hysterese")]
        public uint ack_hysterese { get; set; }

        [Required, DisplayName("A081 PI_Motor: "), XmlElement("pi_motor")]
        public uint pi_motor { get; set; }

        [Required, DisplayName("A082 A: "), XmlElement("A")]
        public uint A { get; set; }

        [Required, DisplayName("A083 B: "), XmlElement("B")]
        public uint B { get; set; }

        [Required, DisplayName("A084 C: "), XmlElement("C")]
        public uint C { get; set; }

        [Required, DisplayName("A085 Dig_Out_Config: "), XmlElement("dig_out_config")]
        public uint dig_out_config { get; set; }

        [Required, DisplayName("A086 Teiler1_0: "), XmlElement("teiler1_0")]
        public uint teiler1_0 { get; set; }

        [Required, DisplayName("A087 Teiler3_2: "), XmlElement("teiler3_2")]
        public uint teiler3_2 { get; set; }

        [Required, DisplayName("A088 KYA: "), XmlElement("kya")]
        public int kya { get; set; }

        [Required, DisplayName("A089 KYB: "), XmlElement("kyb")]
        public int kyb { get; set; }

        [Required, DisplayName("A090 KYC: "), XmlElement("kyc")]
        public int kyc { get; set; }

        [Required, DisplayName("A091 analog_config: "), XmlElement("analog_config")]
        public uint analog_config { get; set; }

        [Required, DisplayName("A092 analog_max_min_1: "), XmlElement("analog_max_min_1")]
        public uint analog_max_min_1 { get; set; }
        
        [Required, DisplayName("A093 analog_max_min_2: "), XmlElement("analog_max_min_2")]
        public uint analog_max_min_2 { get; set; }

        [Required, DisplayName("A094 analog_in_high_low: "), XmlElement("analog_in_high_low")]
        public uint analog_in_high_low { get; set; }

        [Required, DisplayName("A095 Skalierung_Z: "), XmlElement("skalierung_z")]
        public uint skalierung_z { get; set; }

        /// <summary>
        /// XML names are case-sensitive, and this member is written to and read from Delay_BC. An
        /// element spelled delay_bc, matching the property name, would be skipped and leave the
        /// property at 0.
        /// </summary>
        [Required, DisplayName("A096 DelayBC: "), XmlElement("Delay_BC")]
        public uint delay_bc { get; set; }

        /// <summary>
        /// The element galvo_sprung maps to the property galvo_sprung_delay. Searching stored files
        /// for the property name will not find the value.
        /// </summary>
        [Required, DisplayName("A097 Galvo_Sprung: "), XmlElement("galvo_sprung")]
        public int galvo_sprung_delay { get; set; }

        [Required, DisplayName("A098 Position_Statisch: "), XmlElement("Position_statisch")]
        public int position_statisch { get; set; }

        [Required, DisplayName("A099 Delta_Phi 3-0: "), XmlElement("Delta_Phi30")]
        public uint delta_phi30 { get; set; }

        [Required, DisplayName("A100 Delta_Phi 7-4: "), XmlElement("Delta_Phi74")]
        public uint delta_phi74 { get; set; }

        [Required, DisplayName("A101 KYD: "), XmlElement("kyd")]
        public int kyd { get; set; }
 
        [Required, DisplayName("A102 Sync_Pos: "), XmlElement("sync_pos")]
        public uint sync_pos { get; set; }

        [Required, DisplayName("A103 oszi_config: "), XmlElement("oszi_config")]
        public uint oszi_config { get; set; }

        [Required, DisplayName("A104 gpio_neg: "), XmlElement("gpio_neg")]
        public uint gpio_neg { get; set; }

        [Required, DisplayName("Comparator Level: "), XmlElement("comparator_level")]
        public uint comparator_level { get; set; }

        [Required, DisplayName("Galvo_Pos: "), XmlElement("Galvo_Pos")]
        public int Galvo_Pos { get; set; }

        [Required, DisplayName("Galvo_Pos_Error: "), XmlElement("Galvo_Pos_Error")]
        public uint Galvo_Pos_Error { get; set; }

        [Required, DisplayName("H_Error: "), XmlElement("H_Error")]
        public uint H_Error { get; set; }

        [Required, DisplayName("Scan_Zaehler: "), XmlElement("Scan_Zaehler")]
        public uint Scan_Zaehler { get; set; }

        /// <summary>
        /// From here through Z_Pos, the element name and DisplayName follow one naming while the
        /// property follows another. For example, PID_Stellwert in XML is bmp_zaehler in code,
        /// ENC_Counter is Y_Pos, PID_Status is H_Err_low and Fuellstand_RAM is BmpWritePointer.
        /// Code reading these properties gets whatever those elements held, so keep each pairing
        /// intact when editing either side.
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
        public uint BmpReadPointer { get; set; }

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

        /// <summary>
        /// BIT_X, BIT_Y and BIT_Z are the only floating-point members. XmlSerializer formats and
        /// parses them culture-invariantly, so 0.5 is stored with a dot on any machine locale.
        /// Comma-decimal text such as 0,5 fails to load.
        /// </summary>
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

        /// <summary>
        /// Debug_A, Debug_B and Debug_C share the label text "Shift z: " with shift_z. Only their
        /// property and element names tell the four apart.
        /// </summary>
        [Required, DisplayName("Shift z: "), XmlElement("Debug_A")]
        public int Debug_A { get; set; }

        [Required, DisplayName("Shift z: "), XmlElement("Debug_B")]
        public int Debug_B { get; set; }

        [Required, DisplayName("Shift z: "), XmlElement("Debug_C")]
        public int Debug_C { get; set; }

        /// <summary>
        /// staudruck, dy_jitter and sync_abw are int, so negative values survive a round trip. The
        /// neighbouring sync_pos_diff is uint and does not accept them.
        /// </summary>
        [Required, DisplayName("staudruck: "), XmlElement("staudruck")]
        public int staudruck { get; set; }

        [Required, DisplayName("dy_jitter: "), XmlElement("dy_jitter")]
        public int dy_jitter { get; set; }

        [Required, DisplayName("sync_abw: "), XmlElement("sync_abw")]
        public int sync_abw { get; set; }

        [Required, DisplayName("Sync_Pos_Diff: "), XmlElement("sync_pos_diff")]
        public uint sync_pos_diff { get; set; }

        [Required, DisplayName("Motor_Current_pos: "), XmlElement("Motor_Current_pos")]
        public uint Motor_Current_pos { get; set; }

        [Required, DisplayName("GPIO_Status_0: "), XmlElement("GPIO_Status_0")]
        public uint GPIO_Status_0 { get; set; }

        [Required, DisplayName("GPIO_Status_1: "), XmlElement("GPIO_Status_1")]
        public uint GPIO_Status_1 { get; set; }

        /// <summary>
        /// Ram_belegung has no attributes. XmlSerializer still writes and reads it as a public
        /// read/write property, under the element name Ram_belegung. Reflection over DisplayName or
        /// Required finds no label and no validation mark on it.
        /// </summary>
        public uint Ram_belegung { get; set; }

        /// <summary>
        /// XmlSerializer stores a byte[] as one base64-encoded text element, not one element per
        /// byte. The 52-byte initializer runs in the constructor before reading, so a file without
        /// Dummy1 keeps 52 zero bytes. A file that has the element replaces the array with whatever
        /// length it decodes to, not necessarily 52. Required tests only for null, and byte[] is a
        /// reference type, so this is the member where that check can fail.
        /// </summary>
        [Required, DisplayName("127:88 Dummy1: "), XmlElement("Dummy1")]
        public byte[] Dummy1 { get; set; } = new byte[52];
    }
}
