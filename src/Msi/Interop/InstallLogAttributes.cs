/*
 * Log options are separate bits, so APPEND | FLUSHEACHLINE gives 3.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {

	public enum INSTALLLOGATTRIBUTES {
		INSTALLLOGATTRIBUTES_APPEND = 1,
		INSTALLLOGATTRIBUTES_FLUSHEACHLINE = 2
	}
}
