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

namespace TTL2ETHTest
{
    public class FactoryConfigFile : Form
    {
        FactoryConfig.Enrciption enrciption;
        Encoding encoding;
        public FactoryConfigFile()
        {
            enrciption = new FactoryConfig.Enrciption();
            encoding=Encoding.Default;

            InitializeComponent();
        }

        //保存文件函数
        private void btn_GenerateFile_Click(object sender, EventArgs e)
        {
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
            // Six parts are required, separated by '-' or ':'. Each part is then parsed as hex
            // into one byte, and Convert throws on a part that is not valid hex or is above FF.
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
            info.FlagA.MarkNetCfg=GetMarkOrNET_cfg();
            //IP-->Net_Infor.EN_DHCP   1:DHCP     0:静态
            info.FlagA.EN_DHCP = (Byte)(cb_dhcp.Checked ? 1 : 0);
            //模块名称
            info.moudule_name = PackStr(txb_modName.Text, 16);
            //IP地址
            items = Regex.Split(txb_StaticIP.Text, @"\.");
            // No count check is made on the IP parts. Fewer than four dot-separated parts throws
            // IndexOutOfRange, and a part above 255 throws OverflowException.
            info.IP1 = Convert.ToByte(items[0]);
            info.IP2 = Convert.ToByte(items[1]);
            info.IP3 = Convert.ToByte(items[2]);
            info.IP4 = Convert.ToByte(items[3]);

            //子码
            if (cb_dhcp.Checked==false)
            {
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
            info.RemotePORT = PackStr(txb_RemoteIp.Text, 16);
            //远程端口  
            info.Remote_Port1 = (byte)(Convert.ToInt16(txb_RemotePort.Text) >>8);
            info.Remote_Port2 = (byte)(Convert.ToInt16(txb_RemotePort.Text) );
            //使用本地端口
            info.LOCAL_EN = Convert.ToByte(cb_Localort.Checked);
            //本地端口
            info.Local_Port1 = (byte)(Convert.ToInt16(txb_NetPort.Text) >> 8);
            info.Local_Port2 = (byte)(Convert.ToInt16(txb_NetPort.Text) );
            //回显功能
            info.echo = Convert.ToByte(cb_echo.Checked);
            //UDP IGMP Port
            info.UDP_IGMP_Port1 = (byte)(Convert.ToInt16(txb_udp_igmp_port.Text)>>8);
            info.UDP_IGMP_Port2 = (byte)Convert.ToInt16(txb_udp_igmp_port.Text);
            //ccntron
            info.CCNTron = 0x00;
            //串口波特率
            info.Serpalg = Convert.ToByte(cmb_Baudrate.SelectedIndex);
            //串口数据位
            info.serDataBit = Convert.ToByte(cmb_DataBit.Text);
            //串口停止位
            info.serStopBit = Convert.ToByte(cmb_Stopbit.Text);
            //校验位
            info.serCheckBit = Convert.ToByte(cmb_CheckBit.SelectedIndex);
            // This field is fixed at zero, and ShowPar never reads it back.
            info.Serial_Mode = 0x00;
            //组包时间
            info.PackTime = (byte)num_PackTime.Value;
            //组包长度
            info.PacketLenght = Convert.ToByte(num_PackLenght.Text);
            //WEB Port
            info.WEB_Port1 = (byte)(Convert.ToInt16(txb_XCOM_PORT.Text)>>8);
            info.WEB_Port2 = (byte) Convert.ToInt16(txb_XCOM_PORT.Text);
            //ATKENable
            info.BELMEZAEn = Convert.ToByte(cb_GloudLinkEn.Checked);
            //BELMEZA Domain
            info.BELMEZA_Domain = PackStr(txb_GoludDomain.Text, 32);
            //BELMEZAPort
            info.BELMEZAPort1 = (byte)(Convert.ToInt16(txb_GloudPort.Text) >>8);
            info.BELMEZAPort2 = (byte)Convert.ToInt16(txb_GloudPort.Text) ;
            //BELMEZA Device ID
            info.BELMEZA_Device_ID = PackStr(txb_BELMEZADevID.Text, 32);
            //BELMEZA Password
            info.BELMEZA_Password = PackStr(txb_ATKPW.Text, 32);

            //校验解析
            long sum = 0;//用来计算校验码的和
            buffer = StructToBytes(info);
            int i;
            // The checksum sums every byte from index 2 up to but not including the last one, so
            // the header byte at 0 and one more leading byte are left out, and so is the tail byte
            // that will hold the result. The tail is still zero at this point, so the sum covers
            // only the fields above. ShowPar must use the same range for a loaded file to pass.
            for (i = 2; i < buffer.Length - 1; i++)
            {
                sum += buffer[i];
            }
            // The two's complement of the low byte makes all covered bytes plus the tail add up to
            // zero mod 256. For example, if the covered bytes sum to 0x1234, the low byte 0x34
            // gives a tail of 0xCC.
            sum = (~sum + 1) & 0xff;
            info.tail = Convert.ToByte(sum);
            //保存
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.Filter = "配置文件|*.BELMEZA";
            String FileDir ="";
            if (sfd.ShowDialog() == DialogResult.OK)
                FileDir = sfd.FileName;
            else
                return;
            DES mydes = new DES();
            // The struct is serialized again because the tail was set after the first
            // serialization. The first buffer still holds a zero tail.
            buffer=StructToBytes(info);
            // The file drops only the leading header byte. The loader puts 0x55 back at index 0
            // and writes 0xaa into the final byte of a buffer two bytes longer than the decrypted
            // data. For a round trip to restore the same layout, the 3DES output must decrypt to
            // exactly these length-1 bytes.
            byte[] new_buffer = new byte[buffer.Length-1];
            Array.Copy(buffer,1,new_buffer,0,new_buffer.Length);
            byte[] divice_buffer = mydes.encry_3DES(new_buffer);
            File.WriteAllBytes(FileDir, divice_buffer);
            MessageBox.Show("保存文件成功");
        }
        private byte GetMsgLeng()
        {
            // This packs a flag byte. Bit 0 is set for hex text that starts with "0x", bits 1-2
            // hold the message type index, and bits 3 and up hold the byte count rounded up. For
            // example, "0xABC" with type 1 gives 1 | 2 | (2<<3) = 0x13. A count of 32 or more
            // overflows the byte.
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
            // The result is a 24-byte block. Byte 0 is 0x80 for hex text or 0x40 for plain text,
            // ORed with the type index. Byte 1 is the length in two-character units, rounded up.
            // Bytes 2-21 hold the first 20 bytes of the text and bytes 22-23 stay zero.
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
            // Only the low 3 bits of the length are used, which allows at most 7 characters.
            // Substring throws when the buffer decodes to fewer characters than that.
            str = str.Substring(0, lenght & 0x07);
            return str;
        }
        public byte GetMarkOrNET_cfg()
        {
            // The value is 0x80 when the fail message is off and 0x40 when it is on.
            return (byte)(0x80 >> Convert.ToInt16(cb_Failmsg.Checked));
        }

        public void SetNetCfg(byte data)
        {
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
        /// The encoded text is truncated or zero-padded to exactly this many bytes. A text that
        /// fills the field completely is stored with no terminating zero.
        /// </summary>
        public byte[] PackStr(string str,int lenght)
        {
            byte[] ret = new byte[lenght];
            byte[] buffer = encoding.GetBytes(str);
            Array.Clear(ret,0,ret.Length);
            Array.Copy(buffer,0,ret,0,Math.Min(buffer.Length, lenght));
            return ret;
        }

        private void FactoryConfigFile_Load(object sender, EventArgs e)
        {
            // The code page comes from settings and replaces the system default used before Load.
            // PackStr and every decode must use the same encoding for names and accounts to read
            // back unchanged.
            encoding = Encoding.GetEncoding(Settings.Default.str_codePage);
        }

        private void btn_LoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "(配置文件)|*.BELMEZA";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            DES mydes = new DES();
            byte[] buffer = File.ReadAllBytes(ofd.FileName);
            //解密配置文件
            buffer=mydes.decry_3DES(buffer);
            //调出包头包尾
            byte[] Tmpbuffer = new byte[buffer.Length+2];
            Array.Copy(buffer,0,Tmpbuffer,1,buffer.Length);
            Tmpbuffer[0] = 0x55;
            Tmpbuffer[Tmpbuffer.Length-1] = 0xaa;
            //解封包并赋值
            ShowPar((TTL2ETH_INFO)BytesToStuct(Tmpbuffer,typeof(TTL2ETH_INFO)));
        }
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

            // A checksum mismatch only shows a warning. The fields are still loaded into the form
            // after it.
            if (sum != buffer[buffer.Length-1])
            {
                MessageBox.Show("解析被泄露，请检查文件是否已修改","提示");
            }
            // The version word checked here is 0xF1,0x00, but files written by this form carry
            // 0xF1,0x01 at line 44. A file generated here will therefore raise this prompt when it
            // is read back.
            if (obj.VerWordH != Convert.ToByte(0xF1)|| obj.VerWordL!=Convert.ToByte(0x00))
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
            txb_modName.Text = encoding.GetString(buffer);
            //IP地址txb_StaticIP
            txb_StaticIP.Text = String.Format("{0}.{1}.{2}.{3}", obj.IP1, obj.IP2, obj.IP3, obj.IP4);
            // Replace is given a literal string, not a regex. The text produced by the Format call
            // above never contains it, so this line leaves the value unchanged.
            txb_StaticIP.Text =txb_StaticIP.Text.Replace(@"\.{2,}", ".");//因为强制转换有时 '0'变为'\0',而ip规定为N<256 {0<N<10,0可无}
            //子网掩码
            txb_NetMask.Text = String.Format("{0}.{1}.{2}.{3}", obj.SubNetMask1, obj.SubNetMask2, obj.SubNetMask3, obj.SubNetMask4);
            txb_NetMask.Text = txb_NetMask.Text.Replace(@"\.{2,}", ".");
            //网关
            txb_Gateway.Text = String.Format("{0}.{1}.{2}.{3}", obj.Gateway1, obj.Gateway2, obj.Gateway3, obj.Gateway4);
            txb_Gateway.Text =txb_Gateway.Text.Replace(@"\.{2,}", ".");
            cb_DNS.Checked = Convert.ToBoolean(obj.DNS_E);
            //DNS IP
            txb_DNS.Text = String.Format("{0}.{1}.{2}.{3}", obj.DNS_IP1, obj.DNS_IP2, obj.DNS_IP3, obj.DNS_IP4);
            txb_DNS.Text = txb_DNS.Text.Replace(@"\.{2,}", ".");
            //模式类型
            cmb_WorkType.SelectedIndex=Convert.ToByte(obj.ProType);
            //远程ip
            txb_RemoteIp.Text = encoding.GetString(obj.RemotePORT).TrimEnd('\0');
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
            cmb_Baudrate.SelectedIndex = obj.Serpalg;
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
            // The domain field is decoded with all 32 bytes, including any zero padding, before it
            // is passed to SmartSubStringConv.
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
        private string ConverMac(byte[] data)
        {
           String buffer="";
           // Any length other than 6 returns an empty string. Otherwise the output is uppercase
           // hex with ':' separators, for example 00:1A:2B:3C:4D:5E.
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
            int lenght;
            String str;
            str = Utilites.SmartSubStringConv(txt_FailMsg.Text);
            // The text is written back only when the conversion changed its length, so setting
            // Text does not set off this handler again without end.
            if (str.Length != txt_FailMsg.Text.Length)
            {
                txt_FailMsg.Text = str;
                txt_FailMsg.Select(txt_FailMsg.TextLength, 0);
            }
            if (txt_FailMsg.Text.Length < 2)
                return;
            // Hex input starting with "0x" is allowed 40 characters, and plain text 20. Both fit
            // within the 20 data bytes of PackFailMsg.
            if (txt_FailMsg.Text.Substring(0, 2) == "0x")
                lenght=40;
            else
                lenght=20;
            txt_FailMsg.MaxLength = lenght;
        }
         
        //按下键时如果输入的十六进制，则设置txt_FailMsg为语义检测网络方式
        private void txt_FailMsg_KeyPress(object sender, KeyPressEventArgs e)
        {
            int lenght;                     //最大字符串长度
            String str;                     //txt_FailMsg
            byte flag;
            // Backspace passes through unchanged. Every other key first has the text normalized
            // and the caret moved to the end.
            if (e.KeyChar == 8)                      //退格键键值为8
                return;
            
            str = Utilites.SmartSubStringConv(txt_FailMsg.Text);
            txt_FailMsg.Text = str;
            txt_FailMsg.Select(txt_FailMsg.TextLength, 0);
            txt_FailMsg.Focus();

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
            if ((e.KeyChar <= 'f' && e.KeyChar >= 'a' || e.KeyChar <= 'F' && e.KeyChar >= 'A' || e.KeyChar==8))
            {
                str = txt_FailMsg.Text;
                str = str + (char)e.KeyChar;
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
            int lenght;
            if (txt_FailMsg.Text.StartsWith("0x", StringComparison.Ordinal))
                lenght = 40;
            else
                lenght = 20;
            txt_FailMsg.MaxLength = lenght;
        }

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
        private System.Windows.Forms.TextBox txb_Localort;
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
            this.txb_Localort = new System.Windows.Forms.TextBox();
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
                this.txb_NetPort, this.txb_Localort, this.cmb_Baudrate, this.groupBox2, this.txb_GloudPort,
                this.txb_ATKPW, this.txb_GoludDomain, this.txb_BELMEZADevID, this.label36, this.label35,
                this.label37, this.label34, this.cb_GloudLinkEn, this.btn_GenerateFile, this.label8,
                this.label11, this.cb_echo, this.btn_LoadFile, this.label23, this.label22, this.label21,
                this.txb_UDP_IGMP_IPinfo, this.txb_udp_igmp_port, this.gb_failule, this.cmb_Failure_msg_type,
                this.label9, this.cb_Failmsg, this.txt_FailMsg, this.label7 });
            this.Name = "FactoryConfigFile";
            this.Load += new System.EventHandler(this.FactoryConfigFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num_PackLenght)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_PackTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}
