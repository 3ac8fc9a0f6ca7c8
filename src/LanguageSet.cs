/*
 * Empty public class; its constructor does nothing and it holds no state.
 */
using System.Windows.Forms;

namespace TTL2ETHTest
{
    public class LanguageSet
    {
        public LanguageSet()
        {
        }
    }
}
