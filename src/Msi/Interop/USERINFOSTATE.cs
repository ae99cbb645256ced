/*
 * Signed user-info states: the negative members are non-success results, ABSENT is 0 and PRESENT
 * is 1.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop 
{
    public enum USERINFOSTATE : int
    {
        USERINFOSTATE_MOREDATA = -3,
        USERINFOSTATE_INVALIDARG = -2,
        USERINFOSTATE_UNKNOWN = -1,
        USERINFOSTATE_ABSENT = 0,
        USERINFOSTATE_PRESENT = 1
    }
}
