/*
 * Declares an internal Exploration class that has no members.
 */
namespace Siemens.Automation.Setup.Core.Data
{
    internal class Exploration
    {
    }
}
