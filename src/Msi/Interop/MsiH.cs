using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace Siemens.Automation.Setup.Core.Msi.Interop
{
  /// <summary>
  /// Provide help methods for accessing the msi.dll of the Windows Installer
  /// </summary>
  /// <remarks>    
  /// H means Helper
  /// </remarks>
  public sealed class MsiH
  {
    /// <summary>
    /// Gets information about installed products.
    /// </summary>
    /// <param name="product">Product code of the product. 
    /// This must be the product code for the product.</param>
    /// <param name="property">Name of the property to return.</param>
    /// <param name="value">String buffer that receives the requested property 
    /// value. If NULL, valueSize receives the number of characters (not bytes) 
    /// required to hold the property value. If the buffer is not NULL, on 
    /// input it contains the number of characters (not bytes) in the buffer and 
    /// on output contains the number of characters returned in valueSize.</param>
    /// <param name="valueSize">Pointer to a variable that on input contains the 
    /// size, in characters, of the value buffer, and on output receives the size 
    /// of the property value, in characters. The returned value size does not 
    /// include the terminating null character.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370130.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiGetProductInfoW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiGetProductInfo(
       [MarshalAs(UnmanagedType.LPWStr), In] string product,
       [MarshalAs(UnmanagedType.LPWStr), In] string property,
       StringBuilder value, ref uint valueSize);

    /// <summary>
    /// Determines which of the patch packages given in a list can be applied 
    /// to the specified installed product.
    /// </summary>
    /// <param name="productPackagePath">Path to the product image.</param>
    /// <param name="patchInfo">Must be zero, or must equal the 
    /// MSIPATCH_THIS_INSTALL parameter value, if the specified input product
    /// is already installed.</param>
    /// <param name="patchInfos">An array of MSIPATCHSEQUENCEINFO structures 
    /// that contain the patches to evaluate against the specified product.
    /// When the function returns successfully, the array contains the result 
    /// of the patch-evaluation operation.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370133.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiDetermineApplicablePatchesW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiDetermineApplicablePatches(
      [MarshalAs(UnmanagedType.LPWStr), In] string productPackagePath,
      [In()] uint patchInfo,
      [In(), Out(), MarshalAs(UnmanagedType.LPArray)] MSIPATCHSEQUENCEINFO[] patchInfos);

    /// <summary>
    /// Extracts XML information about one or more patches.
    /// </summary>
    /// <param name="patchPath">Full path to the patch package.</param>
    /// <param name="reserved">Reserved. Must be zero.</param>
    /// <param name="xmlData">On input, the address of a variable that receives 
    /// a pointer to the string that contains the XML data. It is the 
    /// responsibility of the calling application to free this memory by calling 
    /// CoTaskMemFree. This parameter can be NULL if only the buffer size is 
    /// required. If NULL, dataLen returns the buffer size required to hold the 
    /// XML data.</param>
    /// <param name="dataLen">The size, in characters, of the buffer pointed to 
    /// by xmlData. This parameter is ignored if xmlData is not NULL, On output, 
    /// receives the length of the data.</param>
    [DllImport("msi.dll", EntryPoint = "MsiExtractPatchXMLDataW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiExtractPatchXMLData(
      [MarshalAs(UnmanagedType.LPWStr), In] string patchPath,
      [In()] uint reserved,
      [Out(), MarshalAs(UnmanagedType.LPWStr), Optional] string xmlData,
      [In(), Out(), Optional] ref uint dataLen);

    /// <summary>
    /// Executes a 'standard' action or starts a user interface (UI) sequence 
    /// (given a handle to an installation).
    /// </summary>
    /// <param name="hInstall">The handle for the installation.</param>
    /// <param name="szAction">The name of the action, such as CostInitialize, 
    /// FileCost, CostFinalize, or InstallValidate.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370536.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiDoActionW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiDoAction(IntPtr hInstall, string szAction);

    /// <summary>
    /// Retrieves the cost, either uncompressed or temporary, of a component 
    /// associated with an installation session.
    /// </summary>
    /// <param name="hInstall">The handle for the installation.</param>
    /// <param name="szComponent">The name of the component for which the data 
    /// is being returned.</param>
    /// <param name="dwIndex">The 0-based index of the drive for which the data 
    /// is being returned. Use 0 for the first drive, 1 for the second drive, and 
    /// so on until ERROR_NO_MORE_ITEMS is returned.</param>
    /// <param name="iState">The installation state of the component.</param>
    /// <param name="lpDriveBuf">A null-terminated string containing the name 
    /// of the volume on the drive where the cost was calculated. If there is no 
    /// volume name, this value will be an arbitrary letter followed by a colon.</param>
    /// <param name="pcchDriveBuf">A pointer to the maximum number of 
    /// characters in the buffer represented by the previous parameter.</param>
    /// <param name="piCost">The necessary amount of space, in 512-byte blocks, 
    /// to install the specified component on this drive.</param>
    /// <param name="pTempCost">The maximum temporary space required, in 512-byte 
    /// blocks, on the drive during the installation of the specified component. 
    /// If the cost values are not available, this value will be zero.</param>
    /// <returns>see: http://msdn.microsoft.com/en-us/library/aa370029.aspx</returns>
    [DllImport("msi.dll", EntryPoint = "MsiEnumComponentCostsW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiEnumComponentCosts(
        IntPtr hInstall,
        string szComponent,
        int dwIndex,
        INSTALLSTATE iState,
        [MarshalAs(UnmanagedType.LPWStr)] string lpDriveBuf,
        ref int pcchDriveBuf,
        ref int piCost,
        ref int pTempCost);

    /// <summary>
    /// Enumerates through all the products currently advertised or installed.
    /// </summary>
    /// <param name="iProductIndex">Zero-based index to the next product to be 
    /// enumerated. Use 0 to get the first product.</param>
    /// <param name="lpProductBuf">String buffer that receives the product code 
    /// of the next qualifying installed product. This buffer should be at least 
    /// 39 characters in size.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370101.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiEnumProductsW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    private static extern MSIERROR MsiEnumProducts(
      int iProductIndex,
      StringBuilder lpProductBuf);

    /// <summary>
    /// Enumerates installed products that are related to a given product.
    /// </summary>
    /// <param name="upgradeCode">The upgrade code for which to get related 
    /// products.</param>
    /// <param name="dwReserved">Reserved for future use. Must be zero.</param>
    /// <param name="iProductIndex">Zero-based index to the next product to be 
    /// enumerated. Use 0 to get the first product.</param>
    /// <param name="lpProductBuf">String buffer that receives the product code 
    /// of the next qualifying installed product.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370120.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiEnumRelatedProductsW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiEnumRelatedProducts(
      string upgradeCode,
      int dwReserved,
      int iProductIndex,
      [MarshalAs(UnmanagedType.LPWStr)] string lpProductBuf);

    /// <summary>
    /// Gets cost information for a feature and, optionally, subfeatures and 
    /// child features.
    /// </summary>
    /// <param name="hInstall"> Handle for the installation.</param>
    /// <param name="szFeature">The name of the feature for which the data is 
    /// being returned.</param>
    /// <param name="iCostTree">Specifies whether the cost for the specified 
    /// feature should include subfeatures or child features in the size 
    /// calculation.</param>
    /// <param name="iState">Defines whether the cost calculation will be for 
    /// local or source installation.</param>
    /// <param name="piCost">Returns the cost of the feature, based upon the 
    /// iCostTree parameter.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa369528.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiGetFeatureCostW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiGetFeatureCost(
      IntPtr hInstall,
      string szFeature,
      MsiCostTree iCostTree,
      INSTALLSTATE iState,
      out int piCost);

    /// <summary>
    /// Specifies the action state of a feature.
    /// </summary>
    /// <param name="hInstall">Handle for the installation.</param>
    /// <param name="szFeature">Name of the feature; corresponds to the Feature column 
    /// in both the Feature and FeatureComponent tables.</param>
    /// <param name="iState">The installation state to assign the feature: 
    /// INSTALLSTATE_ADVERTISED, INSTALLSTATE_ABSENT, INSTALLSTATE_LOCAL, 
    /// INSTALLSTATE_SOURCE, or INSTALLSTATE_DEFAULT, if the request is successful.
    /// To clear a feature that had been specified local or source, use the value 
    /// INSTALLSTATE_UNKNOWN.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370556.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiSetFeatureStateW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiSetFeatureState(
        IntPtr hInstall,
        [MarshalAs(UnmanagedType.LPWStr)] string szFeature,
        INSTALLSTATE iState);

    /// <summary>
    /// Specifies the action state of a component .
    /// </summary>
    /// <param name="hInstall">Handle for the installation.</param>
    /// <param name="szComponent">Name of the component; corresponds to the 
    /// Component column in the Component table.</param>
    /// <param name="iState">The installation state to assign the component: 
    /// INSTALLSTATE_LOCAL, INSTALLSTATE_SOURCE, or INSTALLSTATE_DEFAULT.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370557.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiSetComponentStateW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiSetComponentState(
        IntPtr hInstall,
        [MarshalAs(UnmanagedType.LPWStr)] string szComponent,
        INSTALLSTATE iState);

    /// <summary>
    /// Enables the programmer to set the user interface (UI) level during a 
    /// CustomAction.</summary>
    /// <param name="hInstall">The installation handle.</param>
    /// <param name="iInstallLevel">The UI level, between 2 and 5. INSTALLLEVEL_BASIC = 2, 
    /// INSTALLLEVEL_REDUCED = 3, INSTALLLEVEL_DEFAULT = 4, INSTALLLEVEL_MAXIMUM = 5. 
    /// Other values cause an error.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370094.aspx</remarks>
    [DllImport("msi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiSetInstallLevel(
        IntPtr hInstall,
        int iInstallLevel);

    /// <summary>
    /// Gets the installed and action states for a feature.
    /// </summary>
    /// <param name="hInstall">Handle for the installation.</param>
    /// <param name="szFeature">Name of the feature; corresponds to the Feature 
    /// column in the Feature table.</param>
    /// <param name="piInstalled">Pointer to a variable that receives the 
    /// installed state for the feature; it can be 
    /// INSTALLSTATE_ADVERTISED, INSTALLSTATE_ABSENT, INSTALLSTATE_LOCAL, 
    /// INSTALLSTATE_SOURCE, or INSTALLSTATE_DEFAULT, if the call is 
    /// successful.</param>
    /// <param name="piAction">Pointer to a variable that receives the action 
    /// state for the feature; it can be INSTALLSTATE_ABSENT, INSTALLSTATE_LOCAL, 
    /// INSTALLSTATE_SOURCE, or INSTALLSTATE_DEFAULT, if the call is successful.
    /// </param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370097.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiGetFeatureStateW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiGetFeatureState(
        IntPtr hInstall,
        [MarshalAs(UnmanagedType.LPWStr)] string szFeature,
        out INSTALLSTATE piInstalled,
        out INSTALLSTATE piAction);

    /// <summary>
    /// Gets the installed and requested states for a specified component.
    /// </summary>
    /// <param name="hInstall">Handle for the installation.</param>
    /// <param name="szComponent">Name of the component; corresponds to the 
    /// Component column in the Component table.</param>
    /// <param name="piInstalled">Pointer to a variable that receives 
    /// the installed state for the component; it can be INSTALLSTATE_LOCAL, 
    /// INSTALLSTATE_SOURCE, that is, the component is installed, 
    /// INSTALLSTATE_ABSENT, when it is not installed, or INSTALLSTATE_UNKNOWN, 
    /// in the case of an error.</param>
    /// <param name="piAction">Pointer to a variable that receives 
    /// the requested state for the component; it can be INSTALLSTATE_LOCAL, 
    /// INSTALLSTATE_SOURCE, that is, the component will be installed, 
    /// INSTALLSTATE_ABSENT, the component will not be installed, or 
    /// INSTALLSTATE_UNKNOWN, in the case of an error.</param>
    /// <returns>http://msdn.microsoft.com/en-us/library/aa369964.aspx</returns>
    [DllImport("msi.dll", EntryPoint = "MsiGetComponentStateW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiGetComponentState(
        IntPtr hInstall,
        [MarshalAs(UnmanagedType.LPWStr)] string szComponent,
        out INSTALLSTATE piInstalled,
        out INSTALLSTATE piAction);

    /// <summary>
    /// Returns a handle to table records for the tables in the database 
    /// schema.
    /// </summary>
    /// <param name="database">Database handle.</param>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="recordHandle">Receives a handle to a record with column 
    /// definitions for the table.</param>
    /// <returns>http://msdn.microsoft.com/en-us/library/aa364336.aspx</returns>
    /// <example>
    /// IntPtr hPK; 
    /// MsiDatabaseGetPrimaryKeys(hDb, TableName, out hPK); 
    /// string[] Columns = RecordToArray(hPK); 
    /// MsiCloseHandle(hPK); 
    /// </example>
    [DllImport("msi.dll", EntryPoint = "MsiDatabaseGetPrimaryKeysW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiDatabaseGetPrimaryKeys(
        IntPtr database,
        [MarshalAs(UnmanagedType.LPWStr)] string tableName,
        out IntPtr recordHandle);

    /// <summary>
    /// Executes a standard action or user interface sequence, based upon 
    /// the option value.
    /// </summary>
    /// <param name="hInstall">Handle for the installation.</param>
    /// <param name="tableName">
    /// One of the standard action or user interface sequence names: 
    /// 'AdminExecuteSequence', 'AdminUISequence', 
    /// 'AdvtExecuteSequence', 'InstallExecuteSequence', or 'InstallUISequence'.
    /// </param>
    /// <param name="iSequenceMode">Type of sequencing to evaluate. 
    /// Can be -1 (SEQUENCE_TYPE_ADMIN) or -3 (SEQUENCE_TYPE_ADVERTISED).</param>
    /// <returns></returns>
    [DllImport("msi.dll", EntryPoint = "MsiSequenceW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiSequence(
        IntPtr hInstall,
        string tableName,
        int iSequenceMode);

    /// <summary>
    /// Opens an installation package by using a specified installation context.
    /// </summary>
    /// <param name="package">Path to an installation package.</param>
    /// <param name="options">Options can consist of one of the values for 
    /// supplying a path to the package and combinations of the option values.</param>
    /// <param name="product">A string buffer that receives the product code.
    /// If options is MSIOPENPACKAGEFLAGS_IGNOREMACHINESTATE, the function 
    /// copies the product code from the Product Code property. If options is 
    /// MSIOPENPACKAGEFLAGS_DISABLEROLLBACK and the package contains a blank or 
    /// missing ProductCode property, after the function returns successfully,
    /// this parameter includes the generated product code string. Otherwise, the 
    /// function copies the product code of the existing product if there is one; or
    /// after success, the generated product code that was used for the installation.
    /// </param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa369777.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiOpenPackageExW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiOpenPackageEx(string package, int options, out IntPtr product);

    /// <summary>
    /// Sets the value of a named property.
    /// </summary>
    /// <param name="hInstall">The installation handle.</param>
    /// <param name="szName">The name of the property.</param>
    /// <param name="szValue">The value of the property.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370328.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiSetPropertyW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiSetProperty(IntPtr hInstall, string szName, string szValue);

    /// <summary>
    /// Retrieves the value of a property.
    /// </summary>
    /// <param name="hInstall">The installation handle.</param>
    /// <param name="szName">The name of the property.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370028.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiGetPropertyW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiGetProperty(
      IntPtr hInstall,
      string szName,
      [Out()] StringBuilder szValueBuf,
      ref int pchValueBuf);

    /// <summary>
    /// Gets a database handle.
    /// </summary>
    /// <param name="hInstall">The installation handle.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa369940.aspx</remarks>
    [DllImport("msi.dll", ExactSpelling = true)]
    public static extern IntPtr MsiGetActiveDatabase(IntPtr hInstall);

    /// <summary>
    /// Sets the full path associated with a target for an installation session.
    /// </summary>
    /// <param name="hInstall">Installation handle.</param>
    /// <param name="szFolder">Path folder identifier used internally by Windows 
    /// Installer.</param>
    /// <param name="szFolderPath">The full path associated with the target. The maximum 
    /// length of this string is 512 characters.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370555.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiSetTargetPathW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiSetTargetPath(
      IntPtr hInstall,
      string szFolder,
      string szFolderPath);

    /// <summary>
    /// Evaluates a conditional statement and returns one of four values: 
    /// MSICONDITION_FALSE, MSICONDITION_TRUE, MSICONDITION_ERROR, or 
    /// MSICONDITION_NONE, indicating that no value was returned, such as 
    /// for an empty string.
    /// </summary>
    /// <param name="hInstall">Handle for the installation.</param>
    /// <param name="szCondition">Logical expression.</param>
    /// <returns>Output value of the logical expression.</returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370024.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiEvaluateConditionW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern int MsiEvaluateCondition(
      IntPtr hInstall,
      string szCondition);

    /// <summary>
    /// Applies a transform to an installation database. See MsiDatabaseMerge.
    /// </summary>
    /// <param name="database">The database to which the transform is applied.
    /// </param>
    /// <param name="transformFile">If the value of szTransformFile is NULL, the 
    /// specified database (hDatabase) is assumed to already be mapped into 
    /// memory, and the behavior is the same as if the 
    /// MSITRANSFORM_ERROR_HANDLE_ERROR flag was specified. If the value of 
    /// szTransformFile is not NULL, it contains the full path to the transform 
    /// file to be applied.
    /// </param>
    /// <param name="errorConditions">Contains a set of bit flags identifying the 
    /// error conditions to be suppressed when applying the transform.</param>
    /// <returns>see: http://msdn.microsoft.com/en-us/library/aa368631.aspx</returns>
    [DllImport("msi.dll", EntryPoint = "MsiDatabaseApplyTransformW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiDatabaseApplyTransform(
      IntPtr database,
      [MarshalAs(UnmanagedType.LPWStr)] string transformFile,
      MSITRANSFORMERRORCONDITIONS errorConditions);

    /// <summary>
    /// Generates a transform describing the difference between two databases,
    /// and stores the transform in a transform file.
    /// </summary>
    /// <param name="database">The handle of database to be compared to the 
    /// handle of the reference database.</param>
    /// <param name="databaseReference">The handle of the reference database to 
    /// which the database is compared.</param>
    /// <param name="transformFile">The full path of the transform file where the 
    /// differences are stored.</param>
    /// <param name="reserved1">This parameter is reserved and must be zero.</param>
    /// <param name="reserved2">This parameter is reserved and must be zero.</param>
    /// <returns>http://msdn.microsoft.com/en-us/library/aa368632.aspx</returns>
    [DllImport("msi.dll", EntryPoint = "MsiDatabaseGenerateTransformW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiDatabaseGenerateTransform(
      IntPtr database,
      IntPtr databaseReference,
      [MarshalAs(UnmanagedType.LPWStr)] string transformFile,
      Int32 reserved1,
      Int32 reserved2);

    /// <summary>
    /// Applies a patch to an administrative image or to an installed product.
    /// </summary>
    /// <param name="patchPackage">Full path to the patch package.</param>
    /// <param name="installPackage">Full path to an administrative image. Use 
    /// NULL if the patch is to be applied to a product that is already installed.</param>
    /// <param name="installType">A value from the INSTALLTYPE enumeration that 
    /// describes the type of installation.</param>
    /// <param name="commandLine">Command-line properties that are applied to an 
    /// administrative installation.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370834.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiApplyPatchW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern uint MsiApplyPatch(
      [MarshalAs(UnmanagedType.LPWStr)] string patchPackage,
      [MarshalAs(UnmanagedType.LPWStr)] string installPackage,
      INSTALLTYPE installType,
      [MarshalAs(UnmanagedType.LPWStr)] string commandLine);

    /// <summary>
    /// Applies multiple patches to a specified product. The patches must already 
    /// be cached on the computer.
    /// </summary>
    /// <param name="patchPackages">Multi-SZ string with the list of patch codes. 
    /// No validation is performed on the format of the patch codes. Each patch 
    /// code is separated with a semicolon and can be either formatted 
    /// with braces or without. For example, "{DF778BE1-CB47-4E3E-A65C-BBAC92E2A3BB}; 
    /// AAAAAAAA-1111-1111-3333-1234567890AB.</param>
    /// <param name="productCode">Code of the product to be patched.
    /// </param>
    /// <param name="propertiesList">Multi-SZ string with the list of public 
    /// properties and their values in the form: "PROPERTY1=VALUE1\0PROPERTY2=VALUE2\OPROPERTY3=\0"</param>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa367561.aspx</remarks>
    /// <returns>The function allocates and returns a pointer to an array of 
    ///  MSI_OSPATCH_INFO structures (sizeof(MSI_OSPATCH_INFO) = 72). The 
    ///  application calling this function is responsible for deallocating the 
    ///  array in the configuration.</returns>
    [DllImport("msi.dll", EntryPoint = "MsiApplyMultiplePatchesW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern uint MsiApplyMultiplePatches(
      [MarshalAs(UnmanagedType.LPWStr)] string patchPackages,
      [MarshalAs(UnmanagedType.LPWStr)] string productCode,
      [MarshalAs(UnmanagedType.LPWStr)] string propertiesList);
    
    /// <summary>
    /// Sets the external user-interface (UI) handling to specified 
    /// category of messages.
    /// </summary>
    /// <param name="handler">This parameter is the address of a 
    /// client-defined message-handler function. This function must be of 
    /// the format specified by INSTALLUI_HANDLERA.
    /// </param>
    /// <param name="messageFilter">Specifies which messages will be sent to
    /// the callback function.
    /// </param>
    /// <param name="context">Single variable of any type.</param>
    /// <returns>If the function succeeds, the return value is the previous
    /// client handler function. If there was no previous function, the 
    /// return value is NULL.
    /// </returns>
    [DllImport("msi.dll", EntryPoint = "MsiSetExternalUIW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern InstallUIHandler MsiSetExternalUI(
      InstallUIHandler handler,
      int messageFilter,
      IntPtr context);

    /// <summary>
    /// Get the version and language of a file
    /// </summary>
    /// <param name="filePath">File to get info for</param>
    /// <param name="versionBuf">A string buffer that receives the product version.</param>
    /// <param name="versionBufSize">On input, specifies the maximum number of 
    /// characters that the version buffer can hold, including the terminating 
    /// null character. On output, receives the number of characters in the 
    /// product version buffer, excluding the terminating null character.
    /// </param>
    /// <param name="langBuf">A string buffer that receives the product language.</param>
    /// <param name="langBufSize">On input, specifies the maximum number of 
    /// characters that the language buffer can hold, including the terminating 
    /// null character. On output, receives the number of characters in the 
    /// product language buffer, excluding the terminating null character.
    /// </param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370947.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiGetFileVersionW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern UInt32 MsiGetFileVersion(
      string filePath,
      [MarshalAs(UnmanagedType.LPTStr)] string versionBuf,
      ref int versionBufSize,
      [MarshalAs(UnmanagedType.LPTStr)] string langBuf,
      ref int langBufSize);

    /// <summary>
    /// Enables logging for a custom action. This function can be called from within 
    /// a deferred execution custom action. Since deferred execution custom actions 
    /// run without an installation handle, it is the only way to enable logging in a 
    /// deferred execution custom action.
    /// </summary>
    /// <param name="logMode">Type of information that the Windows Installer 
    /// logs in the installation log file.</param>
    /// <param name="logFile">File that receives the logging information. The 
    /// maximum length is MAX_PATH.</param>
    /// <param name="logAttributes">To flush data to the log after each line is 
    /// written, pass INSTALLLOGATTRIBUTES_FLUSHEACHLINE. To append to the log, 
    /// pass INSTALLLOGATTRIBUTES_APPEND. Both flags can be used.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa370029.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiEnableLogW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiEnableLog(INSTALLLOGMODE logMode, string logFile, INSTALLLOGATTRIBUTES logAttributes);
    
    /// <summary>
    /// Sets the user interface level for the current installation.
    /// </summary>
    /// <param name="UILevel">User interface level for the current installation.
    /// </param>
    /// <param name="hWnd">Handle of the parent or owner window. 
    /// If hWnd is not NULL, it must be a valid handle to a window.
    /// </param>
    /// <returns>returns the previous user interface level for this installation.
    /// </returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa368083.aspx</remarks>
    [DllImport("msi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern INSTALLUILEVEL MsiSetInternalUI(INSTALLUILEVEL UILevel, ref IntPtr hWnd);

    /// <summary>
    /// Installs or configures a product.    
    /// </summary>
    /// <param name="packagePath">Path to the MSI package.</param>
    /// <param name="commandLine">Value of public properties for this 
    /// installation. This parameter can be null.</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa368070.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiInstallProductW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern UInt32 MsiInstallProduct(string packagePath, string commandLine);

    /// <summary>
    /// Formats the specified record string.
    /// </summary>
    /// <param name="hInstall">The installation handle.</param>
    /// <param name="hRecord">The formatted string.</param>
    /// <param name="szResultBuf">A string buffer to receive the formatted string.</param>
    /// <param name="pcchResultBuf">On input, size of the formatted string buffer.
    /// On output, the number of characters in the formatted string.
    /// </param>
    /// <returns></returns>
    /// <remarks>For more information and return codes see:
    /// http://msdn.microsoft.com/en-us/library/aa370023.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiFormatRecordW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiFormatRecord(
      IntPtr hInstall,
      IntPtr hRecord,
      [MarshalAs(UnmanagedType.LPTStr)] string szResultBuf,
      ref int pcchResultBuf);

    /// <summary>
    /// Gets the last error that occurred during the most recent installation 
    /// action.
    /// </summary>
    /// <returns></returns>
    /// <remarks>For more info see: 
    /// http://msdn.microsoft.com/en-us/library/aa369955.aspx</remarks>
    [DllImport("msi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern IntPtr MsiGetLastErrorRecord();

    /// <summary>
    /// Gets a database handle. This is a wrapper function for the MsiOpenDatabase; 
    /// this wrapper uses the 2003 overload for the path parameter.
    /// </summary>
    ///<param name="databasePath">The path to the database to open.</param>
    ///<param name="persist">Specifies whether to open the database in read-only or 
    ///transacted mode. For a list of possible values, see OpenDatabase Modes. 
    ///This enumeration also provides options for creating a new, temporary 
    ///database that has not yet been persisted to disk.</param>
    ///<param name="database">An uninitialized handle that is initialized as a 
    /// database handle and can be used by the other functions</param>
    /// <returns></returns>
    /// <remarks>http://msdn.microsoft.com/en-us/library/aa369831.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiOpenDatabaseW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern uint MsiOpenDatabase(string databasePath, Int32 persist, out IntPtr database);

    /// <summary>
    /// Closes an open object handle.
    /// </summary>
    /// <param name="database">The database to close</param>
    /// <remarks>For more information and return codes see:
    /// http://msdn.microsoft.com/en-us/library/aa369284.aspx</remarks>
    /// <returns></returns>
    [DllImport("msi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern uint MsiCloseHandle(IntPtr database);

    /// <summary>
    /// Persists in-memory database changes to disk.
    /// </summary>
    /// <param name="database">The handle of the database to be committed.</param>
    /// <returns></returns>
    /// <remarks>For more information and return codes see:
    /// http://msdn.microsoft.com/en-us/library/aa369784.aspx</remarks>
    [DllImport("msi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern uint MsiDatabaseCommit(IntPtr database);

    /// <summary>
    /// Enumerates all the patches applied to a product with a user SID.
    /// </summary>
    /// <param name="szProductCode">Pointer to a null-terminated string that 
    /// specifies GUID of the product. If szProductCode is NULL or a pointer 
    /// to an empty string, all the patches registered in the system are 
    /// enumerated. If szUserSid is NULL and you specify a non-NULL value for 
    /// szProductCode, MsiEnumPatchesEx enumerates the patches for that product 
    /// that have been applied to all product instances of that product across 
    /// all user accounts on the computer. If both szProductCode and szUserSid 
    /// are non-NULL values, MsiEnumPatchesEx enumerates all the patches for the 
    /// specified product in the user account represented by sz szUserSid.</param>
    /// <param name="szUserSid">Pointer to a null-terminated string that specifies 
    /// the security identifier (SID) of the account.</param>
    /// <param name="dwContext">Restricts the results of MsiEnumPatchesEx. 
    /// Must be one of the following values: MSIINSTALLCONTEXT.MSIINSTALLCONTEXT
    /// _USERMANAGED, MSIINSTALLCONTEXT_USERUNMANAGED, 
    /// MSIINSTALLCONTEXT_MACHINE, or MSIINSTALLCONTEXT_ALL.</param>
    /// <param name="dwFilter">Combination of filter flags that specify which 
    /// patches the function enumerates.</param>
    /// <param name="dwIndex">Specifies the membership index of the patch.</param>
    /// <param name="szPatchCode">Pointer to a buffer of length MAX_GUID_CHARACTERS 
    /// + 1. On successful return from the function, this buffer contains the 
    /// string representation of the GUID for the patch package with membership 
    /// index dwIndex.</param>
    /// <param name="szTargetProductCode">Pointer to a buffer of length 
    /// MAX_GUID_CHARACTERS + 1. On successful return from the function, when 
    /// the patch with index dwIndex in the enumeration applies to an installed 
    /// instance of some target product, this parameter points to a null-terminated 
    /// string that contains the product code of that product. The string also 
    /// identifies the package installed on the computer to which the patch applies.
    /// </param>
    /// <param name="pdwTargetProductContext">Pointer to an integer value. On 
    /// successful return from the function, when the patch with index dwIndex 
    /// in the enumeration applies to an installed instance of some target product, 
    /// this parameter points to a value that indicates which user account that 
    ///instance of the target product is installed for. The value is one of the 
    /// MsiInstallContext values.</param>
    /// <param name="szTargetUserSid">pointer to an integer of length pcchTargetUserSid.
    /// On successful return from the function, pcchTargetUserSid points to an integer 
    /// whose value is the length of data written to the location pointed to by 
    /// szTargetUserSid, not including the terminating null, if the patch with membership 
    /// index dwIndex is enumerated and the identified target product instance is installed 
    /// under a user account rather than machine-wide. If the patch with membership index 
    /// dwIndex applies to a target product instance that is installed machine-wide, 
    /// the integer that pdwTargetUserSidLen points to has the value zero.</param>
    /// <param name="pcchTargetUserSid">On successful return from the function,
    /// this location pointed to this variable will contain the length of the SID.
    /// </param>
    /// <remarks>For more information and return codes see:
    /// http://msdn.microsoft.com/en-us/library/aa369336.aspx</remarks>
    /// <returns></returns>
    [DllImport("msi.dll", EntryPoint = "MsiEnumPatchesExW", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.StdCall, ExactSpelling = true)]
    private static extern MSIERROR MsiEnumPatchesEx(
      string szProductCode,
      string szUserSid,
      uint dwContext,
      uint dwFilter,
      uint dwIndex,
      StringBuilder szPatchCode,
      StringBuilder szTargetProductCode,
      out object pdwTargetProductContext,
      StringBuilder szTargetUserSid,
      ref uint pcchTargetUserSid);

    /// <summary>
    /// Returns patch information for a product installed for a user.
    /// </summary>
    /// <param name="szPatchCode">The Patch GUID, for example {FFFFFFFF-000F-11D4-A000-004005263988}.
    /// This parameter is required.</param>
    /// <param name="szProductCode">The product code for one instance of the 
    /// product registered for the specified user and context for which patches 
    /// are being enumerated, for example {11111111-001F-11D4-A000-004005263988}. 
    /// This value must not be NULL. The function does not enumerate patches for 
    /// products that are not installed within the given user management context.
    /// This parameter is required.</param>
    /// <param name="szUserSid">The string form of the security identifier (SID) 
    /// of the account that registered the product for which patches are being 
    /// enumerated. If this parameter is NULL, the SID of the current user is used.</param>
    /// <param name="dwContext">Specifies which user management context to enumerate 
    /// patches within. If set to MSIINSTALLCONTEXT_ALL, patches for a given product 
    /// within all three contexts are enumerated. This parameter is required.</param>
    /// <param name="szProperty">The name of the requested or returned information 
    /// about the specified product. For the possible values, see Patch Attributes. 
    /// This parameter is required.
    /// Example: LocalPackage</param>
    /// <param name="lpValue">Buffer that receives the requested information; this 
    /// information is one of a set of values found in the MSIPATCHDATA structure.
    /// This parameter is required.</param>
    /// <param name="pcchValue">Pointer to a bufffer. On input, it contains the 
    /// size of the buffer variable lpValue as an integer; if the information is a 
    /// string and longer than this value, then it is truncated. On output, it 
    /// contains the character count of the returned data without the terminating
    /// null character. If the size was not large enough for the full string value, 
    /// the value returned will be the number of characters in the truncated string.
    /// This parameter is required.
    /// If lpValue is NULL, no information is returned, pcchValue returns the length of 
    /// the value, and the return value is ERROR_MORE_DATA.
    /// If lpValue is not NULL, and pcchValue is NULL, the call returns ERROR_INVALIDPARAMETER.
    /// </param>
    /// <returns>Returns ERROR_SUCCESS if the function succeeds, ERROR_BAD_CONFIGURATION 
    /// if the product code is invalid, ERROR_UNKNOWN_PRODUCT if the product is not 
    /// installed, ERROR_INVALID_PARAMETER if a parameter is invalid, or ERROR_MORE_DATA 
    /// if the value supplied by lpValue is insufficient.</returns>
    /// <remarks>For more information and return codes see:
    /// http://msdn.microsoft.com/en-us/library/aa370112.aspx</remarks>
    [DllImport("msi.dll", EntryPoint = "MsiGetPatchInfoExW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    private static extern MSIERROR MsiGetPatchInfoEx(
      string szPatchCode,
      string szProductCode,
      string szUserSid,
      MSIINSTALLCONTEXT dwContext,
      string szProperty,
      [Out()] StringBuilder lpValue,
      ref uint pcchValue);

    /// <summary>
    /// Uninstalls patches from the specified product. Patches can be removed from 
    /// selected installed instances of the product or from all instances of the 
    /// product if no set of targets is specified.
    /// </summary>
    /// <param name="patchList">Pointer to a null-terminated string that specifies 
    /// a semicolon-delimited list of patch code GUIDs for the patches that are 
    /// to be removed from the product.</param>
    /// <param name="productCode">Product code that is specified as a 
    /// null-terminated string GUID.</param>
    /// <param name="uninstallType">A value of type INSTALLTYPE that indicates 
    /// either that patches are to be removed completely from the specified 
    /// product or that only the effect of the patch on a specific instance of 
    /// the product is to be removed.</param>
    /// <param name="propertyList">Pointer to a null-terminated string that 
    /// contains an optional list of properties and their values that are to be 
    /// set during the uninstallation process. Generally used to set the property 
    /// values needed to gain access to an installed instance of the product that 
    /// the user does not currently have sufficient privileges to access.</param>
    /// <remarks>For more information and return codes see:
    /// http://msdn.microsoft.com/en-us/library/aa369797.aspx</remarks>
    /// <returns></returns>
    [DllImport("msi.dll", EntryPoint = "MsiRemovePatchesW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern MSIERROR MsiRemovePatches(string patchList,
      string productCode,
      INSTALLTYPE uninstallType,
      string propertyList);
    #region Additional features
    /// <summary>
    /// Uninstalls patches from all instances of the specified product. 
    /// </summary>
    /// <param name="patchList">String that specifies a semicolon-delimited list 
    /// of patch code GUIDs for the patches that are to be removed from the product.
    /// To remove all patches, set the szPatchList parameter to ALL_PATCHES.</param>
    /// <param name="productCode">Product code.</param>
    /// <remarks>Nore info:
    /// http://msdn.microsoft.com/en-us/library/aa369797.aspx</remarks>
    /// <returns></returns>
    public static MSIERROR UninstallPatch(string patchList, string productCode)
    {
      // Passing null for the property list means no extra properties are set during removal.
      return UninstallPatch(patchList, productCode, null);
    }

    /// <summary>
    /// /// Uninstalls patches from the specified product. 
    /// Patches can be removed from selected installed instances of the product or 
    /// from all instances of the product if no set of targets is specified.
    /// </summary>
    /// <param name="patchList">Pointer to a null-terminated string that specifies 
    /// a semicolon-delimited list of patch code GUIDs for the patches that are 
    /// to be removed from the product.</param>
    /// <param name="productCode">Product code that is specified as a 
    /// null-terminated string GUID.</param>
    /// <param name="propertyList">Pointer to a null-terminated string that 
    /// contains an optional list of properties and their values that are to be 
    /// set during the uninstallation process. Generally used to set the property 
    /// values needed to gain access to an installed instance of the product that 
    /// the user does not currently have sufficient privileges to access.</param>
    /// <remarks>See also:
    /// http://msdn.microsoft.com/en-us/library/aa367562.aspx</remarks>
    /// <returns></returns>
    public static MSIERROR UninstallPatch(string patchList, string productCode, string propertyList)
    {
      // Removal always uses the single-instance install type and leaves the choice of instance to
      // the product code alone.
      return MsiRemovePatches(patchList, productCode, 
        INSTALLTYPE.INSTALLTYPE_SINGLE_INSTANCE, propertyList);
    }

    /// <summary>
    /// Helper function which gets information about an installed patch.
    /// This function is a wrapper for the MsiGetPatchInfoEx function.<br />
    /// See for more information:
    /// http://msdn.microsoft.com/en-us/library/aa370112.aspx
    /// </summary>
    /// <param name="patchCode">The Patch GUID, for example {FFFFFFFF-000F-11D4-A000-004005263988}.
    /// This parameter is required.</param>
    /// <param name="productCode">The product code for one instance of the 
    /// product registered for the specified user and context for which patches 
    /// are being enumerated, for example {11111111-001F-11D4-A000-004005263988}. 
    /// This value must not be NULL. The function does not enumerate patches for 
    /// products that are not installed within the given user management context.
    /// This parameter is required.</param>
    /// <param name="prop">Which property to get<see cref="INSTALLPROPERTY"/></param>
    /// <param name="propertyValue">Buffer that receives the requested information; 
    /// this information is one of a set of values found in the MSIPATCHDATA structure.
    /// This parameter is required.</param>
    /// <returns>Returns ERROR_SUCCESS if the function succeeds, ERROR_BAD_CONFIGURATION 
    /// if the product code is invalid, ERROR_UNKNOWN_PRODUCT if the product is not 
    /// installed, ERROR_INVALID_PARAMETER if a parameter is invalid, or ERROR_MORE_DATA 
    /// if the value supplied by lpValue is insufficient.</returns>
    public static MSIERROR GetPatchInfo(string patchCode, string productCode, INSTALLPROPERTY prop, out string propertyValue)
    {
      uint bufferSize = 0;
      StringBuilder valueBuffer = new StringBuilder();
      MSIERROR err = MSIERROR.ERROR_MORE_DATA;
      // propertyValue starts as null but is always reassigned after the loop. On any error other
      // than ERROR_MORE_DATA, it holds whatever text the last buffer contains, so callers should
      // check the returned code first.
      propertyValue = null;

      while (err == MSIERROR.ERROR_MORE_DATA)
      {
        // Each pass adds 512 to the size. On ERROR_MORE_DATA, the call has already overwritten
        // bufferSize with the required length, so the next buffer is that length plus 512.
        // Example: the first pass uses 512; if 700 characters are needed, the second pass uses
        // 1212. This leaves room for the terminating null and for a value that grows between
        // calls.
        bufferSize += 512;
        valueBuffer = new StringBuilder((int)bufferSize);
        // The lookup uses the machine context and a null user SID, so patches registered only for
        // a per-user install of the product are not found here.
        err = MsiGetPatchInfoEx(patchCode, 
          productCode, null,
          MSIINSTALLCONTEXT.MSIINSTALLCONTEXT_MACHINE, prop.ToString(),
          valueBuffer, ref bufferSize);
      }
      propertyValue = valueBuffer.ToString();
      return err;
    }

    /// <summary>
    /// Gets a list of installed patches for a given product code.
    /// </summary>
    /// <param name="productCode">Product code of the product for 
    /// which the patches should be returnded.</param>
    /// <returns>List of strings with patch codes. 
    /// Empty list if no patches are installed.
    /// </returns>
    public static List<string> GetInstalledPatches(string productCode)
    {
      List<string> encounteredPatches = new List<string>();
      // A patch code in braces is 38 characters, so 40 leaves room for the terminating null.
      StringBuilder patchCode = new StringBuilder(40);
      StringBuilder targetProdCode = new StringBuilder(40);
      StringBuilder targetProdUserSIDBuf = new StringBuilder(300);
      uint targetProdUserSIDBufLen = 300;
      object prodContext = null;

      uint counter = 0;
      MSIERROR err;
      // Enumeration runs from index 0 upward and stops at the first result other than
      // ERROR_SUCCESS. This covers both the normal end of the list and any error, so a failure
      // part way through returns the patches found so far with no sign of the error.
      while ((err=MsiEnumPatchesEx(productCode, null,
        (uint)MSIINSTALLCONTEXT.MSIINSTALLCONTEXT_MACHINE,
        7u, counter, 
        patchCode, targetProdCode, out prodContext, targetProdUserSIDBuf, 
        ref targetProdUserSIDBufLen)) == MSIERROR.ERROR_SUCCESS)
      {        
        // The StringBuilder is reused across iterations, so its text has to be copied out before
        // the next call overwrites it.
        encounteredPatches.Add(patchCode.ToString());
        counter++;
        // The call overwrote the SID length with the length it wrote, zero for a machine-wide
        // patch, so the buffer's size is given again.
        targetProdUserSIDBufLen = 300;
      }

      return encounteredPatches;
    }

    /// <summary>
    /// Helper function which gets information about installed products.
    /// This function is a wrapper for the MsiGetProductInfo function.<br />
    /// See for more info: http://msdn.microsoft.com/en-us/library/aa370130.aspx
    /// </summary>    
    /// <param name="productId">Product code of the product. 
    /// This must be the product code for the product.</param>
    /// <param name="prop">Which property to get<see cref="INSTALLPROPERTY"/></param>
    /// <param name="propertyValue">String buffer that receives the requested 
    /// property value.</param>
    /// <returns>MSIERROR.ERROR_SUCCESS if the function succeeds, 
    /// otherwise an error number. If this method retreives only the size of 
    /// the property value, the return value should be ERROR_MORE_DATA.</returns>
    /// <remarks>
    /// Calls into the MsiGetProductInfo method with a growing buffer as long 
    /// as more data is reported
    /// </remarks>
    public static MSIERROR GetProductInfo(string productId, INSTALLPROPERTY prop, out string propertyValue)
    {
      uint bufferSize = 0;
      StringBuilder valueBuffer = new StringBuilder();
      MSIERROR err = MSIERROR.ERROR_MORE_DATA;

      while (err == MSIERROR.ERROR_MORE_DATA)
      {
        // Same growth rule as GetPatchInfo. The call replaces bufferSize with the needed length,
        // and the next pass adds 512 to it.
        bufferSize += 512;
        valueBuffer = new StringBuilder((int)bufferSize);
        err = MsiGetProductInfo(productId, prop.ToString(), valueBuffer, ref bufferSize);
      }
      // The value is returned whatever the result code is, so it is meaningful only when
      // ERROR_SUCCESS comes back.
      propertyValue = valueBuffer.ToString();
      return err;
    }

    /// <summary>
    /// Gets list of products which replace a product.
    /// </summary>
    /// <param name="upgradeCode">Upgrade code of the product 
    /// for which products should be listed.</param>
    /// <returns>List of product codes which replace the product related
    /// with the upgrade code.</returns>
    /// <remarks>See also
    /// http://msdn.microsoft.com/en-us/library/aa370120.aspx</remarks>
    public static List<string> GetRelatedProducts(string upgradeCode)
    {
      List<string> relatedProducts = new List<string>();
      // The product-code buffer is a 39-character string that the native call writes into: 38
      // characters for a braced GUID plus the terminating null.
      String productCode = " ".PadRight(39);
      Int32 i = 0;
      MSIERROR retVal = MSIERROR.ERROR_SUCCESS;
      // The loop ends at the first non-success result, whether that is ERROR_NO_MORE_ITEMS or an
      // error. Related products gathered up to that point are still returned.
      while (retVal == MSIERROR.ERROR_SUCCESS)
      {
        // A fresh padded string is built on every pass, because the previous one was trimmed and
        // would be too short for the next call.
        productCode = " ".PadRight(39);
        retVal = MsiEnumRelatedProducts(upgradeCode, 0, i, productCode);
        // Only trailing nulls are trimmed. The spaces padding the buffer are overwritten by a
        // full-length product code.
        productCode = productCode.TrimEnd('\0');
        if (retVal == MSIERROR.ERROR_SUCCESS)
        {
          relatedProducts.Add(productCode);
        }

        i++;
      }

      return relatedProducts;
    }

    /// <summary>
    /// Gets list of identifiers (product codes) of all installed products.
    /// </summary>
    /// <returns>List of product codes.
    /// If no MSI product is installed, then returns item number 0.
    /// </returns>
    public static List<string> GetInstalledProducts()
    {
      List<string> installedProducts = new List<string>();
      int i = 0;
      MSIERROR status = MSIERROR.ERROR_SUCCESS;
      // The loop ends only on ERROR_NO_MORE_ITEMS. Every other non-success code either throws or,
      // for ERROR_BAD_CONFIGURATION, is logged and skipped, so the index always advances.
      while (status != MSIERROR.ERROR_NO_MORE_ITEMS)
      {
        // 39 characters hold a 38-character braced product code plus the terminating null. A new
        // builder per index keeps one product's text out of the next entry.
        StringBuilder sb = new StringBuilder(39);
        status = MsiEnumProducts(i, sb);
        if (status == MSIERROR.ERROR_SUCCESS)
        {
          // Products that enumerate without error are added in index order.
          installedProducts.Add(sb.ToString());
        }
        else if (status == MSIERROR.ERROR_BAD_CONFIGURATION)
        {
          ///  The product is not a valid product code GUID.
          if (sb.Length > 0) installedProducts.Add(sb.ToString());
          else sb.Append("No ProductCode returned");
          // A product with an invalid registration does not stop the enumeration. Any code it
          // returned is still listed, and the problem is logged as an error.
          MessageSender sender = new MessageSender("MsiH");
          sender.RaiseLogMessage(LogMessageSeverity.Error, sb.ToString(),
            "ERROR_BAD_CONFIGURATION", "GetInstalledProducts()");
        }
        else if (status != MSIERROR.ERROR_NO_MORE_ITEMS)
        {
          // Any other failure aborts the whole listing. The message reports the index and status
          // at which it stopped.
          throw new SetupException(String.Format(
            "Error while collecting MSI products. " +
            "ItemNo: {0}; Err: {1}", i, status.ToString()));
        }
        // The index advances after every call, including a logged ERROR_BAD_CONFIGURATION, so that
        // entry is not retried.
        i++;
      }
      return installedProducts;
    }

    /// <summary>
    /// Gets a formatted string. The template is the file and memory location of a 
    /// formatted data record. For example, 'DlgFile [1] has [2] control(s).'
    /// </summary>
    /// <param name="hInstall">Installation handle. If this value is 0, the 
    /// property names inside the strings will not be resolved.</param>
    /// <param name="templateString">Formatter template. This parameter can be 
    /// NULL.</param>
    /// <returns>If the template string is not empty, then returns a properly 
    /// formatted string. Otherwise an empty string will be returned.</returns>
    public static string GetFormattedString(IntPtr hInstall, string templateString)
    {
      string formattedString = templateString;      
      // With a zero handle or an empty or null template, no formatting is attempted and the input
      // is returned as given. A null template therefore yields null, not an empty string.
      if (hInstall != IntPtr.Zero && !String.IsNullOrEmpty(templateString))
      {
        // The first attempt sizes the buffer to the template length. The formatted text can be
        // longer, for example when a property reference expands to a long value, and then the call
        // reports ERROR_MORE_DATA.
        int stringSize = templateString.Length;
        string buf = "".PadLeft(stringSize, ' ');

        // The template goes into field 1 of a one-field record because MsiFormatRecord formats
        // records, not plain strings.
        Record rec = new Record(1);
        rec.SetString(1, templateString);
        MSIERROR ms = MsiH.MsiFormatRecord(hInstall, rec.InternalHandle, buf, ref stringSize);
        if (ms == MSIERROR.ERROR_MORE_DATA)
        {
          // On ERROR_MORE_DATA, stringSize holds the required length without the terminating null,
          // so one more character is added for it. Example: a required length of 20 gives a
          // 21-character buffer.
          buf = "".PadLeft(++stringSize, ' ');
          ms = MsiH.MsiFormatRecord(hInstall, rec.InternalHandle, buf, ref stringSize);
        }
        // MsiFormatRecord formats a record whose field 0 is empty as "1: " followed by the field
        // text, so the result carries a three-character prefix ahead of the template. This block
        // keeps the formatted text only on success and when the buffer is longer than five
        // characters. Otherwise the caller gets the template back unchanged.
        if (ms == MSIERROR.ERROR_SUCCESS && (!String.IsNullOrEmpty(buf)) &&
            buf.Length > 5)
        {
          // Trailing spaces and null characters both come from the space-padded buffer that the
          // native call writes into, so both are removed before the prefix is cut.
          buf = buf.Trim(new char[] { ' ', '\0' });
          if (buf.Length > 3)
          {
            // Drops the three-character field prefix. Example: template "[ProductName]" may come
            // back as "1: MyApp " in the buffer, which trims to "1: MyApp" and then to "MyApp".
            formattedString = buf.Substring(3, buf.Length - 3);
          }
        }
      }
      return formattedString;
    }

    /// <summary>
    /// Gets the last error that occurred during the most recent installation action.
    /// </summary>
    /// <returns>The last error as a string</returns>
    /// <remarks>For more info see: 
    /// http://msdn.microsoft.com/en-us/library/aa369955.aspx</remarks>
    public static string GetExtendedErrorInfo()
    {
      IntPtr hLastError = MsiH.MsiGetLastErrorRecord();
      string buf = "";
      int size = 0;

      if (hLastError != IntPtr.Zero)
      {
        // The first call uses a zero-length size, only to learn the required length. Formatting
        // with a zero installation handle means property references in the error text are not
        // resolved.
        if (MSIERROR.ERROR_MORE_DATA == MsiH.MsiFormatRecord(IntPtr.Zero,
            hLastError, buf, ref size))
        {
          // Adds one character for the terminating null to the length reported by the first call.
          buf = "".PadLeft(++size, ' ');
          MSIERROR err = MsiH.MsiFormatRecord(IntPtr.Zero, hLastError, buf, ref size);
          // The error record handle is closed on both branches before any result or exception
          // leaves the method.
          MsiH.MsiCloseHandle(hLastError);
          if (err == MSIERROR.ERROR_SUCCESS)
            return buf.TrimEnd('\0');
          else
            throw new ExternalException("Error getting extended MSI error info", (int)err);
        }
        else
          MsiH.MsiCloseHandle(hLastError);
      }
      // An empty string means either no error record exists or the size query did not report
      // ERROR_MORE_DATA.
      return "";
    }

    /// <summary>
    /// Get the hash of a File.
    /// </summary>
    /// <param name="filePath">Absolute path to the file</param>
    /// <returns>MSI File Hash Info as <see cref="MSIFILEHASHINFO">MSIFILEHASHINFO</see>
    /// </returns>
    public static MSIFILEHASHINFO MsiGetFileHash(string filePath)
    {
      MSIFILEHASHINFO retVal;
      MsiInterop.MSIFILEHASHINFO fhi;
      // A native call that fails throws ExternalException with its error code.
      fhi.data0 = 0;
      fhi.data1 = 0;
      fhi.data2 = 0;
      fhi.data3 = 0;
      fhi.fileHashInfoSize = 0;
      // The size field must hold the structure size before the call, because Windows Installer
      // checks this member to validate the structure.
      fhi.fileHashInfoSize = (uint)Marshal.SizeOf(fhi);

      // The second argument is a reserved option value, passed as zero.
      uint result = MsiInterop.MsiGetFileHash(filePath, 0, ref fhi);
      MsiInterop.Check(result, "MsiGetFileHash");

      // The four 32-bit parts are copied in order into the public structure, which uses its own
      // field names.
      retVal.HashPart1 = fhi.data0;
      retVal.HashPart2 = fhi.data1;
      retVal.HashPart3 = fhi.data2;
      retVal.HashPart4 = fhi.data3;

      return retVal;

    }
    #endregion

    /// <summary>
    /// This signature matches the message handler expected by MsiSetExternalUI. A delegate passed
    /// there must stay referenced for as long as it is registered, or the garbage collector can
    /// free it while native code still calls it.
    /// </summary>
    public delegate int InstallUIHandler(IntPtr context,
                                         uint messageType,
                                         [MarshalAs(UnmanagedType.LPTStr)] string message);
  }
}
