/*
 * Builds a device settings file from this dialog and reads it back. Generating fills a packed
 * TTL2ETH_INFO record from the form controls and turns it into bytes with StructToBytes. It then
 * computes a one-byte checksum, drops the leading header byte and hands the rest to encry_3DES
 * before writing the chosen file. Loading reverses this: it decrypts, puts the header byte back,
 * rebuilds the record with BytesToStuct and lets ShowPar check the checksum and version word and
 * refill the controls. Both paths encode and decode text with the same encoding field, which Load
 * sets from the settings code page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using TTL2ETHTest.Properties;

namespace TTL2ETHTest
{
    /// <summary>
    /// Dialog form holding the settings record layout, the save and load paths, and the input
    /// handlers for the fail-message box.
    /// </summary>
    public class FactoryConfigFile : Form
    {
        /// <summary>
        /// Object whose readFileAndEncript is called by the Flash-map encrypt button; it is created
        /// once in the constructor.
        /// </summary>
        FactoryConfig.Enrciption enrciption;
        /// <summary>
        /// Encoding for every fixed-width text field, both when packing and when showing. It is
        /// Encoding.Default until Load swaps in the code page from settings.
        /// </summary>
        Encoding encoding;
        /// <summary>
        /// Network config bits stored by SetNetCfg and ORed into the flag byte by GetMarkOrNET_cfg;
        /// zero until SetNetCfg runs.
        /// </summary>
        byte NET_cfg;

        /// <summary>
        /// The settings record that this dialog writes and reads back. Pack = 1 keeps it byte for
        /// byte as the fields stand; tail is the last byte and holds the checksum.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TTL2ETH_INFO
        {
            /// <summary>
            /// Start marker, written as 0x55. It is neither saved to the file nor included in the
            /// checksum, and the loader puts it back.
            /// </summary>
            public byte header;
            /// <summary>
            /// Length pair, stored high byte first. btn_GenerateFile_Click always writes the same
            /// fixed pair, and ShowPar never checks it.
            /// </summary>
            public byte lengthH;
            public byte lengthL;
            /// <summary>
            /// Version word. ShowPar warns when it is not F1 01 but still fills the form.
            /// </summary>
            public byte VerWordH;
            public byte VerWordL;
            /// <summary>
            /// Six MAC bytes in the order typed, with the first group in MAC0.
            /// </summary>
            public MacAddr MAC_A;
            public Flag FlagA;
            /// <summary>
            /// ByValArray fields are stored inline at their SizeConst length, so the arrays
            /// assigned to them come from PackStr, which always returns exactly that many bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] moudule_name;
            public byte IP1, IP2, IP3, IP4;
            public byte SubNetMask1, SubNetMask2, SubNetMask3, SubNetMask4;
            public byte Gateway1, Gateway2, Gateway3, Gateway4;
            public byte DNS_E;
            public byte DNS_IP1, DNS_IP2, DNS_IP3, DNS_IP4;
            /// <summary>
            /// Stored as the work-mode combo index rather than a protocol value, so reordering the
            /// combo items changes what saved files mean.
            /// </summary>
            public byte ProType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RemoteIP;
            /// <summary>
            /// Every port in the record is split high byte first. For example, 8080 is 0x1F90, so
            /// Port1 holds 0x1F and Port2 holds 0x90.
            /// </summary>
            public byte Remote_Port1, Remote_Port2;
            public byte LOCAL_EN;
            public byte Local_Port1, Local_Port2;
            public byte echo;
            public byte UDP_IGMP_Port1, UDP_IGMP_Port2;
            public byte CCNTron;
            /// <summary>
            /// Baud rate and parity are saved as combo indices, while data and stop bits are saved
            /// as the numbers shown in their combos.
            /// </summary>
            public byte serBaudrate;
            public byte serDataBit;
            public byte serStopBit;
            public byte serCheckBit;
            public byte Serial_Mode;
            public byte PackTime;
            public byte PacketLenght;
            public byte WEB_Port1, WEB_Port2;
            public byte BELMEZAEn;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] BELMEZA_Domain;
            public byte BELMEZAPort1, BELMEZAPort2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] BELMEZA_Device_ID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] BELMEZA_Password;
            /// <summary>
            /// End marker, written as 0xaa. It lies inside the checksummed range and is kept in the
            /// saved file.
            /// </summary>
            public byte the_end;
            public byte tail;
        }

        /// <summary>
        /// Two-byte flag block inside the record. MarkNetCfg comes from GetMarkOrNET_cfg.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct Flag
        {
            public byte MarkNetCfg;
            public byte EN_DHCP;
        }

        /// <summary>
        /// Encoding starts as Encoding.Default so PackStr has a value even before Load replaces it.
        /// </summary>
        public FactoryConfigFile()
        {
            enrciption = new FactoryConfig.Enrciption();
            encoding=Encoding.Default;

            InitializeComponent();
        }

        //保存文件函数
        private void btn_GenerateFile_Click(object sender, EventArgs e)
        {
            // A fresh record has null arrays and zero bytes. Each array is filled below by
            // PackStr, and tail stays zero until the checksum is computed.
            TTL2ETH_INFO info = new TTL2ETH_INFO();
            byte[] buffer;
            string[] items;
            //包头，包尾
            info.header = 0x55;
            info.the_end = 0xaa;
            //长度
            info.lengthH = 0x01;
            info.lengthL = 0x26;
            //校验字
            info.VerWordH = 0xF1;
            info.VerWordL = 0x01;
            //模块的MAC地址
            items = Regex.Split(txb_MACAddr.Text,"[-:]");
            // The MAC must split on '-' or ':' into exactly six parts; anything else shows a
            // message and saves nothing. Each part is parsed as hex, so a non-hex part throws out
            // of the handler.
            if (items.Length!=6)
            {
                MessageBox.Show("MAC地址有误","提示");
                return;
            }
            info.MAC_A.MAC0 = Convert.ToByte(items[0],16);
            info.MAC_A.MAC1 = Convert.ToByte(items[1],16);
            info.MAC_A.MAC2 = Convert.ToByte(items[2],16);
            info.MAC_A.MAC3 = Convert.ToByte(items[3],16);
            info.MAC_A.MAC4 = Convert.ToByte(items[4],16);
            info.MAC_A.MAC5 = Convert.ToByte(items[5],16);

            //固件的操作标志和网络配置
            SetNetCfg(0x02);
            // SetNetCfg must run first because GetMarkOrNET_cfg reads NET_cfg. With 0x02 the flag
            // byte becomes 0x82 when the fail message is off and 0x42 when it is on.
            info.FlagA.MarkNetCfg=GetMarkOrNET_cfg();
            //IP-->Net_Infor.EN_DHCP   1:DHCP     0:静态
            info.FlagA.EN_DHCP = (Byte)(cb_dhcp.Checked ? 1 : 0);
            //模块名称
            info.moudule_name = PackStr(txb_modName.Text, 16);
            //IP地址
            items = Regex.Split(txb_StaticIP.Text, @"\.");
            // The static IP is parsed even with DHCP on. The text needs at least four
            // dot-separated parts, each from 0 to 255, or the indexing or Convert.ToByte throws.
            info.IP1 = Convert.ToByte(items[0]);
            info.IP2 = Convert.ToByte(items[1]);
            info.IP3 = Convert.ToByte(items[2]);
            info.IP4 = Convert.ToByte(items[3]);

            //子码
            if (cb_dhcp.Checked==false)
            {
                // Mask and gateway are read from the text only for a static address; with DHCP
                // they are written as zero.
                items = Regex.Split(txb_NetMask.Text, @"\.");
                info.SubNetMask1 = Convert.ToByte(items[0]);
                info.SubNetMask2 = Convert.ToByte(items[1]);
                info.SubNetMask3 = Convert.ToByte(items[2]);
                info.SubNetMask4 = Convert.ToByte(items[3]);
            }
            else
            {
                info.SubNetMask1 =0;
                info.SubNetMask2 = 0;
                info.SubNetMask3 = 0;
                info.SubNetMask4 = 0;
            }
            //Gate_way
            if (cb_dhcp.Checked == false)
            {
                items = Regex.Split(txb_Gateway.Text, @"\.");
                info.Gateway1 = Convert.ToByte(items[0]);
                info.Gateway2 = Convert.ToByte(items[1]);
                info.Gateway3 = Convert.ToByte(items[2]);
                info.Gateway4 = Convert.ToByte(items[3]);
            }
            else
            {
                info.Gateway1 =0;
                info.Gateway2 = 0;
                info.Gateway3 = 0;
                info.Gateway4 = 0;
            }
            // The DNS enable flag is stored even with DHCP on. The DNS address itself is read from
            // the text only when DNS is on and DHCP is off, and is zero otherwise.
            info.DNS_E = Convert.ToByte(cb_DNS.Checked);
            //DNS_IP
            if (cb_DNS.Checked == true && cb_dhcp.Checked == false)//设置DNSIP
            {
                items = Regex.Split(txb_DNS.Text, @"\.");
                info.DNS_IP1 = Convert.ToByte(items[0]);
                info.DNS_IP2 = Convert.ToByte(items[1]);
                info.DNS_IP3 = Convert.ToByte(items[2]);
                info.DNS_IP4 = Convert.ToByte(items[3]);
            }
            else 
            {
                info.DNS_IP1 = 0;
                info.DNS_IP2 =0;
                info.DNS_IP3 =0;
                info.DNS_IP4 = 0;
            }

            //模式类型
            info.ProType =Convert.ToByte(cmb_WorkType.SelectedIndex);
            //远程IP
            info.RemoteIP = PackStr(txb_RemoteIp.Text, 16);
            //远程端口  
            info.Remote_Port1 = (byte)(Convert.ToUInt16(txb_RemotePort.Text) >>8);
            // The byte cast keeps only the low eight bits; together with the shifted line above,
            // this stores the port as two bytes. Convert.ToUInt16 throws for text above 65535.
            info.Remote_Port2 = (byte)(Convert.ToUInt16(txb_RemotePort.Text) );
            //使用本地端口
            info.LOCAL_EN = Convert.ToByte(cb_Localort.Checked);
            //本地端口
            info.Local_Port1 = (byte)(Convert.ToUInt16(txb_NetPort.Text) >> 8);
            info.Local_Port2 = (byte)(Convert.ToUInt16(txb_NetPort.Text) );
            //回显功能
            info.echo = Convert.ToByte(cb_echo.Checked);
            //UDP IGMP Port
            info.UDP_IGMP_Port1 = (byte)(Convert.ToUInt16(txb_udp_igmp_port.Text)>>8);
            info.UDP_IGMP_Port2 = (byte)Convert.ToUInt16(txb_udp_igmp_port.Text);
            //ccntron
            info.CCNTron = 0x00;
            //串口波特率
            info.serBaudrate = Convert.ToByte(cmb_Baudrate.SelectedIndex);
            //串口数据位
            info.serDataBit = Convert.ToByte(cmb_DataBit.Text);
            //串口停止位
            info.serStopBit = Convert.ToByte(cmb_Stopbit.Text);
            //校验位
            info.serCheckBit = Convert.ToByte(cmb_CheckBit.SelectedIndex);
            // Serial mode and CCNTron are always written as zero, and ShowPar reads neither back.
            info.Serial_Mode = 0x00;
            //组包时间
            info.PackTime = (byte)num_PackTime.Value;
            //组包长度
            info.PacketLenght = Convert.ToByte(num_PackLenght.Text);
            //WEB Port
            info.WEB_Port1 = (byte)(Convert.ToUInt16(txb_XCOM_PORT.Text)>>8);
            // The WEB port comes from txb_XCOM_PORT and is split like the other ports.
            info.WEB_Port2 = (byte) Convert.ToUInt16(txb_XCOM_PORT.Text);
            //ATKENable
            info.BELMEZAEn = Convert.ToByte(cb_GloudLinkEn.Checked);
            //BELMEZA Domain
            info.BELMEZA_Domain = PackStr(txb_GoludDomain.Text, 32);
            //BELMEZAPort
            info.BELMEZAPort1 = (byte)(Convert.ToUInt16(txb_GloudPort.Text) >>8);
            // Domain, device ID and password are each cut or zero-padded to 32 bytes by PackStr.
            info.BELMEZAPort2 = (byte)Convert.ToUInt16(txb_GloudPort.Text) ;
            //BELMEZA Device ID
            info.BELMEZA_Device_ID = PackStr(txb_BELMEZADevID.Text, 32);
            //BELMEZA Password
            info.BELMEZA_Password = PackStr(txb_ATKPW.Text, 32);

            //校验解析
            long sum = 0;//用来计算校验码的和
            // In this first serialization tail is still zero. The sum covers indices 2 through
            // Length-2, which leaves out header, lengthH and tail.
            buffer = StructToBytes(info);
            int i;
            for (i = 2; i < buffer.Length - 1; i++)
            {
                sum += buffer[i];
            }
            // Negating and keeping the low byte makes the covered bytes plus tail add up to zero
            // mod 256. For example, a sum of 0x1234 gives 0xCC, and 0x34 + 0xCC = 0x100.
            sum = (~sum + 1) & 0xff;
            info.tail = Convert.ToByte(sum);
            //保存
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            // Only the .BELMEZA filter is offered; AddExtension appends it when the typed name has
            // none.
            sfd.Filter = "配置文件|*.BELMEZA";
            String FileDir ="";
            // Cancelling returns before anything is encrypted or written.
            if (sfd.ShowDialog() == DialogResult.OK)
                FileDir = sfd.FileName;
            else
                return;
            DES mydes = new DES();
            // The record is serialized again so the bytes include the tail just set.
            buffer=StructToBytes(info);
            byte[] new_buffer = new byte[buffer.Length-1];
            // Copying from index 1 drops only the header byte, so the_end and tail stay at the end
            // of the data.
            Array.Copy(buffer,1,new_buffer,0,new_buffer.Length);
            // The shortened record goes to encry_3DES, and File.WriteAllBytes makes the result the
            // file's whole content, replacing any existing file.
            byte[] encrypted_buffer = mydes.encry_3DES(new_buffer);
            File.WriteAllBytes(FileDir, encrypted_buffer);
            MessageBox.Show("保存文件成功");
        }
        private byte GetMsgLeng()
        {
            if (cb_Failmsg.Checked==false)
                return 0;
            byte ret=0,lenght;
            int i;
            string str = txt_FailMsg.Text;
            if (txt_FailMsg.Text.StartsWith("0x", StringComparison.Ordinal))
            {
                ret |= 0x01;
                str = str.Substring(2);
            }
            else
            {
                ret |= 0x00;
            }
            lenght=(byte)cmb_Failure_msg_type.SelectedIndex;
            lenght <<= 1;
            ret |= lenght;
            i=str.Length/2;
            lenght =(byte) i;
            if (i*2!=str.Length)
            {
                lenght += 1;
            }
            lenght <<= 3;
            ret |= lenght;
            return ret;
        }
        private byte[] PackFailMsg()
        {
            byte[] ret = new byte[24], buffer;
            Array.Clear(ret,0,ret.Length);
            int i;
            if (cb_Failmsg.Checked==false)
            {
                return ret;
            }
            string str = txt_FailMsg.Text;
            if (txt_FailMsg.Text.StartsWith("0x", StringComparison.Ordinal))
            {
                i = 0x80;
                str = str.Substring(2);
            }
            else
            {
                i=0x40;
            }
            ret[0] = (byte)(i | cmb_Failure_msg_type.SelectedIndex);
            int lenght = str.Length/2;
            if (str.Length != 2 * lenght)
                lenght += 1;
            ret[1] = (byte)lenght;
            buffer=PackStr(str,22);
            Array.Copy(buffer,0,ret,2,20);
            return ret;
        }
        private string parsingMsg(byte[] buffer,byte lenght)
        {
            string str = "";
            foreach (byte item in buffer)
            {
                str += (char)item;
            }
            str = str.Substring(0, lenght & 0x07);
            return str;
        }
        /// <summary>
        /// Example: with the fail message on and NET_cfg at 0x02, 0x80 &gt;&gt; 1 gives 0x40, and
        /// ORing gives 0x42.
        /// </summary>
        public byte GetMarkOrNET_cfg()
        {
            // Mark is 0x80 when the fail message is off and 0x40 when it is on; the network
            // config kept by SetNetCfg is ORed into it.
            return (byte)((0x80 >> Convert.ToInt16(cb_Failmsg.Checked)) | NET_cfg);
        }

        public void SetNetCfg(byte data)
        {
            NET_cfg = data;
        }

        //封包函数
        public byte[] StructToBytes(object structObj)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(structObj);
            //创建byte数组
            byte[] bytes = new byte[size];
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //将结构体拷贝到分配好的内存空间
            Marshal.StructureToPtr(structObj, structPtr, false);
            //从内存空间拷贝到byte数组
            Marshal.Copy(structPtr, bytes, 0, size);
            //释放内存空间
            Marshal.FreeHGlobal(structPtr);
            //返回byte数组
            return bytes;
        }

        //解包函数
        public static Object BytesToStuct(byte[] bytes, Type type)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(type);
            //byte数组长度小于结构体的大小
            if (size > bytes.Length)
            {
                //返回空
                return null;
            }
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //将byte数组拷贝到分配好的内存空间
            Marshal.Copy(bytes, 0, structPtr, size);
            //将内存空间转换为目标结构体
            object obj = Marshal.PtrToStructure(structPtr, type);
            //释放内存空间
            Marshal.FreeHGlobal(structPtr);
            //返回结构体
            return obj;
        }

        /// <summary>
        /// Encodes str with the current encoding into a zero-filled array of exactly lenght bytes.
        /// Longer text is cut at that byte count, not at a character boundary. With an
        /// ASCII-compatible encoding, "AB" with lenght 4 gives 41 42 00 00.
        /// </summary>
        public byte[] PackStr(string str,int lenght)
        {
            byte[] ret = new byte[lenght];
            byte[] buffer = encoding.GetBytes(str);
            Array.Clear(ret,0,ret.Length);
            Array.Copy(buffer,0,ret,0,Math.Min(buffer.Length, lenght));
            return ret;
        }

        //加密Flash映射
        private void btn_Encrypt_Click(object sender, EventArgs e)
        {
            // Delegates entirely to the enrciption object; nothing on this form is read.
            enrciption.readFileAndEncript();
        }

        /// <summary>
        /// Switches encoding to the code page named in settings, then gives each combo a starting
        /// selection. Most get their first item, baud rate gets index 10 of the shared list, and
        /// the fail-message type gets index 1, the text entry.
        /// </summary>
        private void FactoryConfigFile_Load(object sender, EventArgs e)
        {
            encoding = Encoding.GetEncoding(Settings.Default.str_codePage);
            cmb_WorkType.SelectedIndex = 0;
            cmb_IpaddrType.SelectedIndex = 0;
            cmb_Baudrate.SelectedIndex = 10;
            cmb_DataBit.SelectedIndex = 0;
            cmb_Stopbit.SelectedIndex = 0;
            cmb_CheckBit.SelectedIndex = 0;
            cmb_Failure_msg_type.SelectedIndex = 1;
        }

        /// <summary>
        /// Reverses btn_GenerateFile_Click; a cancelled dialog leaves the form unchanged.
        /// </summary>
        private void btn_LoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "(配置文件)|*.BELMEZA";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            DES mydes = new DES();
            // The whole file goes to decry_3DES, whose result is treated as the record without its
            // header byte.
            byte[] buffer = File.ReadAllBytes(ofd.FileName);
            //解密配置文件
            buffer=mydes.decry_3DES(buffer);
            //调出包头包尾
            byte[] Tmpbuffer = new byte[buffer.Length+2];
            // Shifting the data by one leaves index 0 free for the header that saving dropped.
            Array.Copy(buffer,0,Tmpbuffer,1,buffer.Length);
            Tmpbuffer[0] = 0x55;
            // BytesToStuct maps only the first Marshal.SizeOf bytes. With a decrypted length one
            // less than the record, the appended 0xaa falls just past the record and the_end and
            // tail come from the file. A buffer shorter than the record makes BytesToStuct return
            // null, and the cast to the struct then throws.
            Tmpbuffer[Tmpbuffer.Length-1] = 0xaa;
            //解封包并赋值
            ShowPar((TTL2ETH_INFO)BytesToStuct(Tmpbuffer,typeof(TTL2ETH_INFO)));
        }
        /// <summary>
        /// Re-serializes the record and recomputes the checksum the same way saving does, then
        /// compares it with the last byte. A mismatch or a wrong version word only shows a message;
        /// the fields are still copied into the controls. Ports are rebuilt high byte first, and
        /// data and stop bits become combo indices by subtracting 8 and 1, so a saved 9 selects
        /// index 1 of the data-bit list.
        /// </summary>
        private void ShowPar(TTL2ETH_INFO obj)
        {
            //校验解析
            long sum = 0;//用来计算校验码的和
            byte[] buffer ;
            buffer = StructToBytes(obj);
            int i;
            for (i = 2; i < buffer.Length - 1; i++)
            {
                sum += buffer[i];
            }
            sum = (~sum + 1) & 0xff;

            // The loop excludes tail, so a file with the correct checksum gives a recomputed value
            // equal to the stored tail.
            if (sum != buffer[buffer.Length-1])
            {
                MessageBox.Show("解析被泄露，请检查文件是否已修改","提示");
            }
            if (obj.VerWordH != 0xF1|| obj.VerWordL!=0x01)
            {
                MessageBox.Show("可能不属于x-com文件或读取失败", "提示");
            }
            //模块的MAC地址
            txb_MACAddr.Text= ConverMac(new byte[] {obj.MAC_A.MAC0,obj.MAC_A.MAC1,obj.MAC_A.MAC2,obj.MAC_A.MAC3,obj.MAC_A.MAC4,obj.MAC_A.MAC5});
            
            //IP
            cb_dhcp.Checked =Convert.ToBoolean(obj.FlagA.EN_DHCP);
            //模块名称
            buffer = new byte[16];
            Array.Copy(obj.moudule_name, buffer, 16);
            // The module name is decoded from all 16 bytes, zero padding included, before being
            // passed to SmartSubStringConv.
            txb_modName.Text = Utilites.SmartSubStringConv(encoding.GetString(buffer));
            //IP地址txb_StaticIP
            txb_StaticIP.Text = String.Format("{0}.{1}.{2}.{3}", obj.IP1, obj.IP2, obj.IP3, obj.IP4);
            txb_StaticIP.Text =txb_StaticIP.Text.Replace(@"\.{2,}", ".");//因为强制转换有时 '0'变为'\0',而ip规定为N<256 {0<N<10,0可无}
            //子网掩码
            txb_NetMask.Text = String.Format("{0}.{1}.{2}.{3}", obj.SubNetMask1, obj.SubNetMask2, obj.SubNetMask3, obj.SubNetMask4);
            txb_NetMask.Text = txb_NetMask.Text.Replace(@"\.{2,}", ".");
            //网关
            txb_Gateway.Text = String.Format("{0}.{1}.{2}.{3}", obj.Gateway1, obj.Gateway2, obj.Gateway3, obj.Gateway4);
            txb_Gateway.Text =txb_Gateway.Text.Replace(@"\.{2,}", ".");
            // Flags come back from their stored bytes, and any nonzero byte checks the box.
            cb_DNS.Checked = Convert.ToBoolean(obj.DNS_E);
            //DNS IP
            txb_DNS.Text = String.Format("{0}.{1}.{2}.{3}", obj.DNS_IP1, obj.DNS_IP2, obj.DNS_IP3, obj.DNS_IP4);
            txb_DNS.Text = txb_DNS.Text.Replace(@"\.{2,}", ".");
            //模式类型
            cmb_WorkType.SelectedIndex=obj.ProType;
            //远程ip
            txb_RemoteIp.Text = encoding.GetString(obj.RemoteIP).TrimEnd('\0');
            //远程端口
            txb_RemotePort.Text=((UInt16)(obj.Remote_Port1 << 8 | obj.Remote_Port2)).ToString();
            //使用本地端口
            cb_Localort.Checked =Convert.ToBoolean(obj.LOCAL_EN);
            //本地端口
            txb_NetPort.Text=((UInt16)(obj.Local_Port1 << 8 | obj.Local_Port2)).ToString();
            //回显功能
            cb_echo.Checked =Convert.ToBoolean(obj.echo);

            //UDP_IGMP_P ort
            txb_udp_igmp_port.Text=((UInt16)(obj.UDP_IGMP_Port1 << 8 | obj.UDP_IGMP_Port2)).ToString();


            //串口波特率
            cmb_Baudrate.SelectedIndex = obj.serBaudrate;
            //串口数据位
            cmb_DataBit.SelectedIndex = obj.serDataBit-8;
            //串口停止位
            cmb_Stopbit.SelectedIndex = obj.serStopBit-1;
            //串口校验位
            cmb_CheckBit.SelectedIndex = obj.serCheckBit;
            //串口组包时间
            num_PackTime.Value = obj.PackTime;
            //串口组包长度
            num_PackLenght.Value=obj.PacketLenght;
            //web网页端口
            txb_XCOM_PORT.Text = ((UInt16)(obj.WEB_Port1 << 8 | obj.WEB_Port2)).ToString();
            //ATK开启
            cb_GloudLinkEn.Checked=Convert.ToBoolean(obj.BELMEZAEn);
            //ATK域名
            buffer = new byte[32];
            Array.Copy(obj.BELMEZA_Domain,buffer,32);
            // Domain, device ID and password are decoded over all 32 bytes each, while the remote
            // IP above is trimmed of trailing zero bytes instead.
            txb_GoludDomain.Text = Utilites.SmartSubStringConv(encoding.GetString(buffer, 0, 32));

            //ATK端口
            txb_GloudPort.Text = ((UInt16)(obj.BELMEZAPort1 << 8 | obj.BELMEZAPort2)).ToString();
            //BELMEZA ID号
            buffer = new byte[32];
            Array.Copy(obj.BELMEZA_Device_ID, buffer, 32);
            txb_BELMEZADevID.Text =Utilites.SmartSubStringConv(encoding.GetString(buffer));
            //BELMEZA 密码
            buffer = new byte[32];
            Array.Copy(obj.BELMEZA_Password, buffer, 32);
            txb_ATKPW.Text = Utilites.SmartSubStringConv(encoding.GetString(buffer));

        }
        /// <summary>
        /// Formats six bytes as upper-case hex pairs joined by ':', for example 00:1A:2B:3C:4D:5E;
        /// any other length returns an empty string. Saving also accepts '-', so a dashed MAC comes
        /// back with colons.
        /// </summary>
        private string ConverMac(byte[] data)
        {
           String buffer="";
           if (data.Length != 6)
               return buffer;
           
           for(int i=0;i<data.Length-1;i++)
           {
               buffer+=data[i].ToString("X2")+":";
           }
           buffer+=data[data.Length-1].ToString("X2"); 
           return buffer;
        }


        //文字改变时设置txb_FailMsg上限
        private void txt_FailMsg_TextChanged(object sender, EventArgs e)
        {
            // MaxLength becomes 40 when the text starts with 0x and 20 otherwise. Below two
            // characters the previous limit stays.
            int lenght;
            String str;
            str = Utilites.SmartSubStringConv(txt_FailMsg.Text);
            // The text is reassigned only when SmartSubStringConv changes its length, and the
            // caret is then moved to the end.
            if (str.Length != txt_FailMsg.Text.Length)
            {
                txt_FailMsg.Text = str;
                txt_FailMsg.Select(txt_FailMsg.TextLength, 0);
            }
            if (txt_FailMsg.Text.Length < 2)
                return;
            if (txt_FailMsg.Text.Substring(0, 2) == "0x")
                lenght=40;
            else
                lenght=20;
            txt_FailMsg.MaxLength = lenght;
        }
         
        //按下键时如果输入的十六进制，则设置txt_FailMsg为语义检测网络方式
        private void txt_FailMsg_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace passes untouched. For any other key, the text is reassigned and the caret
            // moved to the end first, so the pending character is inserted at the end.
            int lenght;                     //最大字符串长度
            String str;                     //txt_FailMsg
            byte flag;
            if (e.KeyChar == 8)                      //退格键键值为8
                return;
            
            str = Utilites.SmartSubStringConv(txt_FailMsg.Text);
            txt_FailMsg.Text = str;
            txt_FailMsg.Select(txt_FailMsg.TextLength, 0);
            txt_FailMsg.Focus();

            // With fewer than two characters every key is accepted; from two characters on, the
            // filter below applies.
            if (txt_FailMsg.Text.Length < 2)                             //txt_FailMsg 的数据个数小于2
                return;
            flag = (byte)cmb_Failure_msg_type.SelectedIndex;
            if (txt_FailMsg.Text.Substring(0, 2) == "0x")                //文本首字符串为'0x'
                lenght = 40;
            else
                lenght = 20;
            txt_FailMsg.MaxLength = lenght;
            
            //判断输入的类型是否合要求。
            if (e.KeyChar <= '9' && e.KeyChar >= '0')
                return;
            // A hex letter passes only if the text plus the key ends with 0x or 0X followed by hex
            // digits. With "0x1", typing F passes; with "ab", typing c is blocked. A passing
            // letter switches the type combo from index 1 to index 0. Digits always pass, and
            // every other key is blocked.
            if ((e.KeyChar <= 'f' && e.KeyChar >= 'a' || e.KeyChar <= 'F' && e.KeyChar >= 'A' || e.KeyChar==8))
            {
                str = txt_FailMsg.Text;
                str = str + e.KeyChar;
                if (Regex.IsMatch(str, @"0[xX]([a-fA-F0-9])*$"))
                {
                    if (flag==1)
                    {
                        cmb_Failure_msg_type.SelectedIndex = 0;
                    }
                }
                else
                {
                    e.Handled = true;
                }
                return;
            }
            e.Handled = true;
        }
         
        //文字改变时调整txt_FailMsg最大长度
        private void cmb_Failure_msg_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only MaxLength is recomputed, from the 0x prefix; the selected type itself does not
            // change the limit.
            int lenght;
            if (txt_FailMsg.Text.StartsWith("0x", StringComparison.Ordinal))
                lenght = 40;
            else
                lenght = 20;
            txt_FailMsg.MaxLength = lenght;
        }

        /// <summary>
        /// Container that owns toolTip1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gb_basisSet;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cb_dhcp;
        private System.Windows.Forms.TextBox txb_XCOM_PORT;
        private System.Windows.Forms.TextBox txb_DNS;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txb_modName;
        private System.Windows.Forms.TextBox txb_MACAddr;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txb_Gateway;
        private System.Windows.Forms.TextBox txb_NetMask;
        private System.Windows.Forms.ComboBox cmb_IpaddrType;
        private System.Windows.Forms.TextBox txb_StaticIP;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown num_PackLenght;
        private System.Windows.Forms.NumericUpDown num_PackTime;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txb_RemoteIp;
        private System.Windows.Forms.ComboBox cmb_Stopbit;
        private System.Windows.Forms.ComboBox cmb_WorkType;
        private System.Windows.Forms.ComboBox cmb_CheckBit;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmb_DataBit;
        private System.Windows.Forms.TextBox txb_RemotePort;
        private System.Windows.Forms.TextBox txb_NetPort;
        private System.Windows.Forms.CheckBox cb_Localort;
        private System.Windows.Forms.CheckBox cb_DNS;
        private System.Windows.Forms.Button btn_Encrypt;
        private System.Windows.Forms.ComboBox cmb_Baudrate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txb_GloudPort;
        private System.Windows.Forms.TextBox txb_ATKPW;
        private System.Windows.Forms.TextBox txb_GoludDomain;
        private System.Windows.Forms.TextBox txb_BELMEZADevID;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.CheckBox cb_GloudLinkEn;
        private System.Windows.Forms.Button btn_GenerateFile;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox cb_echo;
        private System.Windows.Forms.Button btn_LoadFile;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txb_UDP_IGMP_IPinfo;
        private System.Windows.Forms.TextBox txb_udp_igmp_port;
        private System.Windows.Forms.GroupBox gb_failule;
        private System.Windows.Forms.ComboBox cmb_Failure_msg_type;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox cb_Failmsg;
        private System.Windows.Forms.TextBox txt_FailMsg;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places every control directly on the form rather than inside the group boxes, then sends
        /// the boxes to the back so they stay behind the controls. It also wires the button,
        /// fail-message and Load handlers, and fills the baud and IP-type lists from controlValue.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gb_basisSet = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cb_dhcp = new System.Windows.Forms.CheckBox();
            this.txb_XCOM_PORT = new System.Windows.Forms.TextBox();
            this.txb_DNS = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txb_modName = new System.Windows.Forms.TextBox();
            this.txb_MACAddr = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.txb_Gateway = new System.Windows.Forms.TextBox();
            this.txb_NetMask = new System.Windows.Forms.TextBox();
            this.cmb_IpaddrType = new System.Windows.Forms.ComboBox();
            this.txb_StaticIP = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.num_PackLenght = new System.Windows.Forms.NumericUpDown();
            this.num_PackTime = new System.Windows.Forms.NumericUpDown();
            this.label40 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txb_RemoteIp = new System.Windows.Forms.TextBox();
            this.cmb_Stopbit = new System.Windows.Forms.ComboBox();
            this.cmb_WorkType = new System.Windows.Forms.ComboBox();
            this.cmb_CheckBit = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmb_DataBit = new System.Windows.Forms.ComboBox();
            this.txb_RemotePort = new System.Windows.Forms.TextBox();
            this.txb_NetPort = new System.Windows.Forms.TextBox();
            this.cb_Localort = new System.Windows.Forms.CheckBox();
            this.cb_DNS = new System.Windows.Forms.CheckBox();
            this.btn_Encrypt = new System.Windows.Forms.Button();
            this.cmb_Baudrate = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txb_GloudPort = new System.Windows.Forms.TextBox();
            this.txb_ATKPW = new System.Windows.Forms.TextBox();
            this.txb_GoludDomain = new System.Windows.Forms.TextBox();
            this.txb_BELMEZADevID = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.cb_GloudLinkEn = new System.Windows.Forms.CheckBox();
            this.btn_GenerateFile = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cb_echo = new System.Windows.Forms.CheckBox();
            this.btn_LoadFile = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.txb_UDP_IGMP_IPinfo = new System.Windows.Forms.TextBox();
            this.txb_udp_igmp_port = new System.Windows.Forms.TextBox();
            this.gb_failule = new System.Windows.Forms.GroupBox();
            this.cmb_Failure_msg_type = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cb_Failmsg = new System.Windows.Forms.CheckBox();
            this.txt_FailMsg = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.num_PackLenght)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_PackTime)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_basisSet
            // 
            this.gb_basisSet.Location = new System.Drawing.Point(12, 8);
            this.gb_basisSet.Name = "gb_basisSet";
            this.gb_basisSet.Size = new System.Drawing.Size(370, 252);
            this.gb_basisSet.TabIndex = 1;
            this.gb_basisSet.TabStop = false;
            this.gb_basisSet.Text = "基本设置";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "MAC地址：";
            // 
            // txb_MACAddr
            // 
            this.txb_MACAddr.Location = new System.Drawing.Point(110, 30);
            this.txb_MACAddr.Name = "txb_MACAddr";
            this.txb_MACAddr.Size = new System.Drawing.Size(150, 21);
            this.txb_MACAddr.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "模块名称：";
            // 
            // txb_modName
            // 
            this.txb_modName.Location = new System.Drawing.Point(110, 57);
            this.txb_modName.Name = "txb_modName";
            this.txb_modName.Size = new System.Drawing.Size(150, 21);
            this.txb_modName.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "IP获取方式：";
            // 
            // cmb_IpaddrType
            // 
            this.cmb_IpaddrType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_IpaddrType.FormattingEnabled = true;
            this.cmb_IpaddrType.Items.AddRange(controlValue.cmbIpaddreType.ToArray());
            this.cmb_IpaddrType.Location = new System.Drawing.Point(110, 84);
            this.cmb_IpaddrType.Name = "cmb_IpaddrType";
            this.cmb_IpaddrType.Size = new System.Drawing.Size(100, 20);
            this.cmb_IpaddrType.TabIndex = 7;
            // 
            // cb_dhcp
            // 
            this.cb_dhcp.AutoSize = true;
            this.cb_dhcp.Location = new System.Drawing.Point(225, 86);
            this.cb_dhcp.Name = "cb_dhcp";
            this.cb_dhcp.Size = new System.Drawing.Size(60, 16);
            this.cb_dhcp.TabIndex = 8;
            this.cb_dhcp.Text = "DHCP";
            this.cb_dhcp.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "静态IP：";
            // 
            // txb_StaticIP
            // 
            this.txb_StaticIP.Location = new System.Drawing.Point(110, 111);
            this.txb_StaticIP.Name = "txb_StaticIP";
            this.txb_StaticIP.Size = new System.Drawing.Size(150, 21);
            this.txb_StaticIP.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 141);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "子网掩码：";
            // 
            // txb_NetMask
            // 
            this.txb_NetMask.Location = new System.Drawing.Point(110, 138);
            this.txb_NetMask.Name = "txb_NetMask";
            this.txb_NetMask.Size = new System.Drawing.Size(150, 21);
            this.txb_NetMask.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(270, 141);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 13;
            this.label8.Text = "(DHCP时不用)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 168);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "网关：";
            // 
            // txb_Gateway
            // 
            this.txb_Gateway.Location = new System.Drawing.Point(110, 165);
            this.txb_Gateway.Name = "txb_Gateway";
            this.txb_Gateway.Size = new System.Drawing.Size(150, 21);
            this.txb_Gateway.TabIndex = 15;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(24, 195);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 12);
            this.label20.TabIndex = 16;
            this.label20.Text = "DNS服务器：";
            // 
            // txb_DNS
            // 
            this.txb_DNS.Location = new System.Drawing.Point(110, 192);
            this.txb_DNS.Name = "txb_DNS";
            this.txb_DNS.Size = new System.Drawing.Size(150, 21);
            this.txb_DNS.TabIndex = 17;
            // 
            // cb_DNS
            // 
            this.cb_DNS.AutoSize = true;
            this.cb_DNS.Location = new System.Drawing.Point(270, 194);
            this.cb_DNS.Name = "cb_DNS";
            this.cb_DNS.Size = new System.Drawing.Size(60, 16);
            this.cb_DNS.TabIndex = 18;
            this.cb_DNS.Text = "启用DNS";
            this.cb_DNS.UseVisualStyleBackColor = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(24, 222);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(65, 12);
            this.label38.TabIndex = 19;
            this.label38.Text = "WEB端口：";
            // 
            // txb_XCOM_PORT
            // 
            this.txb_XCOM_PORT.Location = new System.Drawing.Point(110, 219);
            this.txb_XCOM_PORT.Name = "txb_XCOM_PORT";
            this.txb_XCOM_PORT.Size = new System.Drawing.Size(80, 21);
            this.txb_XCOM_PORT.TabIndex = 20;
            this.txb_XCOM_PORT.Text = "80";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(12, 268);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(370, 160);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "云连接";
            // 
            // cb_GloudLinkEn
            // 
            this.cb_GloudLinkEn.AutoSize = true;
            this.cb_GloudLinkEn.Location = new System.Drawing.Point(24, 290);
            this.cb_GloudLinkEn.Name = "cb_GloudLinkEn";
            this.cb_GloudLinkEn.Size = new System.Drawing.Size(60, 16);
            this.cb_GloudLinkEn.TabIndex = 22;
            this.cb_GloudLinkEn.Text = "启用云连接";
            this.cb_GloudLinkEn.UseVisualStyleBackColor = true;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(24, 315);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(65, 12);
            this.label34.TabIndex = 23;
            this.label34.Text = "域名：";
            // 
            // txb_GoludDomain
            // 
            this.txb_GoludDomain.Location = new System.Drawing.Point(110, 312);
            this.txb_GoludDomain.Name = "txb_GoludDomain";
            this.txb_GoludDomain.Size = new System.Drawing.Size(240, 21);
            this.txb_GoludDomain.TabIndex = 24;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(24, 342);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(65, 12);
            this.label35.TabIndex = 25;
            this.label35.Text = "端口：";
            // 
            // txb_GloudPort
            // 
            this.txb_GloudPort.Location = new System.Drawing.Point(110, 339);
            this.txb_GloudPort.Name = "txb_GloudPort";
            this.txb_GloudPort.Size = new System.Drawing.Size(80, 21);
            this.txb_GloudPort.TabIndex = 26;
            this.txb_GloudPort.Text = "59666";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(24, 369);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(65, 12);
            this.label36.TabIndex = 27;
            this.label36.Text = "设备ID：";
            // 
            // txb_BELMEZADevID
            // 
            this.txb_BELMEZADevID.Location = new System.Drawing.Point(110, 366);
            this.txb_BELMEZADevID.Name = "txb_BELMEZADevID";
            this.txb_BELMEZADevID.Size = new System.Drawing.Size(240, 21);
            this.txb_BELMEZADevID.TabIndex = 28;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(24, 396);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(65, 12);
            this.label37.TabIndex = 29;
            this.label37.Text = "密码：";
            // 
            // txb_ATKPW
            // 
            this.txb_ATKPW.Location = new System.Drawing.Point(110, 393);
            this.txb_ATKPW.Name = "txb_ATKPW";
            this.txb_ATKPW.Size = new System.Drawing.Size(240, 21);
            this.txb_ATKPW.TabIndex = 30;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(392, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(370, 305);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "工作模式与串口";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(404, 33);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 32;
            this.label12.Text = "工作模式：";
            // 
            // cmb_WorkType
            // 
            this.cmb_WorkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_WorkType.FormattingEnabled = true;
            this.cmb_WorkType.Items.AddRange(new object[] {
            "UDP服务器",
            "UDP客户端",
            "TCP服务器",
            "TCP客户端",
            "BELMEZA云",
            "HTTPD客户端",
            "MQTT OneNET",
            "MQTT 阿里云",
            "MQTT 百度云",
            "UDP组播"});
            this.cmb_WorkType.Location = new System.Drawing.Point(490, 30);
            this.cmb_WorkType.Name = "cmb_WorkType";
            this.cmb_WorkType.Size = new System.Drawing.Size(200, 20);
            this.cmb_WorkType.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(404, 60);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 34;
            this.label13.Text = "远程IP：";
            // 
            // txb_RemoteIp
            // 
            this.txb_RemoteIp.Location = new System.Drawing.Point(490, 57);
            this.txb_RemoteIp.Name = "txb_RemoteIp";
            this.txb_RemoteIp.Size = new System.Drawing.Size(150, 21);
            this.txb_RemoteIp.TabIndex = 35;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(404, 87);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 36;
            this.label14.Text = "远程端口：";
            // 
            // txb_RemotePort
            // 
            this.txb_RemotePort.Location = new System.Drawing.Point(490, 84);
            this.txb_RemotePort.Name = "txb_RemotePort";
            this.txb_RemotePort.Size = new System.Drawing.Size(80, 21);
            this.txb_RemotePort.TabIndex = 37;
            this.txb_RemotePort.Text = "8080";
            // 
            // cb_echo
            // 
            this.cb_echo.AutoSize = true;
            this.cb_echo.Location = new System.Drawing.Point(600, 86);
            this.cb_echo.Name = "cb_echo";
            this.cb_echo.Size = new System.Drawing.Size(60, 16);
            this.cb_echo.TabIndex = 38;
            this.cb_echo.Text = "回显";
            this.cb_echo.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(404, 114);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 39;
            this.label15.Text = "本地端口：";
            // 
            // txb_NetPort
            // 
            this.txb_NetPort.Location = new System.Drawing.Point(490, 111);
            this.txb_NetPort.Name = "txb_NetPort";
            this.txb_NetPort.Size = new System.Drawing.Size(80, 21);
            this.txb_NetPort.TabIndex = 40;
            this.txb_NetPort.Text = "8080";
            // 
            // cb_Localort
            // 
            this.cb_Localort.AutoSize = true;
            this.cb_Localort.Location = new System.Drawing.Point(600, 113);
            this.cb_Localort.Name = "cb_Localort";
            this.cb_Localort.Size = new System.Drawing.Size(60, 16);
            this.cb_Localort.TabIndex = 41;
            this.cb_Localort.Text = "使用本地端口";
            this.cb_Localort.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(404, 141);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(65, 12);
            this.label21.TabIndex = 42;
            this.label21.Text = "组播IP：";
            // 
            // txb_UDP_IGMP_IPinfo
            // 
            this.txb_UDP_IGMP_IPinfo.Location = new System.Drawing.Point(490, 138);
            this.txb_UDP_IGMP_IPinfo.Name = "txb_UDP_IGMP_IPinfo";
            this.txb_UDP_IGMP_IPinfo.Size = new System.Drawing.Size(150, 21);
            this.txb_UDP_IGMP_IPinfo.TabIndex = 43;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(404, 168);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(65, 12);
            this.label22.TabIndex = 44;
            this.label22.Text = "组播端口：";
            // 
            // txb_udp_igmp_port
            // 
            this.txb_udp_igmp_port.Location = new System.Drawing.Point(490, 165);
            this.txb_udp_igmp_port.Name = "txb_udp_igmp_port";
            this.txb_udp_igmp_port.Size = new System.Drawing.Size(80, 21);
            this.txb_udp_igmp_port.TabIndex = 45;
            this.txb_udp_igmp_port.Text = "5000";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(580, 168);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(65, 12);
            this.label23.TabIndex = 46;
            this.label23.Text = "(UDP组播模式)";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(404, 195);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 12);
            this.label16.TabIndex = 47;
            this.label16.Text = "波特率：";
            // 
            // cmb_Baudrate
            // 
            this.cmb_Baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Baudrate.FormattingEnabled = true;
            this.cmb_Baudrate.Items.AddRange(controlValue.cmbBaudrates.ToArray());
            this.cmb_Baudrate.Location = new System.Drawing.Point(490, 192);
            this.cmb_Baudrate.Name = "cmb_Baudrate";
            this.cmb_Baudrate.Size = new System.Drawing.Size(100, 20);
            this.cmb_Baudrate.TabIndex = 48;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(404, 222);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 49;
            this.label17.Text = "数据位：";
            // 
            // cmb_DataBit
            // 
            this.cmb_DataBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_DataBit.FormattingEnabled = true;
            this.cmb_DataBit.Items.AddRange(new object[] {
            "8",
            "9"});
            this.cmb_DataBit.Location = new System.Drawing.Point(490, 219);
            this.cmb_DataBit.Name = "cmb_DataBit";
            this.cmb_DataBit.Size = new System.Drawing.Size(60, 20);
            this.cmb_DataBit.TabIndex = 50;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(570, 222);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(65, 12);
            this.label18.TabIndex = 51;
            this.label18.Text = "停止位：";
            // 
            // cmb_Stopbit
            // 
            this.cmb_Stopbit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Stopbit.FormattingEnabled = true;
            this.cmb_Stopbit.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cmb_Stopbit.Location = new System.Drawing.Point(630, 219);
            this.cmb_Stopbit.Name = "cmb_Stopbit";
            this.cmb_Stopbit.Size = new System.Drawing.Size(60, 20);
            this.cmb_Stopbit.TabIndex = 52;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(404, 249);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 12);
            this.label19.TabIndex = 53;
            this.label19.Text = "校验位：";
            // 
            // cmb_CheckBit
            // 
            this.cmb_CheckBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_CheckBit.FormattingEnabled = true;
            this.cmb_CheckBit.Items.AddRange(new object[] {
            "无",
            "偶校验",
            "奇校验"});
            this.cmb_CheckBit.Location = new System.Drawing.Point(490, 246);
            this.cmb_CheckBit.Name = "cmb_CheckBit";
            this.cmb_CheckBit.Size = new System.Drawing.Size(60, 20);
            this.cmb_CheckBit.TabIndex = 54;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(404, 276);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(65, 12);
            this.label39.TabIndex = 55;
            this.label39.Text = "组包时间：";
            // 
            // num_PackTime
            // 
            this.num_PackTime.Location = new System.Drawing.Point(490, 273);
            this.num_PackTime.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.num_PackTime.Name = "num_PackTime";
            this.num_PackTime.Size = new System.Drawing.Size(60, 21);
            this.num_PackTime.TabIndex = 56;
            this.num_PackTime.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(555, 276);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(65, 12);
            this.label41.TabIndex = 57;
            this.label41.Text = "ms";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(590, 276);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(65, 12);
            this.label40.TabIndex = 58;
            this.label40.Text = "组包长度：";
            // 
            // num_PackLenght
            // 
            this.num_PackLenght.Location = new System.Drawing.Point(660, 273);
            this.num_PackLenght.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.num_PackLenght.Name = "num_PackLenght";
            this.num_PackLenght.Size = new System.Drawing.Size(60, 21);
            this.num_PackLenght.TabIndex = 59;
            this.num_PackLenght.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(725, 276);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(65, 12);
            this.label42.TabIndex = 60;
            this.label42.Text = "字节";
            // 
            // gb_failule
            // 
            this.gb_failule.Location = new System.Drawing.Point(392, 320);
            this.gb_failule.Name = "gb_failule";
            this.gb_failule.Size = new System.Drawing.Size(370, 108);
            this.gb_failule.TabIndex = 61;
            this.gb_failule.TabStop = false;
            this.gb_failule.Text = "故障信息";
            // 
            // cb_Failmsg
            // 
            this.cb_Failmsg.AutoSize = true;
            this.cb_Failmsg.Location = new System.Drawing.Point(404, 342);
            this.cb_Failmsg.Name = "cb_Failmsg";
            this.cb_Failmsg.Size = new System.Drawing.Size(60, 16);
            this.cb_Failmsg.TabIndex = 62;
            this.cb_Failmsg.Text = "启用故障信息";
            this.cb_Failmsg.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(540, 343);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 63;
            this.label9.Text = "类型：";
            // 
            // cmb_Failure_msg_type
            // 
            this.cmb_Failure_msg_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Failure_msg_type.FormattingEnabled = true;
            this.cmb_Failure_msg_type.Items.AddRange(new object[] {
            "十六进制",
            "文本"});
            this.cmb_Failure_msg_type.Location = new System.Drawing.Point(590, 340);
            this.cmb_Failure_msg_type.Name = "cmb_Failure_msg_type";
            this.cmb_Failure_msg_type.Size = new System.Drawing.Size(100, 20);
            this.cmb_Failure_msg_type.TabIndex = 64;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(404, 370);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 65;
            this.label7.Text = "信息：";
            // 
            // txt_FailMsg
            // 
            this.txt_FailMsg.Location = new System.Drawing.Point(490, 367);
            this.txt_FailMsg.Name = "txt_FailMsg";
            this.txt_FailMsg.Size = new System.Drawing.Size(250, 21);
            this.txt_FailMsg.TabIndex = 66;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(490, 397);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 67;
            this.label11.Text = "(0x开头为十六进制)";
            // 
            // btn_GenerateFile
            // 
            this.btn_GenerateFile.Location = new System.Drawing.Point(392, 438);
            this.btn_GenerateFile.Name = "btn_GenerateFile";
            this.btn_GenerateFile.Size = new System.Drawing.Size(110, 28);
            this.btn_GenerateFile.TabIndex = 68;
            this.btn_GenerateFile.Text = "生成文件";
            this.btn_GenerateFile.UseVisualStyleBackColor = true;
            // 
            // btn_LoadFile
            // 
            this.btn_LoadFile.Location = new System.Drawing.Point(512, 438);
            this.btn_LoadFile.Name = "btn_LoadFile";
            this.btn_LoadFile.Size = new System.Drawing.Size(110, 28);
            this.btn_LoadFile.TabIndex = 69;
            this.btn_LoadFile.Text = "载入文件";
            this.btn_LoadFile.UseVisualStyleBackColor = true;
            // 
            // btn_Encrypt
            // 
            this.btn_Encrypt.Location = new System.Drawing.Point(632, 438);
            this.btn_Encrypt.Name = "btn_Encrypt";
            this.btn_Encrypt.Size = new System.Drawing.Size(130, 28);
            this.btn_Encrypt.TabIndex = 70;
            this.btn_Encrypt.Text = "加密Flash映射";
            this.btn_Encrypt.UseVisualStyleBackColor = true;
            this.btn_Encrypt.Click += new System.EventHandler(this.btn_Encrypt_Click);
            // 
            // cmb_Failure_msg_type
            // 
            this.cmb_Failure_msg_type.SelectedIndexChanged += new System.EventHandler(this.cmb_Failure_msg_type_SelectedIndexChanged);
            // 
            // txt_FailMsg
            // 
            this.txt_FailMsg.TextChanged += new System.EventHandler(this.txt_FailMsg_TextChanged);
            this.txt_FailMsg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_FailMsg_KeyPress);
            // 
            // btn_GenerateFile
            // 
            this.btn_GenerateFile.Click += new System.EventHandler(this.btn_GenerateFile_Click);
            // 
            // btn_LoadFile
            // 
            this.btn_LoadFile.Click += new System.EventHandler(this.btn_LoadFile_Click);
            // 
            // FactoryConfigFile
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.gb_basisSet, this.label5, this.cb_dhcp, this.txb_XCOM_PORT, this.txb_DNS, this.label20,
                this.txb_modName, this.txb_MACAddr, this.label38, this.txb_Gateway, this.txb_NetMask,
                this.cmb_IpaddrType, this.txb_StaticIP, this.label6, this.label4, this.label3, this.label2,
                this.label1, this.groupBox1, this.num_PackLenght, this.num_PackTime, this.label40, this.label39,
                this.label19, this.label15, this.txb_RemoteIp, this.cmb_Stopbit, this.cmb_WorkType,
                this.cmb_CheckBit, this.label18, this.label17, this.label16, this.label14, this.label42,
                this.label41, this.label13, this.label12, this.cmb_DataBit, this.txb_RemotePort,
                this.txb_NetPort, this.cb_Localort, this.cmb_Baudrate, this.groupBox2, this.txb_GloudPort,
                this.txb_ATKPW, this.txb_GoludDomain, this.txb_BELMEZADevID, this.label36, this.label35,
                this.label37, this.label34, this.cb_GloudLinkEn, this.btn_GenerateFile, this.label8,
                this.label11, this.cb_echo, this.btn_LoadFile, this.label23, this.label22, this.label21,
                this.txb_UDP_IGMP_IPinfo, this.txb_udp_igmp_port, this.gb_failule, this.cmb_Failure_msg_type,
                this.label9, this.cb_Failmsg, this.txt_FailMsg, this.label7 });
            this.Controls.Add(this.cb_DNS);
            this.Controls.Add(this.btn_Encrypt);
            this.gb_basisSet.SendToBack();
            this.groupBox1.SendToBack();
            this.groupBox2.SendToBack();
            this.gb_failule.SendToBack();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(775, 478);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "出厂配置文件";
            this.Name = "FactoryConfigFile";
            this.Load += new System.EventHandler(this.FactoryConfigFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num_PackLenght)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_PackTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}
