/*
 * Declares the enums and packed structures for a TTL-to-Ethernet test tool; the structures mirror
 * a fixed byte layout of module information and carry no behaviour. Every struct uses sequential
 * layout with Pack = 1, so field offsets follow declaration order with no padding bytes, and
 * nested structs are laid out inline.
 */
using System;

using System.IO.Ports;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace TTL2ETHTest
{
    public enum ConnType
    {
        Com,
        Net,
        /// <summary>
        /// An alias for Com: both names share the value 0.
        /// </summary>
        SerialPort = Com,
    }

    /// <summary>
    /// Byte-backed, so each value fits in one byte; with no explicit values they run 0 through 9 in
    /// declaration order.
    /// </summary>
    enum NetMod : byte
    {
        EHT_UDP_SERVER,
        EHT_UDP_CLIENT,
        EHT_TCP_SERVER,
        EHT_TCP_CLIENT,
        EHT_BELMEZA_CLOUD,
        EHT_HTTPD_CLIENT,
        EHT_BELMEZA_MQTT_ONENET,
        EHT_BELMEZA_MQTT_ALIYUN,
        EHT_BELMEZA_MQTT_BAIDU,
        EHT_BELMEZA_UDP_IGMP,
    };

    /// <summary>
    /// An IPv4 address as four bytes, most significant first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct IPAddr
    {
        public byte IP0;
        public byte IP1;
        public byte IP2;
        public byte IP3;
    };

    /// <summary>
    /// A MAC address as six bytes, in the order it is written.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct MacAddr
    {
        public byte MAC0;
        public byte MAC1;
        public byte MAC2;
        public byte MAC3;
        public byte MAC4;
        public byte MAC5;
    };

    /// <summary>
    /// With Pack = 1 this is 26 bytes: six MAC bytes followed by five four-byte addresses.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct IPinfo
    {
        public MacAddr g_MAC_ADDR;
        public IPAddr g_static_Local_IP;
        public IPAddr g_connet_IP;
        public IPAddr g_netMask;
        public IPAddr g_gateway_IP;
        public IPAddr g_DNSserver_IP;
    };

    /// <summary>
    /// Two single-byte fields, so the structure occupies exactly 2 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct ModulCfg
    {
        public byte Mark;
        public byte NET_cfg;
    };

    /// <summary>
    /// Four 32-bit fields, 16 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct USART_Cfg
    {
        public UInt32 com_bps;
        public UInt32 com_paritycfg;
        public UInt32 com_wlen;
        public UInt32 com_stblen;
    };

    /// <summary>
    /// Adding up the fields with no padding gives 730 bytes. Each byte array is marshalled inline
    /// as a block of exactly SizeConst bytes, and the arrays are null until assigned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct TTL2ETH_INFO
    {
        public UInt32 Current_BootLoader;
        public UInt32 Current_APP;
        public USART_Cfg USART0_CfgVal;
        public IPinfo TTL2ETH_IPinfo;
        public ModulCfg TTL2ETH_Settings;
        public UInt32 LocalPort;
        public UInt32 RemotePort;
        public UInt32 PCconfigPort;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public byte[] DomainName_addr;
        public UInt32 CloudPort;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] ATKyunDevID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] BELMEZALinkPwd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] ModulSoftVer;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] ModuName;
        public byte configed;
        public byte fneedUPdate;
        public Int32 uPack_Len;
        public Int32 uPack_time;
        public byte f_ModReady;
        public IPAddr UDP_IGMP_IPinfo;
        public Int32 udp_igmp_port;
        public byte Failure_msg_len;
        public byte Failure_msg_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] Failure_msg;
        public byte Reserved0;
        public byte Reserved1;
    };
}
namespace TTL2ETHTest
{
    public enum TCPType
    {
        TCPServer,
        TCPClient,
        UDP,
        UDPGroup
    }

    public enum LanguageType
    {
        Chinese,
        English,
        ChingeseX
    }

    /// <summary>
    /// The values are set explicitly, so _OK is 0 and is therefore the default value of this type.
    /// </summary>
    public enum protocalState
    {
        _OK = 0,
        _CRC16ERROR = 100,
        _ERROR = 200,
        _TimeOut = 300,
    }
}
