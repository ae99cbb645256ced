/*
 * Holds shared setup string constants: the INSTALLDIR property in plain and bracketed form, a main
 * edition path name, an empty string, a null GUID and a key delimiter.
 */
namespace Siemens.Automation.Setup.Core.Data
{
    public class COREDEFINES
    {
        // Workbench INSTALLDIR
        public static string IDS_INSTALLDIR_WB = "[INSTALLDIR]";
        /// <summary>
        /// This is the bare property name, while the bracketed form above is its formatted
        /// reference.
        /// </summary>
        public static string IDS_INSTALLDIR = "INSTALLDIR";
        public static string MAIN_EDITION_PATH = "MAIN_EDITION_PATH";
        public static string IDS_EMPTY_STR = "";
        public static string GUID_NULL_VALUE = "{00000000-0000-0000-0000-000000000000}";

        public static string KEY_ATT_DELIMITER = "###"; // concatenation character for multiple key attributes
    }
}
