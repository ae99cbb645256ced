/*
 * Thin wrappers over Windows system calls that report the processor architecture, operating system
 * version data and a readable name for the installed Windows edition. GetPlatform chooses between
 * the native and the plain system-info call based on the running OS version. GetOSFriendlyName
 * asks WMI for the OS caption and falls back to the version string. GetProductInfoDescription
 * turns a product-type value into English text. The remaining imports and the OSVERSIONINFOEX
 * class are public for callers to use directly.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.Automation.Setup.Core.Tools.ApiNativeFunctions
{
  public class OsNativeFunc
  {
    /// <summary>
    /// Field order and sizes mirror the native structure that both imports fill in place. The
    /// layout matches only while ProcessorArchitecture has a 16-bit underlying type sitting next to
    /// the 16-bit wReserved.
    /// </summary>
    private struct SYSTEM_INFO
    {
      public ProcessorArchitecture wProcessorArchitecture;
      public UInt16 wReserved;
      public UInt32 dwPageSize;
      /// <summary>
      /// The IntPtr and UIntPtr fields change size with the process bitness, as the native pointer
      /// and mask fields do.
      /// </summary>
      public IntPtr lpMinimumApplicationAddress;
      public IntPtr lpMaximumApplicationAddress;
      public UIntPtr dwActiveProcessorMask;
      public UInt32 dwNumberOfProcessors;
      public UInt32 dwProcessorType;
      public UInt32 dwAllocationGranularity;
      public UInt16 wProcessorLevel;
      public UInt16 wProcessorRevision;
    };

    /// <summary>
    /// Reports the real hardware architecture, even to a 32-bit process running under WOW64.
    /// </summary>
    [DllImport("kernel32.dll")]
    static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

    /// <summary>
    /// In a 32-bit process on 64-bit Windows, this call reports the emulated 32-bit architecture
    /// instead.
    /// </summary>
    [DllImport("kernel32.dll")]
    static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

    /// <summary>
    /// The edition comes back through the out parameter, and the int return is nonzero on success.
    /// The inputs are the OS and service pack version numbers.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern int GetProductInfo(
                   int dwOSMajorVersion,
                   int dwOSMinorVersion,
                   int dwSpMajorVersion,
                   int dwSpMinorVersion,
                   out ProductInfo pdwReturnedProductType);

    /// <summary>
    /// OSVERSIONINFOEX is a class, so it is passed by reference, and [In, Out] copies the filled
    /// fields back. With CharSet.Auto, the Unicode form of the call and of CSDVersion is used on
    /// NT-based Windows.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern short GetVersionEx(
      [In, Out] OSVERSIONINFOEX osVersionInfoEx);


    [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern int GetSystemMetrics(SystemMetric nIndex);


    /// <summary>
    /// Sequential layout keeps the fields in native order, and CSDVersion is embedded as a fixed
    /// 128-character buffer rather than a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class OSVERSIONINFOEX
    {
      public int OSVersionInfoSize;
      public int MajorVersion;
      public int MinorVersion;
      public int BuildNumber;
      public int PlatformId;

      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
      public string CSDVersion;
      public short ServicePackMajor;
      public short ServicePackMinor;
      public SuiteMask SuiteMask;
      public ProductType ProductType;
      public byte Reserved;

      public OSVERSIONINFOEX()
      {
        // GetVersionEx reads this size to tell which structure it was given, so it is set before
        // every call. It is right only while SuiteMask and ProductType keep the native 16-bit and
        // 8-bit sizes.
        OSVersionInfoSize = Marshal.SizeOf(this);
      }         
    }

    public static ProcessorArchitecture GetPlatform()
    {
      SYSTEM_INFO si = new SYSTEM_INFO();

      Version osInfo = Environment.OSVersion.Version;
      // Example: versions 6.1 and 5.1 take the native call, while 5.0 takes the plain one.
      if (osInfo.Major > 5 || (osInfo.Major == 5 && osInfo.Minor >= 1))
        //XP and greater
        GetNativeSystemInfo(ref si);
      else
        GetSystemInfo(ref si);

      // Only the architecture field is returned; the rest of the filled structure is discarded.
      return si.wProcessorArchitecture;
    }

    /// <summary>
    /// Try to retrieve the Operating System (OS) friendly name.
    /// E.g:  "Microsoft Windows 7 Professional" instead of "5.2.3790.131072"
    /// </summary>
    /// <returns>The friendly name, or the version string if it can't be retrieved</returns>
    public static String GetOSFriendlyName()
    {
      // Preset so that any failure below still returns the version string.
      string result = Environment.OSVersion.VersionString;
      try
      {
        using (System.Management.ManagementObjectSearcher searcher =
            new System.Management.ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
        using (System.Management.ManagementObjectCollection results = searcher.Get())
        foreach (System.Management.ManagementObject os in results)
        {
          // Only the first returned instance is used. If Caption is null, ToString throws, result
          // keeps its preset value and the exception is logged below.
          result = os["Caption"].ToString();
          break;
        }
      }
      catch (Exception ex)
      {
        //Something is wrong. We can't convert VersionString into FriendlyName
        //There is something wrong with Win API Call, anyway
        MessageSender.RaiseLogMessage("CoreLib", LogMessageSeverity.Info1, ex.ToString(), "Exception", "GetOSFriendlyName()");
        // Logs each inner exception in the chain at Info2, outermost first. The closing line is
        // written every time, after the last inner exception or when there is none.
        Exception inner = ex.InnerException;
        while (inner != null)
        {
          MessageSender.RaiseLogMessage("CoreLib", LogMessageSeverity.Info2, inner.ToString(), "InnerException", "GetOSFriendlyName()");
          inner = inner.InnerException;
        }
        MessageSender.RaiseLogMessage("CoreLib", LogMessageSeverity.Info2, "InnerException is NULL", "InnerException", "GetOSFriendlyName()");
      }
      return result;

    }

    /// <summary>
    /// A pure lookup with no system call; any value not listed falls to the default text.
    /// </summary>
    public static String GetProductInfoDescription(ProductInfo pi)
    {
      switch (pi)
      {
        case ProductInfo.PRODUCT_UNKNOWN: return "Unknown product";
        #region Windows XP
        case ProductInfo.PRODUCT_PROFESSIONAL: return "Professional";
        case ProductInfo.PRODUCT_PROFESSIONAL_E: return "Professional E";
        case ProductInfo.PRODUCT_PROFESSIONAL_N: return "Professional N";
        #endregion
        #region Windows Vista Editions
        // Some values share the same text, such as PRODUCT_ENTERPRISE and
        // PRODUCT_ENTERPRISE_SERVER, so the text does not always identify the value.
        case ProductInfo.PRODUCT_BUSINESS: return "Business Edition";
        case ProductInfo.PRODUCT_BUSINESS_N: return "Business Edition N";
        case ProductInfo.PRODUCT_CLUSTER_SERVER: return "Cluster Server Edition";
        case ProductInfo.PRODUCT_DATACENTER_SERVER: return "Datacenter Edition";
        case ProductInfo.PRODUCT_DATACENTER_SERVER_CORE: return "Datacenter Edition (core installation)";
        case ProductInfo.PRODUCT_DATACENTER_SERVER_CORE_V: return "Datacenter Edition without Hyper-V (core installation)";
        case ProductInfo.PRODUCT_DATACENTER_SERVER_V: return "Datacenter Edition without Hyper-V";
        case ProductInfo.PRODUCT_ENTERPRISE: return "Enterprise Edition";
        case ProductInfo.PRODUCT_ENTERPRISE_N: return "Enterprise Edition N";
        case ProductInfo.PRODUCT_ENTERPRISE_E: return "Enterprise Edition E";
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER: return "Enterprise Edition";
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER_CORE: return "Enterprise Edition (core installation)";
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER_CORE_V: return "Enterprise Edition without Hyper-V (core installation)";
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER_IA64: return "Enterprise Edition for Itanium-based Systems";
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER_V: return "Enterprise Edition without Hyper-V";
        case ProductInfo.PRODUCT_HOME_BASIC: return "Home Basic Edition";
        case ProductInfo.PRODUCT_HOME_BASIC_N: return "Home Basic Edition N";
        case ProductInfo.PRODUCT_HOME_BASIC_E: return "Home Basic Edition E";
        case ProductInfo.PRODUCT_HOME_PREMIUM: return "Home Premium Edition";
        case ProductInfo.PRODUCT_HOME_PREMIUM_N: return "Home Premium Edition N";
        case ProductInfo.PRODUCT_HOME_PREMIUM_E: return "Home Premium Edition E";
        case ProductInfo.PRODUCT_HOME_SERVER: return "Home Server Edition";
        case ProductInfo.PRODUCT_HYPERV: return "Hyper-V Server";
        case ProductInfo.PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT: return "Essential Business Server Management Server";
        case ProductInfo.PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING: return "Essential Business Server Messaging Server";
        case ProductInfo.PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY: return "Essential Business Server Security Server";
        case ProductInfo.PRODUCT_SERVER_FOR_SMALLBUSINESS: return "Essential Server Solutions";
        case ProductInfo.PRODUCT_SERVER_FOR_SMALLBUSINESS_V: return "without Hyper-V for Windows Essential Server Solutions";
        case ProductInfo.PRODUCT_SMALLBUSINESS_SERVER: return "Small Business Server";
        case ProductInfo.PRODUCT_STANDARD_SERVER: return "Standard Edition";
        case ProductInfo.PRODUCT_STANDARD_SERVER_CORE: return "Standard Edition (core installation)";
        case ProductInfo.PRODUCT_STANDARD_SERVER_CORE_V: return "Standard Edition without Hyper-V (core installation)";
        case ProductInfo.PRODUCT_STANDARD_SERVER_V: return "Standard Edition without Hyper-V";
        case ProductInfo.PRODUCT_STARTER: return "Starter Edition";
        case ProductInfo.PRODUCT_STARTER_E: return "Starter Edition E";
        case ProductInfo.PRODUCT_STARTER_N: return "Starter Edition N";
        case ProductInfo.PRODUCT_STORAGE_ENTERPRISE_SERVER: return "Storage Enterprise Edition";
        case ProductInfo.PRODUCT_STORAGE_EXPRESS_SERVER: return "Storage Express Edition";
        case ProductInfo.PRODUCT_STORAGE_STANDARD_SERVER: return "Storage Standard Edition";
        case ProductInfo.PRODUCT_STORAGE_WORKGROUP_SERVER: return "Storage Workgroup Edition";
        case ProductInfo.PRODUCT_ULTIMATE: return "Ultimate Edition";
        case ProductInfo.PRODUCT_ULTIMATE_N: return "Ultimate Edition N";
        case ProductInfo.PRODUCT_ULTIMATE_E: return "Ultimate Edition E";
        case ProductInfo.PRODUCT_WEB_SERVER: return "Web Edition";
        case ProductInfo.PRODUCT_WEB_SERVER_CORE: return "Web Edition (core installation)";
        case ProductInfo.PRODUCT_SERVER_FOUNDATION: return "Server Foundation"; 
        #endregion
        // These four values map to an empty string, whereas PRODUCT_UNKNOWN and unlisted values
        // give "Unknown product".
        case ProductInfo.PRODUCT_ENTERPRISE_S:
        case ProductInfo.PRODUCT_ENTERPRISE_S_N:
        case ProductInfo.PRODUCT_ENTERPRISE_S_EVALUATION:
        case ProductInfo.PRODUCT_ENTERPRISE_S_N_EVALUATION:
          return "";
        default: return "Unknown product";
      }
    }
  }
}
