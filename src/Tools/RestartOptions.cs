/*
 * Restart and power actions; only Suspend and Hibernate have negative values.
 */
namespace Siemens.Automation.Setup.Core.Tools
{
    public enum RestartOptions
    {
        LogOff = 0,
        PowerOff = 8,
        Reboot = 2,
        ShutDown = 1,
        Suspend = -1,
        Hibernate = -2
    }
}
