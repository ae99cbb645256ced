/*
 * Row modify actions, running from Seek at -1 to InsertTemporary at 7, listed out of numeric
 * order.
 */
namespace Siemens.Automation.Setup.Core.Msi {
    public enum ModifyView {
        Assign = 3,
        Delete = 6,
        Insert = 1,
        InsertTemporary = 7,
        Merge = 5,
        Refresh = 0,
        Replace = 4,
        Seek = -1,
        Update = 2
    }
}
