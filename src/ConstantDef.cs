/*
 * Keeps one process-wide LanguageType value in a static field.
 */
namespace TTL2ETHTest
{
    public class ConstantDef
    {
        public static LanguageType _languageType;
    }
}
