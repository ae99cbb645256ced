/*
 * Summary information property ids run from 1 to 19, but no member has 10 or 17, so casting those
 * numbers gives a value with no name.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum MSISUMMARYINFOPROPERTY {
        CODEPAGE = 1,
        TITLE = 2,
        SUBJECT = 3,
        AUTHOR = 4,
        KEYWORDS = 5,
        COMMENTS = 6,
        TEMPLATE = 7,
        LASTAUTHOR = 8,
        REVNUMBER = 9,
        LASTPRINTED = 11,
        CREATE_DTM = 12,
        LASTSAVE_DTM = 13,
        PAGECOUNT = 14,
        WORDCOUNT = 15,
        CHARCOUNT = 16,
        APPNAME = 18,
        SECURITY = 19
    }
}
