namespace TTL2ETHTest
{
    public class Utilites
    {
        /// <summary>
        /// The text up to its first '\0'; a text with none comes back whole.
        /// </summary>
        public static string SmartSubStringConv(string str)
        {
            int end = str.IndexOf('\0');
            return end < 0 ? str : str.Substring(0, end);
        }
    }
}
