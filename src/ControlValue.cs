/*
 * Provides fixed, static choice lists for settings combo boxes: two IP-address modes and fifteen
 * baud rates. Each entry is a ComboText subclass whose ToString returns the text it was built
 * with, so a combo box filled from a list shows that text.
 */
using System.Collections.Generic;

namespace TTL2ETHTest
{
    public class controlValue
    {
        /// <summary>
        /// Index 0 is Auto and index 1 is Manually.
        /// </summary>
        public static List<IPAddreType> cmbIpaddreType;
        public static List<CmbBaudrate> cmbBaudrates;
        /// <summary>
        /// Runs once, before either static list is first read, so both lists are filled by then.
        /// </summary>
        static controlValue()
        {
            cmbIpaddreType = new List<IPAddreType>
            {
                new IPAddreType("Auto"),
                new IPAddreType("Manually")
            };
            // Fifteen rates in ascending order, 1200 through 921600, kept as text, so a numeric
            // rate has to be parsed from ToString().
            cmbBaudrates = new List<CmbBaudrate>
                {
                    new CmbBaudrate("1200"),
                    new CmbBaudrate("2400"),
                    new CmbBaudrate("4800"),
                    new CmbBaudrate("9600"),
                    new CmbBaudrate("14400"),
                    new CmbBaudrate("19200"),
                    new CmbBaudrate("28800"),
                    new CmbBaudrate("38400"),
                    new CmbBaudrate("57600"),
                    new CmbBaudrate("76800"),
                    new CmbBaudrate("115200"),
                    new CmbBaudrate("230400"),
                    new CmbBaudrate("460800"),
                    new CmbBaudrate("576000"),
                    new CmbBaudrate("921600")
                };
        }
    }

    /// <summary>
    /// One entry of a settings combo box; shows the text it is built with.
    /// </summary>
    public class ComboText
    {
        private string text;

        public ComboText(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// A ComboBox shows this text for any item that is not itself a string.
        /// </summary>
        public override string ToString()
        {
            return text;
        }
    }

    public class IPAddreType : ComboText
    {
        public IPAddreType(string text) : base(text)
        {
        }
    }

    public class CmbBaudrate : ComboText
    {
        public CmbBaudrate(string text) : base(text)
        {
        }
    }
}
