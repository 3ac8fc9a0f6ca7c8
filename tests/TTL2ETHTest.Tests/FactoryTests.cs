/*
 * These tests drive the factory configuration form through its buttons and check the file it
 * writes, the messages it shows and the fields it restores. Generate fills one form from the
 * tables below and clicks generate. Load clicks load on a second, fresh form, so any value found
 * there can only have come from the file. The tests expect the form to read and write the path
 * handed to Dialogs, and they compare the messages Dialogs collected. The encrypt test builds its
 * expected text on its own, byte by byte, from a map file it writes, and compares it with the
 * form's output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace TTL2ETHTest.Tests
{
    public class FactoryTests
    {
        // text boxes and their values, check boxes, combo box indexes, numbers
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "txb_MACAddr", "00:1A:2B:3C:4D:5E" }, { "txb_modName", "模块一" }, { "txb_StaticIP", "192.168.1.10" },
            { "txb_NetMask", "255.255.255.0" }, { "txb_Gateway", "192.168.1.1" }, { "txb_DNS", "8.8.4.4" },
            { "txb_RemoteIp", "192.168.1.100" }, { "txb_RemotePort", "40000" }, { "txb_NetPort", "8000" },
            { "txb_udp_igmp_port", "6000" }, { "txb_XCOM_PORT", "81" }, { "txb_GoludDomain", "cloud.example.com" },
            { "txb_GloudPort", "59666" }, { "txb_BELMEZADevID", "dev-0001" }, { "txb_ATKPW", "secret" },
        };
        /// <summary>
        /// All four are ticked before generating and must come back ticked; a box missing from this
        /// list, such as cb_dhcp, must come back clear.
        /// </summary>
        private static readonly string[] checks = { "cb_DNS", "cb_Localort", "cb_echo", "cb_GloudLinkEn" };
        /// <summary>
        /// Both the indexes set before generating and the indexes compared after loading come from
        /// this table.
        /// </summary>
        private static readonly Dictionary<string, int> combos = new Dictionary<string, int>
        {
            { "cmb_WorkType", 3 }, { "cmb_Baudrate", 7 }, { "cmb_DataBit", 1 }, { "cmb_Stopbit", 1 }, { "cmb_CheckBit", 2 },
        };

        private static FactoryConfigFile Open()
        {
            FactoryConfigFile form = new FactoryConfigFile();
            form.Show();
            return form;
        }

        private static string Generate(string mac, List<string> messages)
        {
            string path = Ui.TempFile(".BELMEZA");
            FactoryConfigFile form = Open();
            foreach (var t in texts)
                Ui.Get<TextBox>(form, t.Key).Text = t.Value;
            // This is set after the loop so the mac argument replaces the table's value, which
            // lets the same helper write a malformed address.
            Ui.Get<TextBox>(form, "txb_MACAddr").Text = mac;
            foreach (string c in checks)
                Ui.Get<CheckBox>(form, c).Checked = true;
            foreach (var c in combos)
                Ui.Get<ComboBox>(form, c.Key).SelectedIndex = c.Value;
            Ui.Get<NumericUpDown>(form, "num_PackTime").Value = 20;
            Ui.Get<NumericUpDown>(form, "num_PackLenght").Value = 200;
            using (Dialogs dialogs = new Dialogs(path))
            {
                Ui.Click(form, "btn_GenerateFile");
                Assert.True(Ui.Until(() => dialogs.Messages.Count > 0));
                messages.AddRange(dialogs.Messages);
            }
            form.Close();
            return path;
        }

        private static FactoryConfigFile Load(string path, List<string> messages)
        {
            FactoryConfigFile form = Open();
            using (Dialogs dialogs = new Dialogs(path))
            {
                Ui.Click(form, "btn_LoadFile");
                Ui.Until(() => false, 300);
                messages.AddRange(dialogs.Messages);
            }
            return form;
        }

        [Fact]
        public void GeneratedFileLoadsBackEveryFieldWithoutWarning()
        {
            List<string> messages = new List<string>();
            string path = Generate(texts["txb_MACAddr"], messages);
            // A good generate shows exactly one message, the success notice, and nothing else.
            Assert.Equal(new[] { "保存文件成功" }, messages);
            // the record as written: no header byte, version word F1 01, Mark (0x80) or NET_cfg (0x02)
            byte[] record = new DES().decry_3DES(File.ReadAllBytes(path));
            Assert.Equal(new byte[] { 0x01, 0x26, 0xF1, 0x01 }, record.Take(4));
            Assert.Equal(0x82, record[10]);

            messages.Clear();
            FactoryConfigFile form = Load(path, messages);
            // An unchanged file loads without any message, which is what makes the single warning
            // in the next test meaningful.
            Assert.Empty(messages);
            foreach (var t in texts)
                Assert.Equal(t.Value, Ui.Get<TextBox>(form, t.Key).Text);
            foreach (string c in checks)
                Assert.True(Ui.Get<CheckBox>(form, c).Checked, c);
            Assert.False(Ui.Get<CheckBox>(form, "cb_dhcp").Checked);
            foreach (var c in combos)
                Assert.Equal(c.Value, Ui.Get<ComboBox>(form, c.Key).SelectedIndex);
            Assert.Equal(20, Ui.Get<NumericUpDown>(form, "num_PackTime").Value);
            Assert.Equal(200, Ui.Get<NumericUpDown>(form, "num_PackLenght").Value);
            form.Close();
        }

        [Fact]
        public void ChangedRecordLoadsWithTheChecksumWarning()
        {
            string path = Generate(texts["txb_MACAddr"], new List<string>());
            DES des = new DES();
            byte[] record = des.decry_3DES(File.ReadAllBytes(path));
            // One bit of byte 20 is flipped and the record is encrypted again, so the file still
            // decrypts but its content no longer matches what was generated.
            record[20] ^= 0x01;
            File.WriteAllBytes(path, des.encry_3DES(record));

            List<string> messages = new List<string>();
            Load(path, messages).Close();
            Assert.Equal(new[] { "解析被泄露，请检查文件是否已修改" }, messages);
        }

        [Fact]
        public void MacOfFivePartsIsRefusedAndWritesNothing()
        {
            List<string> messages = new List<string>();
            // Only five groups, so the form must show the address error and never create the file
            // at path.
            string path = Generate("00:1A:2B:3C:4D", messages);
            Assert.Equal(new[] { "MAC地址有误" }, messages);
            Assert.False(File.Exists(path));
        }

        /// <summary>
        /// The CRC-16 runs with initial value 0xFFFF and reflected polynomial 0xA001, bit by bit
        /// over each byte. Only the high byte of the result is returned, since that single byte is
        /// what closes each expected frame.
        /// </summary>
        private static byte Crc16High(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return (byte)(crc >> 8);
        }

        [Fact]
        public void EncryptWritesTheHeaderAFramePerGroupAndTheEndFrame()
        {
            // the map path the code names, under the working folder with MONO_IOMAP=all
            Directory.CreateDirectory("C:/belmeza_tools/flashMap");
            // 77 bytes, that is 64 header bytes, three 4-byte groups and one leftover byte. Each
            // value is i*5+1 truncated to a byte, and the leftover byte gets no frame in the
            // expected text.
            byte[] map = Enumerable.Range(0, 64 + 4 * 3 + 1).Select(i => (byte)(i * 5 + 1)).ToArray();
            // The map is written as text, one two-digit hex byte per line.
            File.WriteAllLines("C:/belmeza_tools/flashMap/map_default.bin", map.Select(b => b.ToString("X2")));
            string output = Ui.TempFile(".bin");
            // This text must be gone after the first run.
            File.WriteAllText(output, "earlier text\r\n");

            StringBuilder expected = new StringBuilder();
            for (int j = 0; j < 64; j++)
                expected.Append(string.Format("0x{0:X2}, ", map[j]) + (j % 8 == 7 ? "\r\n" : ""));
            byte[] key = { 0x51, 0x45, 0x51, 0x45 };
            for (int f = 0; f < 3; f++)
            {
                // Frame f is FE, 00, the group's offset (0, 4 or 8), its four map bytes XORed with
                // key[0..3], and then the CRC byte over those first seven bytes.
                byte[] frame = new byte[8];
                frame[0] = 0xFE;
                frame[2] = (byte)(f * 4);
                for (int k = 0; k < 4; k++)
                    frame[3 + k] = (byte)(map[64 + f * 4 + k] ^ key[k]);
                frame[7] = Crc16High(frame, 7);
                expected.Append(string.Concat(frame.Select(b => string.Format("0x{0:X2}, ", b))) + "\r\n");
            }
            // The end frame is FE followed by seven FF, with no line break after it.
            expected.Append("0xFE, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, ");

            FactoryConfigFile form = Open();
            // each run replaces what the chosen file held
            for (int run = 0; run < 2; run++)
            {
                using (new Dialogs(output))
                    Ui.Click(form, "btn_Encrypt");
                Assert.Equal(expected.ToString(), File.ReadAllText(output));
            }

            // a map shorter than its 64-byte header is told to the user and leaves the file as it was
            File.WriteAllLines("C:/belmeza_tools/flashMap/map_default.bin", map.Take(10).Select(b => b.ToString("X2")));
            using (Dialogs dialogs = new Dialogs(output))
            {
                Ui.Click(form, "btn_Encrypt");
                Assert.Equal(new[] { "Flash映射文件不足64字节" }, dialogs.Messages);
            }
            // The file still holds what the last successful run wrote.
            Assert.Equal(expected.ToString(), File.ReadAllText(output));
            form.Close();
        }
    }
}
