/*
 * Install modes are zero or negative, so the enum's default value 0 is INSTALLMODE_DEFAULT.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
	public enum INSTALLMODE {
		INSTALLMODE_DEFAULT = 0,
		INSTALLMODE_EXISTING = -1,
		INSTALLMODE_NODETECTION = -2,
		INSTALLMODE_NODETECTION_ANY = -4,
		INSTALLMODE_NOSOURCERESOLUTION = -3
	}
}
