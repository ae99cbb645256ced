/*
 * Opens registry keys in a chosen 32-bit or 64-bit view by calling RegOpenKeyEx with a view flag,
 * then wraps the native handle back into a RegistryKey through reflection on private RegistryKey
 * members. Callers can give a path in one of three forms: one absolute string that starts with a
 * full root name such as HKEY_LOCAL_MACHINE, an MsiRootKey plus a relative path, or a RegistryKey
 * root plus a relative path. The overloads reduce every form to GetKey(RegistryKey, string), which
 * calls OpenSubKey. The view comes from static state set through Is64Mode and read under
 * s_SyncRoot, and ReadOnlyAccess decides whether keys are also opened for writing. GetKey,
 * ValueExists and GetValue log exceptions and fall back to null, false or a default, while
 * WriteValue creates missing subkeys along the path.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Siemens.Automation.Setup.Core.Tools.ApiNativeFunctions;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Siemens.Automation.Setup.Core.Tools
{
    /// <summary>
    /// This class gives an extended access to registry. This class supports
    /// the complete access to 64 bit and 32 bit registry on 64 bit OS. The public APIs
    /// of the class are entirely based on RegistryKey but this class is capable
    /// to access 64/32 bit registry on 64 bit operating systems. 
    /// This class creates the logging messages for each access on registry. 
    /// The logging messages gives trace information
    /// about registry access.
    /// </summary>
    public class RegistryEx : MessageSender
    {

        /// <summary>
        /// Each member's ordinal is the index of its path in the string array below, so members and
        /// array entries must stay in the same order, and a new member needs a matching entry.
        /// </summary>
        public enum KnownSiemensKeys
        {
            SharedComponents,
            SharedTools,
            SharedToolsCompSetups,
            AUTSWGlobal,
            AUTSW,
            InstalledSW,
            InstalledSWGlobal
        }

        /// <summary>
        /// The paths are relative to a root key and carry no root name. They therefore suit the
        /// MsiRootKey or RegistryKey overloads of GetKey and GetValue, not the single-string ones,
        /// which need a leading root name.
        /// </summary>
        private static string[] KnownSiemensKeyArray = new string[] {"Software\\Siemens\\Shared Components", 
            "Software\\Siemens\\Shared Tools", 
            "Software\\Siemens\\Shared Tools\\CompSetup",
            "Software\\Siemens\\AUTSW\\Global",
            "Software\\Siemens\\AUTSW",
            "Software\\Siemens\\Automation\\_InstalledSW",
            "Software\\Siemens\\Automation\\_InstalledSW\\Global",
        };

        /// <summary>
        /// Indexes the array by the enum's ordinal, so member 2 gives the third entry. A value cast
        /// from an int outside 0 to 6 throws IndexOutOfRangeException.
        /// </summary>
        public static string GetKnownSiemensKey( KnownSiemensKeys knownKey )
        {
            return KnownSiemensKeyArray[(int)knownKey];
        }


        #region Private attributes

        /// <summary>
        /// Defines registry access type from the registry tools.
        /// This can be executed only using the setter/getter Is64Mode
        /// </summary>
        private static RegWow64Options s_RegReadMode = RegWow64Options.KEY_WOW64_32KEY;

        /// <summary>
        /// This lock is shared by the Is64Mode setter and GetKey, so a key is not opened while the
        /// view is being changed. The Is64Mode getter reads without it.
        /// </summary>
        private static object s_SyncRoot = new object();

        #endregion

        #region Public attributes

        // Defines the roots of registry access
        public enum MsiRootKey
        {
            /// <summary>
            /// By declaration order HKCR is 0, HKCU 1, HKLM 2 and HKU 3, and GetRootKey(int)
            /// switches on exactly these numbers.
            /// </summary>
            HKCR,
            HKCU,
            HKLM,
            HKU
        }

        // Defines the registry view flags used when opening a key
        [Flags]
        public enum RegWow64Options
        {
            /// <summary>
            /// None adds no view flag, so the process's own default registry view applies.
            /// </summary>
            None = 0,
            /// <summary>
            /// These values equal the Win32 KEY_WOW64_64KEY and KEY_WOW64_32KEY access flags that
            /// OpenSubKey ORs into the access mask. They also equal the numeric values of
            /// RegistryView.Registry64 and Registry32, which PointerToRegistryKey relies on when it
            /// passes the view as an int.
            /// </summary>
            KEY_WOW64_64KEY = 0x0100,
            KEY_WOW64_32KEY = 0x0200
        }

        #endregion

        /// <summary>
        /// Only static members are used, and the private constructor keeps callers from creating
        /// instances.
        /// </summary>
        private RegistryEx()
        {
        }

        /// <summary>
        /// Gets or sets whether the 64 bit registry view is used.
        /// A request for the 64 bit view is ignored on a 32 bit OS.
        /// </summary>
        public static bool Is64Mode
        {
            get
            {
                // The field starts at the 32-bit view, so this reads false until a set to true
                // succeeds on a 64-bit processor.
                return s_RegReadMode == RegWow64Options.KEY_WOW64_64KEY;
            }
            set
            {
                lock ( s_SyncRoot )
                {
                    MessageSender sender = new MessageSender( "RegistryEx" );
                    sender.SetContext( "set_Is64Mode()" );
                    if ( value )
                    {
                        // Only AMD64 and IA64 enable the 64-bit view. On any other platform the
                        // request only logs, and the current mode is left unchanged rather than
                        // switched to 32-bit.
                        ProcessorArchitecture platform = OsNativeFunc.GetPlatform();
                        if ( platform == ProcessorArchitecture.PROCESSOR_ARCHITECTURE_AMD64 ||
                            platform == ProcessorArchitecture.PROCESSOR_ARCHITECTURE_IA64 )
                        {
                            sender.RaiseLogMessage( LogMessageSeverity.Debug5, "Entering native 64-bit Registry..." );
                            s_RegReadMode = RegWow64Options.KEY_WOW64_64KEY;
                            return;
                        }
                        sender.RaiseLogMessage( LogMessageSeverity.Debug5, "Request to go into 64-bit registry will be ignored. OS doesn't support 64-bit!" );
                        return;
                    }
                    // Setting false always selects the 32-bit view, also on a 64-bit OS.
                    sender.RaiseLogMessage( LogMessageSeverity.Debug5, "Entering 32-bit Registry..." );
                    s_RegReadMode = RegWow64Options.KEY_WOW64_32KEY;
                }
            }
        }

        /// <summary>
        /// If set, keys are opened without write access.
        /// </summary>
        public static bool ReadOnlyAccess
        {
            // Defaults to false, so GetKey requests write access on top of read access unless a
            // caller sets this. Where the process may only read a key, that open fails, and GetKey
            // logs the error and returns null.
            get;
            set;
        }

        #region public methods

        #region OpenSubkey

        // READ_CONTROL based on MSDN : The right to read the information in 
        // the object's security descriptor, not including the information in 
        // the SACL.
        internal const int READ_CONTROL = 0x00020000;

        // SYNCHRONIZE based on MSDN : The right to use the object for 
        // synchronization. This enables a thread to wait until the object is 
        // in the signaled state. Some object types do not support this access 
        // right.
        internal const int SYNCHRONIZE = 0x00100000;

        // Standard Read Access Rights : representation of READ_CONTROL
        internal const int STANDARD_RIGHTS_READ = READ_CONTROL;

        // Standard Write Access Rights : representation of READ_CONTROL
        internal const int STANDARD_RIGHTS_WRITE = READ_CONTROL;

        // KEY_QUERY_VALUE based on MSDN : Required to query the values of a 
        // registry key.
        internal const int KEY_QUERY_VALUE = 0x0001;

        // KEY_SET_VALUE based on MSDN : Required to create, delete, or set a 
        // registry value.
        internal const int KEY_SET_VALUE = 0x0002;

        // KEY_CREATE_SUB_KEY based on MSDN : Required to create a subkey of a 
        // registry key.
        internal const int KEY_CREATE_SUB_KEY = 0x0004;

        // KEY_ENUMERATE_SUB_KEYS based on MSDN : Required to enumerate the 
        // subkeys of a registry key.
        internal const int KEY_ENUMERATE_SUB_KEYS = 0x0008;

        // KEY_NOTIFY based on MSDN : Required to request change notifications 
        // for a registry key or for subkeys of a registry key.
        internal const int KEY_NOTIFY = 0x0010;

        // KEY_CREATE_LINK based on MSDN : Reserved for system use.
        internal const int KEY_CREATE_LINK = 0x0020;

        // From MSDN.
        internal const int KEY_READ =
            KEY_QUERY_VALUE |
            KEY_ENUMERATE_SUB_KEYS |
            KEY_NOTIFY |
            STANDARD_RIGHTS_READ;

        // From MSDN. Also used for creation.
        internal const int KEY_WRITE =
            KEY_SET_VALUE |
            KEY_CREATE_SUB_KEY |
            STANDARD_RIGHTS_WRITE;

        /// <summary>
        /// RegOpenKeyEx returns its Win32 error code instead of setting the last error, so no
        /// SetLastError is declared. The handle it gives back in phkResult has to be closed by its
        /// owner, which here is the RegistryKey built around it.
        /// </summary>
        [DllImport( "advapi32.dll", CharSet = CharSet.Unicode )]
        private static extern int RegOpenKeyEx( IntPtr hKey, string subKey, uint options, int sam, out IntPtr phkResult );

        /// <summary>
        /// The access mask is KEY_READ (0x20019) or, when writable, KEY_READ | KEY_WRITE (0x2001F),
        /// OR-ed with the view flag. A writable open of the 32-bit view therefore requests 0x2021F.
        /// </summary>
        public static RegistryKey OpenSubKey( RegistryKey pParentKey, string pSubKeyName, bool pWriteable, RegistryEx.RegWow64Options pOptions )
        {
            #region Input Check
            // Reads the parent's native handle through reflection and refuses a zero handle before
            // passing it to RegOpenKeyEx.
            if ( pParentKey == null || GetRegistryKeyHandle( pParentKey ).Equals( IntPtr.Zero ) )
            {
                throw new Exception( "OpenSubKey: Parent key is not open" );
            }
            #endregion

            int access = KEY_READ;
            if ( pWriteable )
                access = KEY_WRITE | KEY_READ;

            IntPtr result;
            int retCode = RegOpenKeyEx( GetRegistryKeyHandle( pParentKey ), pSubKeyName, 0, access | (int)pOptions, out result );

            // File-not-found and path-not-found both mean the subkey does not exist. Returning
            // null lets GetKey and KeyExists treat that as a normal answer rather than an error.
            if ( retCode == (int)Win32ErrorCodes.ERROR_FILE_NOT_FOUND ||
                retCode == (int)Win32ErrorCodes.ERROR_PATH_NOT_FOUND )
            {
                return null;
            }

            if ( retCode != (int)Win32ErrorCodes.ERROR_SUCCESS )
            {
                // RegOpenKeyEx returns its error code directly, not through the last error.
                Win32Exception exception = new Win32Exception( retCode );
                throw new Exception( "OpenSubKey: Exception encountered opening key", exception );
            }

            // Wrap native handle (hResult) in RegistryKey as safetly handle and return.
            return PointerToRegistryKey( result, pWriteable, true, pParentKey.Name + "\\" + pSubKeyName, pOptions );
        }

        /// <summary>
        /// Sets a private instance field of RegistryKey by name. IgnoreCase lets the given name
        /// match the field regardless of letter case. PointerToRegistryKey uses this to adjust the
        /// key object it builds.
        /// </summary>
        private static void SetFieldValue( RegistryKey key, string name, object value )
        {
            Type type = typeof( RegistryKey );
            System.Reflection.FieldInfo fieldInfo = type.GetField( name, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
            fieldInfo.SetValue( key, value );
        }

        /// <summary>
        /// Given a registry key, it return its handle
        /// </summary>
        /// <param name="pRegistryKey"></param>
        /// <returns></returns>
        private static IntPtr GetRegistryKeyHandle( RegistryKey pRegistryKey )
        {
            // Reads the private 'hkey' field, which holds the key's SafeHandle, to get the raw
            // handle that RegOpenKeyEx needs.
            Type t = System.Type.GetType( "Microsoft.Win32.RegistryKey" );
            System.Reflection.FieldInfo fi = t.GetField( "hkey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
            System.Runtime.InteropServices.SafeHandle h = (System.Runtime.InteropServices.SafeHandle)fi.GetValue( pRegistryKey );
            // The handle is returned without adding a reference, so it is valid only while
            // pRegistryKey stays open.
            return h.DangerousGetHandle();
        }

        /// <summary>
        /// method to call GetSubKeyPermissonCheck (private type)
        /// </summary>
        /// <param name="writable"></param>
        /// <returns></returns>
        private static object InvokeGetSubKeyPermissonCheck( RegistryKey key, bool writable )
        {
            // Calls RegistryKey's private GetSubKeyPermissonCheck(bool) on the key. The result is
            // returned as object so the caller can store it without naming its type.
            Type type = typeof( RegistryKey );
            System.Reflection.MethodInfo mi = type.GetMethod( "GetSubKeyPermissonCheck", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
            return mi.Invoke( key, new object[] { writable } );
        }

        /// <summary>
        /// Builds a RegistryKey around a raw handle in two reflected steps: first a
        /// SafeRegistryHandle from (handle, ownsHandle), then a RegistryKey from that handle and
        /// the writable flag. Each constructor is looked up in a second form when the first is not
        /// found, so either shape of these framework types is accepted.
        /// </summary>
        private static RegistryKey PointerToRegistryKey( IntPtr hKey, bool pWritable, bool pOwnsHandle, string keyName, RegWow64Options registryView )
        {
            System.Reflection.BindingFlags privateConstructors = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

            // Create SafeHandles.SafeRegistryHandle from the IntPtr that's passed in.  Since SafeRegistryHandle 
            // is a private class, and since calling CreateSubKey on HKLM will pass a normal SafeHandle, we 
            // actually have to operate on _SafeRegistryHandle's base class, CriticalHandle, which 
            // _SafeRegistryHandle derives from.
            Type safeRegistryHandleType = typeof( Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid ).Assembly.GetType( "Microsoft.Win32.SafeHandles.SafeRegistryHandle" );
            System.Reflection.ConstructorInfo safeRegistryHandleConstructor = safeRegistryHandleType.GetConstructor( privateConstructors, null,
                new Type[] { typeof( IntPtr ), typeof( bool ) }, null );

            // If no non-public (IntPtr, bool) constructor exists, the public one with the same
            // signature is used.
            if ( safeRegistryHandleConstructor == null )
                safeRegistryHandleConstructor = safeRegistryHandleType.GetConstructor( System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,
                    null, new Type[] { typeof( IntPtr ), typeof( bool ) }, null );

            // pOwnsHandle decides whether disposing the key closes hKey. OpenSubKey passes true,
            // so the returned key closes the handle from RegOpenKeyEx.
            object safeHandle = safeRegistryHandleConstructor.Invoke( new object[] { hKey, pOwnsHandle } );

            // Create a new Registry key using the private constructor using the SafeRegistryHandle.
            Type registryKeyType = typeof( RegistryKey );
            Type[] registryKeyConstructorTypes = new Type[] { safeRegistryHandleType,
                typeof(bool) };

            System.Reflection.ConstructorInfo registryKeyConstructor = registryKeyType.GetConstructor( privateConstructors, null,
                registryKeyConstructorTypes, null );

            RegistryKey result = null;
            // With no two-argument constructor, the three-argument form that also takes a
            // RegistryView is used. The view is passed as (int)registryView, whose 0x100 and 0x200
            // equal RegistryView.Registry64 and Registry32, and whose None equals
            // RegistryView.Default.
            if ( registryKeyConstructor == null )
            {
                Type registryViewType = typeof( Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid ).Assembly.GetType( "Microsoft.Win32.RegistryView" );
                registryKeyConstructorTypes = new Type[] { safeRegistryHandleType,
                typeof(bool), registryViewType };
                registryKeyConstructor = registryKeyType.GetConstructor( privateConstructors, null,
                    registryKeyConstructorTypes, null );

                result = (RegistryKey)registryKeyConstructor.Invoke( new object[] { safeHandle,
                pWritable, (int)registryView } );
            }
            else
                result = (RegistryKey)registryKeyConstructor.Invoke( new object[] { safeHandle,
                pWritable } );

            // The permission-check mode is always asked for with writable false, whatever
            // pWritable is. pWritable still sets the key's own writable flag through the
            // constructor above.
            object checkMode = InvokeGetSubKeyPermissonCheck( result, false );

            //set SubKeyPermissonCheck flag = false
            //is necessary for the next command to run with success
            SetFieldValue( result, "checkMode", checkMode );
            // keyName is what RegistryKey.Name returns, so the new key reports the full path
            // OpenSubKey built. For example, parent HKEY_LOCAL_MACHINE with subkey Software\A
            // gives HKEY_LOCAL_MACHINE\Software\A.
            SetFieldValue( result, "keyName", keyName );

            return result;
        }
        #endregion

        #region Path handling

        /// <summary>
        /// Returns the root key the given absolute registry path starts with, or null.
        /// </summary>
        public static RegistryKey GetRoot( string registryPath )
        {
            RegistryKey root = null;
            if ( !string.IsNullOrEmpty( registryPath ) )
            {
                // Leading backslashes are dropped, so '\HKEY_USERS\S' still matches. Only full
                // root names are recognized, compared case-insensitively, so an abbreviation such
                // as HKCU gives null.
                registryPath = registryPath.TrimStart( '\\' );
                // HKEY_CURRENT_CONFIG and HKEY_PERFORMANCE_DATA are not in this list, so paths
                // under them count as unrooted.
                RegistryKey[] roots = new RegistryKey[] { Registry.ClassesRoot, Registry.CurrentUser, Registry.LocalMachine, Registry.Users };
                foreach ( RegistryKey candidate in roots )
                {
                    if ( registryPath.StartsWith( candidate.Name, StringComparison.OrdinalIgnoreCase ) )
                    {
                        root = candidate;
                        break;
                    }
                }
            }
            return root;
        }

        public static bool IsRooted( string registryPath )
        {
            return GetRoot( registryPath ) != null;
        }

        /// <summary>
        /// Returns the registry path without its root key.
        /// </summary>
        public static string GetRelativePath( string registryPath )
        {
            // Example: '\HKEY_CURRENT_USER\Software\A' is trimmed to
            // 'HKEY_CURRENT_USER\Software\A'. Cutting the 17-character root gives '\Software\A',
            // and the final trim gives 'Software\A'. A path without a known root, null included,
            // comes back unchanged.
            string relativePath = registryPath;
            RegistryKey root = GetRoot( registryPath );
            if ( root != null )
            {
                relativePath = relativePath.TrimStart( '\\' );
                relativePath = relativePath.Substring( root.Name.Length );
                relativePath = relativePath.TrimStart( '\\' );
            }
            return relativePath;
        }

        /// <summary>
        /// Splits at backslashes and drops empty segments, so 'Software\A\\B\Val', with its doubled
        /// separator, gives path 'Software\A\B\' (keeping a trailing backslash) and value 'Val'. A
        /// single segment gives an empty path. Null, empty or backslash-only input returns false
        /// with both outputs empty.
        /// </summary>
        private static bool DivideInPathAndValue( string fullPath, out string path, out string value )
        {
            bool divided = false;
            path = string.Empty;
            value = string.Empty;
            if ( !string.IsNullOrEmpty( fullPath ) )
            {
                string[] parts = fullPath.Split( new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries );
                if ( parts.Length != 0 )
                {
                    value = parts[parts.Length - 1];
                    for ( int i = 0; i < parts.Length - 1; i++ )
                    {
                        path = path + parts[i] + "\\";
                    }
                    divided = true;
                }
            }
            return divided;
        }

        #endregion

        #region ValueExists

        /// <summary>
        /// This form needs a leading root name. An unrooted path gives a null root, and so false.
        /// </summary>
        public static bool ValueExists( string registryPath )
        {
            RegistryKey root = GetRoot( registryPath );
            string relativePath = GetRelativePath( registryPath );
            return ValueExists( root, relativePath );
        }

        public static bool ValueExists( MsiRootKey rootKey, string keyValuePath )
        {
            return ValueExists( GetRootKey( rootKey ), keyValuePath );
        }

        public static bool ValueExists( RegistryKey rootKey, string keyValuePath )
        {
            string keyPath, valueName;
            // The split's return value is ignored. A path with fewer than two segments leaves
            // keyPath empty, and the overload below answers false for that.
            DivideInPathAndValue( keyValuePath, out keyPath, out valueName );
            return ValueExists( rootKey, keyPath, valueName );
        }

        public static bool ValueExists( MsiRootKey rootKey, string keyPath, string valueName )
        {
            return ValueExists( GetRootKey( rootKey ), keyPath, valueName );
        }

        public static bool ValueExists( RegistryKey rootKey, string keyPath, string valueName )
        {
            bool exists = false;
            // A null root or an empty key path or value name gives false without opening anything.
            // Names are compared case-insensitively, as the registry itself treats value names.
            if ( rootKey != null && !string.IsNullOrEmpty( keyPath ) && !string.IsNullOrEmpty( valueName ) )
            {
                MessageSender sender = new MessageSender( "RegistryEx" );
                sender.SetContext( "ValueExists()" );
                try
                {
                    RegistryKey key = GetKey( rootKey, keyPath );
                    if ( key != null )
                    {
                        foreach ( string name in key.GetValueNames() )
                        {
                            if ( string.Compare( name, valueName, StringComparison.OrdinalIgnoreCase ) == 0 )
                            {
                                exists = true;
                                break;
                            }
                        }
                    }
                }
                catch ( Exception ex )
                {
                    // Any exception while opening the key or listing its values is logged, and the
                    // method answers false.
                    sender.RaiseLogMessage( ex );
                }
            }
            return exists;
        }

        #endregion

        #region Names

        /// <summary>
        /// Returns an empty list when the key is missing or cannot be opened. The list is a new one
        /// that the caller may modify.
        /// </summary>
        public static List<string> GetSubKeyNames( string registryPath )
        {
            List<string> names = new List<string>();
            RegistryKey key = GetKey( registryPath );
            if ( key != null )
            {
                names.AddRange( key.GetSubKeyNames() );
            }
            return names;
        }

        public static List<string> GetValueNames( string registryPath )
        {
            List<string> names = new List<string>();
            RegistryKey key = GetKey( registryPath );
            if ( key != null )
            {
                names.AddRange( key.GetValueNames() );
            }
            return names;
        }

        #endregion

        #region GetValue

        public static T GetValue<T>( MsiRootKey rootKey, string keyPath, string valueName, T defaultValue )
        {
            return GetValue<T>( GetRootKey( rootKey ), keyPath, valueName, defaultValue );
        }

        /// <summary>
        /// Finds the value name case-insensitively, then converts it. A REG_MULTI_SZ (string[]) is
        /// joined with Environment.NewLine. A string, or any type other than T, is formatted as
        /// text and passed to General.ConvertString&lt;T&gt; with defaultValue. A value already of
        /// type T is returned as it is.
        /// </summary>
        public static T GetValue<T>( RegistryKey rootKey, string keyPath, string valueName, T defaultValue )
        {
            T result = defaultValue;
            MessageSender sender = new MessageSender( "RegistryEx" );
            sender.SetContext( "GetValue()" );
            try
            {
                if ( rootKey != null && !string.IsNullOrEmpty( keyPath ) && !string.IsNullOrEmpty( valueName ) )
                {
                    RegistryKey key = GetKey( rootKey, keyPath );
                    if ( key != null )
                    {
                        foreach ( string name in key.GetValueNames() )
                        {
                            if ( string.Compare( name, valueName, StringComparison.OrdinalIgnoreCase ) == 0 )
                            {
                                object rawValue = key.GetValue( name );
                                string text = null;
                                if ( rawValue != null )
                                {
                                    Type valueType = rawValue.GetType();
                                    if ( valueType == typeof( string[] ) )
                                    {
                                        text = string.Join( Environment.NewLine, (string[])rawValue );
                                    }
                                    else if ( valueType == typeof( string ) )
                                    {
                                        text = string.Format( "{0}", rawValue );
                                    }
                                    else if ( valueType == typeof( T ) )
                                    {
                                        // Only an exact runtime type match takes this branch, for
                                        // example Int32 for a DWORD read as int. Text stays null,
                                        // so ConvertString is skipped below. The same DWORD 5 read
                                        // as bool instead becomes the text '5'.
                                        result = (T)rawValue;
                                    }
                                    else
                                    {
                                        text = string.Format( "{0}", rawValue );
                                    }
                                }
                                // An empty string value, or a value whose data is null, leaves the
                                // result at defaultValue.
                                if ( !string.IsNullOrEmpty( text ) )
                                {
                                    result = General.ConvertString<T>( text, defaultValue );
                                }
                                // The first case-insensitive match ends the search.
                                break;
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // Errors from opening, reading or converting are logged, and the current result,
                // normally defaultValue, is returned.
                sender.RaiseLogMessage( ex );
            }
            return result;
        }

        public static T GetValue<T>( MsiRootKey rootKey, string keyValuePath, T defaultValue )
        {
            return GetValue<T>( GetRootKey( rootKey ), keyValuePath, defaultValue );
        }

        public static T GetValue<T>( RegistryKey rootKey, string keyValuePath, T defaultValue )
        {
            string keyPath, valueName;
            DivideInPathAndValue( keyValuePath, out keyPath, out valueName );
            return GetValue<T>( rootKey, keyPath, valueName, defaultValue );
        }

        public static T GetValue<T>( string registryPath, T defaultValue )
        {
            // Example: 'HKEY_LOCAL_MACHINE\Software\A\Val' gives root LocalMachine and relative
            // 'Software\A\Val'. That relative path then splits into key 'Software\A\' and value
            // 'Val'.
            RegistryKey root = GetRoot( registryPath );
            string relativePath = GetRelativePath( registryPath );
            return GetValue<T>( root, relativePath, defaultValue );
        }

        #endregion

        #region GetKey / KeyExists

        public static RegistryKey GetKey( string registryPath )
        {
            RegistryKey root = GetRoot( registryPath );
            string relativePath = GetRelativePath( registryPath );
            return GetKey( root, relativePath );
        }

        public static RegistryKey GetKey( MsiRootKey rootKey, string keyName )
        {
            return GetKey( GetRootKey( rootKey ), keyName );
        }

        /// <summary>
        /// Every reader and writer in this class opens keys through here. The key is opened in the
        /// current view and writability, and the result is null for a null root, an empty name, a
        /// missing key or any logged error. Each call opens a new handle that the returned
        /// RegistryKey owns.
        /// </summary>
        public static RegistryKey GetKey( RegistryKey rootKey, string keyName )
        {
            RegistryKey key = null;
            MessageSender sender = new MessageSender( "RegistryEx" );
            sender.SetContext( "GetKey()" );
            try
            {
                if ( rootKey != null && !string.IsNullOrEmpty( keyName ) )
                {
                    // Reading s_RegReadMode inside the lock means a concurrent Is64Mode set either
                    // finishes before this open or waits until the open has finished.
                    lock ( s_SyncRoot )
                    {
                        key = OpenSubKey( rootKey, keyName, !ReadOnlyAccess, s_RegReadMode );
                    }
                }
            }
            catch ( Exception ex )
            {
                sender.RaiseLogMessage( ex );
            }
            return key;
        }

        /// <summary>
        /// Existence is tested by opening the key, with write access unless ReadOnlyAccess is set.
        /// Any failure to open counts as not existing.
        /// </summary>
        public static bool KeyExists( string registryPath )
        {
            return GetKey( registryPath ) != null;
        }

        public static bool KeyExists( MsiRootKey rootKey, string keyName )
        {
            return GetKey( rootKey, keyName ) != null;
        }

        public static bool KeyExists( RegistryKey rootKey, string keyName )
        {
            return GetKey( rootKey, keyName ) != null;
        }

        #endregion

        #region Root keys

        public static string GetRootKeyName( int msiRootConstant )
        {
            return GetRootKey( msiRootConstant ).Name;
        }

        public static string GetRootKeyName( MsiRootKey msiRootConstant )
        {
            return GetRootKey( msiRootConstant ).Name;
        }

        public static RegistryKey GetRootKey( MsiRootKey msiRootConstant )
        {
            return GetRootKey( (int)msiRootConstant );
        }

        public static RegistryKey GetRootKey( int msiRootConstant )
        {
            RegistryKey root = null;
            switch ( msiRootConstant )
            {
                case (int)MsiRootKey.HKCR:
                    root = Registry.ClassesRoot;
                    break;
                case (int)MsiRootKey.HKCU:
                    root = Registry.CurrentUser;
                    break;
                case (int)MsiRootKey.HKLM:
                    root = Registry.LocalMachine;
                    break;
                case (int)MsiRootKey.HKU:
                    root = Registry.Users;
                    break;
                // Unknown constants, such as 7 or -1, map to HKEY_LOCAL_MACHINE rather than
                // failing.
                default:
                    root = Registry.LocalMachine;
                    break;
            }
            return root;
        }

        #endregion

        #region Write / Delete

        /// <summary>
        /// Joins key path and value name with one backslash. keyPath must start with a full root
        /// name, so 'HKEY_CURRENT_USER\Software\A' and 'Val' give
        /// 'HKEY_CURRENT_USER\Software\A\Val', written as REG_SZ.
        /// </summary>
        public static bool WriteValue( string keyPath, string valueName, string value )
        {
            return WriteValue( string.Format( "{0}\\{1}", keyPath, valueName ), value );
        }

        public static bool WriteValue( string registryPath, string value )
        {
            return WriteValue( registryPath, value, RegistryValueKind.String );
        }

        /// <summary>
        /// The int is stored as REG_DWORD.
        /// </summary>
        public static bool WriteValue( string keyPath, string valueName, int value )
        {
            return WriteValue( string.Format( "{0}\\{1}", keyPath, valueName ), value, RegistryValueKind.DWord );
        }

        public static bool WriteValue( string keyPath, string valueName, byte[] value )
        {
            return WriteValue( string.Format( "{0}\\{1}", keyPath, valueName ), value );
        }

        /// <summary>
        /// Byte arrays, including those from the three-argument overload above, are stored as
        /// REG_BINARY.
        /// </summary>
        public static bool WriteValue( string registryPath, byte[] value )
        {
            return WriteValue( registryPath, value, RegistryValueKind.Binary );
        }

        /// <summary>
        /// Deletes one value. RegistryKey.DeleteValue(string) throws when the value does not exist,
        /// and that exception is not caught here. A path that cannot be split, or a key that cannot
        /// be opened, does nothing.
        /// </summary>
        public static void DeleteValue( string registryPath )
        {
            string keyPath, valueName;
            if ( DivideInPathAndValue( registryPath, out keyPath, out valueName ) )
            {
                RegistryKey key = GetKey( keyPath );
                if ( key != null )
                {
                    key.DeleteValue( valueName );
                }
            }
        }

        public static void DeleteKey( string registryPath )
        {
            DeleteKey( registryPath, false );
        }

        /// <summary>
        /// Opens the parent and removes the whole subtree at registryPath with DeleteSubKeyTree.
        /// With deleteParentIfItBecomesEmpty it then walks upward, deleting each ancestor left with
        /// no subkeys and no values. The walk stops at the first ancestor that still has content or
        /// cannot be opened.
        /// </summary>
        public static void DeleteKey( string registryPath, bool deleteParentIfItBecomesEmpty )
        {
            if ( KeyExists( registryPath ) )
            {
                // Example: 'HKEY_CURRENT_USER\Software\A\B' gives parentPath
                // 'HKEY_CURRENT_USER\Software\A' and subKeyName 'B'.
                int separatorIndex = registryPath.LastIndexOf( "\\" );
                string parentPath = registryPath.Substring( 0, separatorIndex );
                string subKeyName = registryPath.Substring( parentPath.Length + 1 );
                RegistryKey parentKey = GetKey( parentPath );
                if ( parentKey != null )
                {
                    // Deleting needs the parent opened for writing, which GetKey requests only
                    // while ReadOnlyAccess is false.
                    parentKey.DeleteSubKeyTree( subKeyName );
                    if ( deleteParentIfItBecomesEmpty )
                    {
                        string[] names = parentKey.GetSubKeyNames();
                        if ( names == null || names.Length == 0 )
                        {
                            names = parentKey.GetValueNames();
                            if ( names == null || names.Length == 0 )
                            {
                                // For a key directly below a root, parentPath is the bare root
                                // name, which GetKey does not open. Such a key is therefore not
                                // deleted, and that also ends the upward walk.
                                DeleteKey( parentPath, true );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits off the value name and opens the deepest existing key on the path. It creates any
        /// missing subkeys below that key in one CreateSubKey call, then sets the value with the
        /// given kind and closes the key. Returns false when the path cannot be split or no key
        /// below the root exists. Exceptions from CreateSubKey or SetValue, for example on a key
        /// opened read-only, are not caught.
        /// </summary>
        private static bool WriteValue( string registryPath, object value, RegistryValueKind kind )
        {
            bool written = false;
            string keyPath, valueName;
            if ( DivideInPathAndValue( registryPath, out keyPath, out valueName ) )
            {
                string notExistingPart;
                RegistryKey key = FindExistingPartOfPath( keyPath, out notExistingPart );
                if ( key == null )
                {
                    return false;
                }
                if ( !string.IsNullOrEmpty( notExistingPart ) )
                {
                    // CreateSubKey gets the whole missing tail, such as 'A\B', and creates every
                    // level of it.
                    key = key.CreateSubKey( notExistingPart );
                }
                if ( key != null )
                {
                    key.SetValue( valueName, value, kind );
                    key.Close();
                    written = true;
                }
            }
            return written;
        }

        /// <summary>
        /// Walks up from keyName until a key opens, collecting the skipped segments. Example with
        /// only HKEY_CURRENT_USER\Software existing: 'HKEY_CURRENT_USER\Software\A\B\' fails, so it
        /// recurses on '...\Software\A' with lastPart 'B'. That fails too, so it recurses on
        /// '...\Software' with lastPart 'A', which opens and returns ''. On the way back
        /// notExistingPart becomes 'A', then 'A\B'. Reaching the bare root name yields null.
        /// </summary>
        private static RegistryKey FindExistingPartOfPath( string keyName, out string notExistingPart )
        {
            RegistryKey key = GetKey( keyName );
            notExistingPart = string.Empty;
            string parentPath, lastPart;
            if ( key == null && DivideInPathAndValue( keyName, out parentPath, out lastPart ) )
            {
                // TrimEnd removes the trailing backslash that DivideInPathAndValue leaves, so the
                // recursive GetKey sees '...\Software\A' rather than '...\Software\A\'.
                parentPath = parentPath.TrimEnd( '\\' );
                key = FindExistingPartOfPath( parentPath, out notExistingPart );
                notExistingPart = notExistingPart + "\\" + lastPart;
            }
            // Drops the leading backslash that the concatenation adds at the first missing level,
            // so '\A' becomes 'A'.
            notExistingPart = notExistingPart.TrimStart( '\\' );
            return key;
        }

        #endregion
        #endregion
    }
}
