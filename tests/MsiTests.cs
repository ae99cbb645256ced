using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Siemens.Automation.Setup.Core.Msi;
using Siemens.Automation.Setup.Core.Msi.Interop;
using Xunit;

public class MsiPackageTests
{
    const string Code = "{5B3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}";
    const string Upgrade = "{1F3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}";

    [Fact]
    public void ReadsRequestedPropertiesFromBothTables()
    {
        using (var dir = new TempDir())
        {
            string path = dir.Msi("p.msi",
                "CREATE TABLE `Property` (`Property` CHAR(72) NOT NULL, `Value` LONGCHAR NOT NULL PRIMARY KEY `Property`)",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('ProductName', 'Tool')",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('Shared', 'from Property')",
                "CREATE TABLE `ADS_SIA_Properties` (`Property` CHAR(72) NOT NULL, `Value` CHAR(0) NOT NULL PRIMARY KEY `Property`)",
                "INSERT INTO `ADS_SIA_Properties` (`Property`, `Value`) VALUES ('SiaOnly', 'sia')",
                "INSERT INTO `ADS_SIA_Properties` (`Property`, `Value`) VALUES ('Shared', 'from SIA')");
            Dictionary<string, string> found = MsiFunctions.GetMsiProperties(path, new[] { "ProductName", "SiaOnly", "Shared", "Missing", "productname" });
            Assert.Equal(3, found.Count);
            Assert.Equal("Tool", found["ProductName"]);
            Assert.Equal("sia", found["SiaOnly"]);
            Assert.Equal("from Property", found["Shared"]);

            Assert.Empty(MsiFunctions.GetMsiProperties(dir.File("no.msi", "not a package"), new[] { "ProductName" }));
            Assert.Empty(MsiFunctions.GetMsiProperties(Path.Combine(dir.Path, "missing.msi"), new[] { "ProductName" }));
            Assert.Equal("Tool", MsiFunctions.GetMsiProperties(dir.Package("q.msi", "ProductName", "Tool"), new[] { "ProductName" })["ProductName"]);
        }
    }

    [Fact]
    public void TellsTheUnitTypeOfAPackage()
    {
        using (var dir = new TempDir())
        {
            var plus = new MsiFileInfo(dir.Package("plus.msi", "RELEASE", "V02.01.00.03_01.00.00.00", "TechnVersion", "T2.1",
                "ProductName", "Tool", "ProductCode", Code, "UpgradeCode", Upgrade));
            Assert.Equal(MsiFileInfo.UnitType.Plus, plus.Type);
            Assert.Equal("V02.01.00.03_01.00.00.00", plus.Version.Release);
            Assert.Equal("T2.1", plus.Version.TechnVersion);
            Assert.Equal("Tool", plus.ProductName);
            Assert.Equal(Code, plus.ProductCode.ToString());
            Assert.Equal(Upgrade, plus.UpgradeCode.ToString());

            var product = new MsiFileInfo(dir.Package("product.msi", "RELEASE", "V1.2", "TECHN_VERSION", "T1", "ADS_SETUPTYPE", "Product"));
            Assert.Equal(MsiFileInfo.UnitType.ClassicProduct, product.Type);
            Assert.Equal("T1", product.Version.TechnVersion);
            Assert.Equal(MsiFileInfo.UnitType.ClassicComponent,
                new MsiFileInfo(dir.Package("comp.msi", "RELEASE", "V1.2", "TECHN_VERSION", "T1", "ADS_SETUPTYPE", "compsetup")).Type);
            Assert.Equal(MsiFileInfo.UnitType.ClassicComponent, new MsiFileInfo(dir.Package("bare.msi", "RELEASE", "V1.2")).Type);

            var foreign = new MsiFileInfo(dir.Package("foreign.msi", "ProductVersion", "3.4.5", "Release", "V9.9"));
            Assert.Equal(MsiFileInfo.UnitType.Foreign, foreign.Type);
            Assert.Equal("V3.4 SP5", foreign.Version.VersionString);
            Assert.Null(foreign.ProductCode);
        }
    }

    [Fact]
    public void ReadsPropertiesOfAnOpenPackage()
    {
        using (var dir = new TempDir())
        {
            string longValue = new string('x', 700);
            IntPtr handle;
            Assert.Equal(MSIERROR.ERROR_SUCCESS, MsiH.MsiOpenPackageEx(dir.Package("p.msi", "ProductName", "Tool", "Long", longValue), 0, out handle));
            try
            {
                Assert.Equal("Tool", MsiFunctions.GetMsiProperty(handle, "ProductName"));
                Assert.Equal(longValue, MsiFunctions.GetMsiProperty(handle, "Long"));
                Assert.Equal("", MsiFunctions.GetMsiProperty(handle, "Missing"));
            }
            finally
            {
                MsiH.MsiCloseHandle(handle);
            }
            Assert.Equal("", MsiFunctions.GetMsiProperty(handle, "ProductName"));
            Assert.Equal(MSIERROR.ERROR_INSTALL_PACKAGE_OPEN_FAILED, MsiH.MsiOpenPackageEx(Path.Combine(dir.Path, "none.msi"), 0, out handle));
        }
    }

    [Fact]
    public void HashesAFile()
    {
        using (var dir = new TempDir())
        {
            string path = dir.File("data.bin", "some content");
            byte[] md5;
            using (var algorithm = MD5.Create()) md5 = algorithm.ComputeHash(File.ReadAllBytes(path));
            MSIFILEHASHINFO hash = MsiH.MsiGetFileHash(path);
            Assert.Equal(BitConverter.ToInt32(md5, 0), hash.HashPart1);
            Assert.Equal(BitConverter.ToInt32(md5, 12), hash.HashPart4);
            Assert.Equal(0, MsiH.MsiGetFileHash(Path.Combine(dir.Path, "none")).HashPart1);
        }
    }

    [Fact]
    public void DatabaseCallsThatFailThrowTheirCode()
    {
        using (var dir = new TempDir())
        {
            var missing = Assert.Throws<System.Runtime.InteropServices.ExternalException>(() => new Database(Path.Combine(dir.Path, "none.msi"), OpenDatabase.ReadOnly));
            Assert.Equal((int)MSIERROR.ERROR_FILE_NOT_FOUND, missing.ErrorCode);
            var db = new Database(dir.Package("p.msi", new[] { "A", "1" }), OpenDatabase.ReadOnly);
            try
            {
                var query = Assert.Throws<System.Runtime.InteropServices.ExternalException>(() => db.OpenExecuteView("SELECT * FROM `NoTable`"));
                Assert.Equal((int)MSIERROR.ERROR_BAD_QUERY_SYNTAX, query.ErrorCode);
            }
            finally
            {
                db.Close();
            }
        }
    }
}
