// Stand-in for the Windows-only native adapter library behind uiProxy: writes the description of
// this machine's index-th network adapter (System.Net.NetworkInformation), and nothing past the last.
using System.Net.NetworkInformation;
using System.Text;

namespace TTL2ETHTest
{
    class uiProxy
    {
        public static void WidiUiGetNICDesc(int index, StringBuilder desc)
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            if (index >= 0 && index < nics.Length)
            {
                desc.Append(nics[index].Description);
            }
        }
    }
}
