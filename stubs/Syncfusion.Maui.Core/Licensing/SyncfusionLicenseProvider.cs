// Stand-in for Syncfusion's licence registration. The stand-in controls hold no licence check, so the
// call is accepted and the key is neither stored nor checked.
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
	public static void RegisterLicense(string licenseKey)
	{
	}
}
