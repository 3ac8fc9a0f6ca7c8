/*
 * Holds a flat set of string values that other code reads and writes by name. It does no parsing,
 * checking or conversion. Most values sit in private fields reached through get/set properties
 * that pass the string straight through, while others are public fields assigned directly, and the
 * two styles behave the same. Nothing here links one value to another, so callers must keep
 * related values consistent themselves.
 */
using System.Windows.Forms;

namespace TTL2ETHTest
{
    public class GlobalVariable
    {
        /// <summary>
        /// Backing fields for the properties below; the constructor sets none, so each stays null
        /// until a caller assigns it.
        /// </summary>
        private string currentIP;
        private string staticIP;
        private string gateWay;
        private string netMask;
        private string slaverIP;
        private string MACIP;
        private string baudRate;
        private string stopbits;
        private string databits;
        private string parity;
        private string userName;
        private string password;

        /// <summary>
        /// Public fields with no property wrapper; any code holding the instance can overwrite
        /// them, exactly as it could through the setters.
        /// </summary>
        public string _isDHCP;
        public string _modelName;
        public string _modelNewName;

        private string multicastIP;
        private string multicastPort;
        private string hVer;
        private string sVer;
        private string msgEnable;
        private string msgType;
        private string msgLen;
        private string msg;

        /// <summary>
        /// Each setter stores the value unchanged, so a malformed address such as "1.2.3" is kept
        /// as given; no check happens here.
        /// </summary>
        public string _currentIP
        {
            get { return this.currentIP; }
            set { this.currentIP = value; }
        }

        public string _staticIP
        {
            get { return this.staticIP; }
            set { this.staticIP = value; }
        }

        public string _gateWay
        {
            get { return this.gateWay; }
            set { this.gateWay = value; }
        }

        public string _netMask
        {
            get { return this.netMask; }
            set { this.netMask = value; }
        }

        public string _slaverIP
        {
            get { return this.slaverIP; }
            set { this.slaverIP = value; }
        }

        public string _MACIP
        {
            get { return this.MACIP; }
            set { this.MACIP = value; }
        }

        /// <summary>
        /// Serial settings are held as text too; turning "9600" into a number is left to whoever
        /// reads it.
        /// </summary>
        public string _baudRate
        {
            get { return this.baudRate; }
            set { this.baudRate = value; }
        }

        public string _stopbits
        {
            get { return this.stopbits; }
            set { this.stopbits = value; }
        }

        public string _dataBits
        {
            get { return this.databits; }
            set { this.databits = value; }
        }

        public string _parity
        {
            get { return this.parity; }
            set { this.parity = value; }
        }

        public string _userName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        public string _password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// A further group of public fields, set and read directly with no accessor logic.
        /// </summary>
        public string _remoteIP;

        public string _ethMOD;

        public string _dns;

        public string _localPort;

        public string _remotePort;

        public string _echo;

        public string _atXcomPort;

        public string _isGloudEn;

        public string _COLUDDOMAIN;

        public string _CloudPort;

        public string _belmezaLinkpw;

        public string _belmezaLinkID;

        public string _packTime;

        public string _packLenght;

        /// <summary>
        /// The property name and its backing field name differ here (multicastIP), so search by the
        /// field as well when tracing uses.
        /// </summary>
        public string _MULTCAST_IP
        {
            get { return this.multicastIP; }
            set { this.multicastIP = value; }
        }

        public string _MULTCAST_PORT
        {
            get { return this.multicastPort; }
            set { this.multicastPort = value; }
        }

        public string _hVer
        {
            get { return this.hVer; }
            set { this.hVer = value; }
        }

        public string _sVer
        {
            get { return this.sVer; }
            set { this.sVer = value; }
        }

        public string _msgEnable
        {
            get { return this.msgEnable; }
            set { this.msgEnable = value; }
        }

        public string _msgType
        {
            get { return this.msgType; }
            set { this.msgType = value; }
        }

        public string _msgLen
        {
            get { return this.msgLen; }
            set { this.msgLen = value; }
        }

        public string _msg
        {
            get { return this.msg; }
            set { this.msg = value; }
        }

        /// <summary>
        /// Empty constructor: every field and property starts as null, so readers must allow for
        /// null before any value is assigned.
        /// </summary>
        public GlobalVariable()
        {
        }
    }
}
