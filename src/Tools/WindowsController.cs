using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace Siemens.Automation.Setup.Core.Tools
{
  // - ------------------------
  // -    WindowsController   -
  /// <summary> WindowsController contains methods to control the system 
  ///  shut down and restart system</summary>
  public class WindowsController
  {
    // ----------------
    // private constants
    private const Int32 TOKEN_ADJUST_PRIVILEGES = 0x0020; // 32
    private const Int32 TOKEN_QUERY = 0x0008;
    private const Int32 SE_PRIVILEGE_ENABLED = 0x0002;
    private const Int32 FORMAT_MESSAGE_FROM_SYSTEM = 0x1000;
    private const Int32 EWX_FORCE = 0x0004;
    

    [DllImport("kernel32", EntryPoint = "LoadLibraryA",
         SetLastError = true,
         ExactSpelling = true,
         CharSet = CharSet.Ansi)]
    private static extern IntPtr LoadLibrary(string lpLibFileName);
    [DllImport("kernel32", SetLastError = true)]
    private static extern Int32 FreeLibrary(
          IntPtr hLibModule);
    [DllImport("kernel32", SetLastError = true,
         CharSet = CharSet.Ansi)]
    private static extern IntPtr GetProcAddress(
          IntPtr hModule,
          string lpProcName);

    [DllImport("powrprof", CharSet = CharSet.Ansi,
         SetLastError = true,
         ExactSpelling = true)]
    private static extern Int32 SetSuspendState(
            Int32 Hibernate,
            Int32 ForceCritical,
            Int32 DisableWakeEvent);

    [DllImport("advapi32", CharSet = CharSet.Ansi, 
                           SetLastError = true, 
                           ExactSpelling = true)]
    private static extern Int32 OpenProcessToken(
      IntPtr ProcessHandle,
      Int32 DesiredAccess,
      ref IntPtr TokenHandle);

    [DllImport("advapi32", EntryPoint = "LookupPrivilegeValueA",
                           CharSet = CharSet.Ansi, 
                           SetLastError = true,
                           ExactSpelling = true)]
    private static extern Int32 LookupPrivilegeValue(
      string lpSystemName, 
      string lpName,
      ref LUID lpLuid);
    
    [DllImport("advapi32", CharSet = CharSet.Ansi, 
                           SetLastError = true,
                           ExactSpelling = true)]
    private static extern Int32 AdjustTokenPrivileges(
      IntPtr TokenHandle,
      Int32 DisableAllPrivileges, 
      ref TOKEN_PRIVILEGES NewState, 
      Int32 BufferLength,
      ref TOKEN_PRIVILEGES PreviousState,
      ref Int32 ReturnLength);
    
    [DllImport("user32", CharSet = CharSet.Ansi, 
                         SetLastError = true,
                         ExactSpelling = true)]
    private static extern Int32 ExitWindowsEx(
      Int32 uFlags,
      Int32 dwReserved);

    [DllImport("kernel32", EntryPoint = "FormatMessageA",
                           CharSet = CharSet.Ansi, 
                           SetLastError = true,
                           ExactSpelling = true)]
    private static extern Int32 FormatMessage(
      Int32 dwFlags,
      IntPtr lpSource,
      Int32 dwMessageId,
      Int32 dwLanguageId,
      StringBuilder lpBuffer,
      Int32 nSize,
      Int32 Arguments);

    /// <summary>
    /// Method to execute restart system operation
    /// </summary>
    /// <param name="how">The restart operation to execute</param>
    /// <param name="force">Force the operation</param>
    public static void ExitWindows(RestartOptions how, Boolean force)
    {
      // Hibernate and Suspend go through SetSuspendState. Every other RestartOptions value is
      // passed by its integer value as ExitWindowsEx flags, so those members have to equal the
      // matching EWX_ flag values.
      switch (how)
      {
        case RestartOptions.Hibernate:
          SuspendSystem(true, force);
          break;
        case RestartOptions.Suspend:
          SuspendSystem(false, force);
          break;
        default:
          ExitWindows(Convert.ToInt32(how), force);
          break;
      }
    }

    /// <summary>
    /// ExitWindows with ExitWindowsEx
    /// </summary>
    /// <param name="how">ExitWindowsEx flags</param>
    /// <param name="force">Force the operation</param>
    protected static void ExitWindows(Int32 how, Boolean force)
    {
      // ExitWindowsEx fails for shutdown and restart unless SeShutdownPrivilege is enabled in the
      // process token, so it is enabled first.
      EnableToken("SeShutdownPrivilege");
    
      // enabling the FORCE flag
      if (force)
      	how |= EWX_FORCE;

      // ExitWindowsEx returns zero on failure. SetLastError = true on the import is what lets
      // GetLastWin32Error return its error code here.
      if (ExitWindowsEx(how, 0) == 0)
      	throw new PrivilegeException(FormatError(
          Marshal.GetLastWin32Error()));
    }

    /// <summary>
    /// This method grants a privilege to the the calling process
    /// </summary>
    /// <param name="privilege">SE_SHUTDOWN_NAME, SE_POWEROFF_NAME, SE_RESTART_NAME
    /// or SE_HIBERNATE_NAME</param>
    protected static void EnableToken(String privilege)
    {
      // On non-NT platforms, or where AdjustTokenPrivileges is absent, this returns without error
      // and the caller goes on without the privilege.
      if (Environment.OSVersion.Platform != PlatformID.Win32NT
        || !CheckEntryPoint("advapi32.dll", "AdjustTokenPrivileges"))
      {
        return;
      }

      // Local variables
      IntPtr hToken = new IntPtr();
      LUID luid = new LUID();
      TOKEN_PRIVILEGES currentTokenPriv = new TOKEN_PRIVILEGES();
      TOKEN_PRIVILEGES previousTokenPriv = new TOKEN_PRIVILEGES();
      // PrivilegeCount is still 0 here, so this starts as 4 + 12 * 0 = 4. AdjustTokenPrivileges
      // overwrites it with the number of bytes written to previousTokenPriv.
      Int32 returnLength = (4 + (12 * currentTokenPriv.PrivilegeCount));

      // TOKEN_QUERY is needed besides TOKEN_ADJUST_PRIVILEGES because AdjustTokenPrivileges is
      // asked to return the previous state.
      if (OpenProcessToken(
            Process.GetCurrentProcess().Handle,
            (TOKEN_QUERY | TOKEN_ADJUST_PRIVILEGES),
            ref hToken) == 0)
      {
        throw new PrivilegeException(FormatError(
          Marshal.GetLastWin32Error()));
      }

      // get the LUID for privilege
      if (LookupPrivilegeValue("", privilege, ref luid) == 0)
      {
        throw new PrivilegeException(FormatError(
          Marshal.GetLastWin32Error()));
      }

      // Set the new privilege state
      currentTokenPriv.PrivilegeCount = 1;
      currentTokenPriv.Privileges.Attributes = SE_PRIVILEGE_ENABLED;
      currentTokenPriv.Privileges.Luid = luid;


      // BufferLength is the size of previousTokenPriv: 4 bytes for the count plus 12 per LUID and
      // attributes entry, so 4 + 12 * 1 = 16 for the single privilege.
      if (AdjustTokenPrivileges(
            hToken,
            0,
            ref currentTokenPriv,
            // recompute number of bytes used
            4 + 12 * currentTokenPriv.PrivilegeCount,
            ref previousTokenPriv,
            ref returnLength) == 0)
      {
        throw new PrivilegeException(FormatError(
          Marshal.GetLastWin32Error()));
      }
    }

    /// <summary>
    /// Puts the machine into sleep or hibernation. Throws PlatformNotSupportedException when
    /// powrprof.dll or its SetSuspendState export cannot be found, and PrivilegeException when
    /// the call fails.
    /// </summary>
    protected static void SuspendSystem(
      Boolean hibernate,
      Boolean force)
    {
      if (!CheckEntryPoint("powrprof.dll", "SetSuspendState"))
      {
        throw new PlatformNotSupportedException(
          "The SetSuspendState method is not supported on this system!");
      }
      // SetSuspendState, like ExitWindowsEx, needs SeShutdownPrivilege enabled.
      EnableToken("SeShutdownPrivilege");
      // The third argument 0 leaves wake events enabled.
      if (SetSuspendState(hibernate ? 1 : 0,
                      force ? 1 : 0, 0) == 0)
        throw new PrivilegeException(FormatError(
          Marshal.GetLastWin32Error()));
    }

    public static void CallShutdown(String arguments)
    {
      General.StartProgram("shutdown.exe", arguments);
    }

    /// <summary>
    /// Check is the specifed library entry point exist
    /// </summary>
    /// <param name="library">library file name (eg: kernel32.dll)</param>
    /// <param name="method">The entry point name (Eg: ExitWindows)</param>
    /// <returns>TRUE if the entry point exists</returns>
    protected static Boolean CheckEntryPoint(String library, String method)
    {
      // The library is loaded only to probe for the export, and the handle is freed on both
      // outcomes so the load count is restored. A library that cannot be loaded gives false.
      IntPtr libHandle = LoadLibrary(library);
      if (!libHandle.Equals(IntPtr.Zero))
      {
        IntPtr entryPoint = GetProcAddress(libHandle, method);

        if (!entryPoint.Equals(IntPtr.Zero))
        {
          // Library handle has to be freed in case of true
          FreeLibrary(libHandle);
          return true;
        }

        // This Library handle has to be freed in case of false
        FreeLibrary(libHandle);
      }
      
      return false;
    }

    /// <summary>
    /// Get description of the last win32 error
    /// </summary>
    /// <param name="number">Error number</param>
    /// <returns>Error description</returns>
    protected static String FormatError(Int32 number)
    {
      try
      {
        // FormatMessage writes at most sbError.Capacity characters, 255 here. Language id 0 lets
        // the system pick the message language.
        StringBuilder sbError = new StringBuilder(255);
        FormatMessage(
          FORMAT_MESSAGE_FROM_SYSTEM,
          IntPtr.Zero,
          number,
          0,
          sbError,
          sbError.Capacity,
          0);

        return sbError.ToString();
      }
      catch (Exception ex)
      {
        return "Unspecified error [" + number + "]. " +
          "Exception: " + ex.ToString();
      }
    }

  }

  /// <summary>
  /// Carries the system message text for a failed Win32 call in WindowsController.
  /// </summary>
  public class PrivilegeException : Exception
  {
    public PrivilegeException() : base() { }
    public PrivilegeException(String message) : base(message) { }
  }
}
