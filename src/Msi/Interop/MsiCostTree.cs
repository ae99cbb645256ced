/*
 * Cost tree scope: SelfOnly is 0, Children 1 and Parents 2, so the default value is SelfOnly.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum MsiCostTree {
        Children = 1,
        Parents = 2,
        SelfOnly = 0
    }
}
