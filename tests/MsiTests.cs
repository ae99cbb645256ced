/*
 * Tests reading and writing installer packages and databases through MsiFunctions, MsiFileInfo,
 * MsiH and Database, using packages built in a TempDir. MsiPackageTests covers property lookup
 * from two tables, classification of a package by its properties, property reads on an open
 * package handle, file hashing and how failed database calls surface as exceptions carrying the
 * error code. TransformTests applies one package to another as a view-only transform and checks
 * how TransformedTables groups the differences by table, row and column.
 */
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
            // The lowercase productname does not match ProductName and Missing exists in neither
            // table, so only three of the five names come back.
            Dictionary<string, string> found = MsiFunctions.GetMsiProperties(path, new[] { "ProductName", "SiaOnly", "Shared", "Missing", "productname" });
            Assert.Equal(3, found.Count);
            Assert.Equal("Tool", found["ProductName"]);
            Assert.Equal("sia", found["SiaOnly"]);
            // Shared exists in both tables; the Property table value wins.
            Assert.Equal("from Property", found["Shared"]);

            // A file that is not a package and a path that does not exist both give an empty
            // dictionary rather than an exception.
            Assert.Empty(MsiFunctions.GetMsiProperties(dir.File("no.msi", "not a package"), new[] { "ProductName" }));
            Assert.Empty(MsiFunctions.GetMsiProperties(Path.Combine(dir.Path, "missing.msi"), new[] { "ProductName" }));
            // Package builds a package from name-value pairs whose properties this lookup finds.
            Assert.Equal("Tool", MsiFunctions.GetMsiProperties(dir.Package("q.msi", "ProductName", "Tool"), new[] { "ProductName" })["ProductName"]);
        }
    }

    [Fact]
    public void TellsTheUnitTypeOfAPackage()
    {
        using (var dir = new TempDir())
        {
            // RELEASE together with TechnVersion makes this a Plus unit, with product and upgrade
            // codes read from the properties.
            var plus = new MsiFileInfo(dir.Package("plus.msi", "RELEASE", "V02.01.00.03_01.00.00.00", "TechnVersion", "T2.1",
                "ProductName", "Tool", "ProductCode", Code, "UpgradeCode", Upgrade));
            Assert.Equal(MsiFileInfo.UnitType.Plus, plus.Type);
            Assert.Equal("V02.01.00.03_01.00.00.00", plus.Version.Release);
            Assert.Equal("T2.1", plus.Version.TechnVersion);
            Assert.Equal("Tool", plus.ProductName);
            Assert.Equal(Code, plus.ProductCode.ToString());
            Assert.Equal(Upgrade, plus.UpgradeCode.ToString());

            // The older TECHN_VERSION name plus ADS_SETUPTYPE Product gives ClassicProduct;
            // another setup type, or RELEASE alone, gives ClassicComponent.
            var product = new MsiFileInfo(dir.Package("product.msi", "RELEASE", "V1.2", "TECHN_VERSION", "T1", "ADS_SETUPTYPE", "Product"));
            Assert.Equal(MsiFileInfo.UnitType.ClassicProduct, product.Type);
            Assert.Equal("T1", product.Version.TechnVersion);
            Assert.Equal(MsiFileInfo.UnitType.ClassicComponent,
                new MsiFileInfo(dir.Package("comp.msi", "RELEASE", "V1.2", "TECHN_VERSION", "T1", "ADS_SETUPTYPE", "compsetup")).Type);
            Assert.Equal(MsiFileInfo.UnitType.ClassicComponent, new MsiFileInfo(dir.Package("bare.msi", "RELEASE", "V1.2")).Type);

            // The property is spelled Release, not RELEASE, so the package counts as Foreign and
            // its version comes from ProductVersion.
            var foreign = new MsiFileInfo(dir.Package("foreign.msi", "ProductVersion", "3.4.5", "Release", "V9.9"));
            Assert.Equal(MsiFileInfo.UnitType.Foreign, foreign.Type);
            // ProductVersion 3.4.5 is shown as V3.4 SP5: the third part becomes the service pack
            // number.
            Assert.Equal("V3.4 SP5", foreign.Version.VersionString);
            // Without a ProductCode property the code is null.
            Assert.Null(foreign.ProductCode);
        }
    }

    [Fact]
    public void ReadsPropertiesOfAnOpenPackage()
    {
        using (var dir = new TempDir())
        {
            // A 700-character value checks that long property values come back whole, not cut
            // short.
            string longValue = new string('x', 700);
            IntPtr handle;
            Assert.Equal(MSIERROR.ERROR_SUCCESS, MsiH.MsiOpenPackageEx(dir.Package("p.msi", "ProductName", "Tool", "Long", longValue), 0, out handle));
            try
            {
                Assert.Equal("Tool", MsiFunctions.GetMsiProperty(handle, "ProductName"));
                Assert.Equal(longValue, MsiFunctions.GetMsiProperty(handle, "Long"));
                // A property that is not set reads as an empty string.
                Assert.Equal("", MsiFunctions.GetMsiProperty(handle, "Missing"));
            }
            finally
            {
                MsiH.MsiCloseHandle(handle);
            }
            // Reading through a handle that is already closed also gives an empty string instead
            // of throwing.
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
            // HashPart1 holds MD5 bytes 0 to 3 and HashPart4 bytes 12 to 15, each read as an Int32
            // the way BitConverter reads them on this machine.
            Assert.Equal(BitConverter.ToInt32(md5, 0), hash.HashPart1);
            Assert.Equal(BitConverter.ToInt32(md5, 12), hash.HashPart4);
            // A missing file throws ExternalException rather than returning an empty hash.
            Assert.Throws<System.Runtime.InteropServices.ExternalException>(() => MsiH.MsiGetFileHash(Path.Combine(dir.Path, "none")));
        }
    }

    [Fact]
    public void DatabaseCallsThatFailThrowTheirCode()
    {
        using (var dir = new TempDir())
        {
            var missing = Assert.Throws<System.Runtime.InteropServices.ExternalException>(() => new Database(Path.Combine(dir.Path, "none.msi"), OpenDatabase.ReadOnly));
            // The thrown exception's ErrorCode carries the installer error number.
            Assert.Equal((int)MSIERROR.ERROR_FILE_NOT_FOUND, missing.ErrorCode);
            string package = dir.Package("p.msi", new[] { "A", "1" });
            // Opening an ordinary package in patch-file mode fails with ERROR_OPEN_FAILED.
            var notAPatch = Assert.Throws<System.Runtime.InteropServices.ExternalException>(() => new Database(package, (OpenDatabase)MSIDBOPENPARAM.MSIDBOPEN_PATCHFILE));
            Assert.Equal((int)MSIERROR.ERROR_OPEN_FAILED, notAPatch.ErrorCode);
            // The failed open leaves the package readable by a later call.
            Assert.Equal("1", MsiFunctions.GetMsiProperties(package, new[] { "A" })["A"]);
            var db = new Database(package, OpenDatabase.ReadOnly);
            try
            {
                // A query naming a table that does not exist is reported as a bad query syntax
                // error.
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

public class TransformTests
{
    /// <summary>
    /// Every package gets the same three tables; Untouched holds identical data in both, so a
    /// correct diff never lists it.
    /// </summary>
    static string Package(TempDir dir, string name, params string[] rows)
    {
        var queries = new List<string> {
            "CREATE TABLE `Property` (`Property` CHAR(72) NOT NULL, `Value` LONGCHAR NOT NULL PRIMARY KEY `Property`)",
            "CREATE TABLE `Pair` (`A` CHAR(10) NOT NULL, `B` CHAR(10) NOT NULL, `Val` CHAR(10) PRIMARY KEY `A`, `B`)",
            "CREATE TABLE `Untouched` (`K` CHAR(10) NOT NULL, `V` CHAR(10) PRIMARY KEY `K`)",
            "INSERT INTO `Untouched` (`K`, `V`) VALUES ('k', 'v')" };
        queries.AddRange(rows);
        return dir.Msi(name, queries.ToArray());
    }

    [Fact]
    public void ListsWhatATransformChanges()
    {
        using (var dir = new TempDir())
        {
            string original = Package(dir, "a.msi",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('ProductName', 'Tool')",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('Old', '1')",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('Keep', 'same')",
                "INSERT INTO `Pair` (`A`, `B`, `Val`) VALUES ('x', 'y', '1')",
                "INSERT INTO `Pair` (`A`, `B`, `Val`) VALUES ('x', 'z', '2')");
            string changed = Package(dir, "b.msi",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('ProductName', 'Tool 2')",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('New', 'n')",
                "INSERT INTO `Property` (`Property`, `Value`) VALUES ('Keep', 'same')",
                "INSERT INTO `Pair` (`A`, `B`, `Val`) VALUES ('x', 'y', '1')",
                "INSERT INTO `Pair` (`A`, `B`, `Val`) VALUES ('x', 'z', '3')");

            var db = new Database(original, OpenDatabase.ReadOnly);
            var tables = new TransformedTables();
            try
            {
                // The view-only flag records the differences for ReadTransform; the Property
                // lookup below confirms the file on disk still holds Tool.
                Assert.Equal(MSIERROR.ERROR_SUCCESS, MsiH.MsiDatabaseApplyTransform(db.InternalHandle, changed, MSITRANSFORMERRORCONDITIONS.MSITRANSFORM_ERROR_VIEWTRANSFORM));
                tables.ReadTransform(db);
                Assert.Equal("Tool", MsiFunctions.GetMsiProperties(original, new[] { "ProductName" })["ProductName"]);
            }
            finally
            {
                db.Close();
            }

            // Only tables with differences appear, so Untouched is absent.
            Assert.Equal(new[] { "Pair", "Property" }, new SortedSet<string>(tables.Keys));
            TransformedTable properties = tables["Property"];
            Assert.Equal(new[] { "Property" }, properties.PrimaryKeyNames);
            // Keep is equal in both packages and is not listed; Old is deleted, New inserted and
            // ProductName changed.
            Assert.Equal(new[] { "New", "Old", "ProductName" }, new SortedSet<string>(properties.Keys));
            TransformedRow renamed = properties["ProductName"];
            Assert.Equal(TransformArt.Changed, renamed.ChangeArt);
            // A changed row lists only the columns whose values differ, here just Value.
            Assert.Equal(new[] { "Value" }, new List<string>(renamed.Keys));
            Assert.Equal("Tool", renamed["Value"].OldValue);
            Assert.Equal("Tool 2", renamed["Value"].NewValue);
            TransformedRow added = properties["New"];
            Assert.Equal(TransformArt.Inserted, added.ChangeArt);
            Assert.Equal("n", added["Value"].NewValue);
            // In an inserted row the primary-key column itself is marked as inserted as well.
            Assert.Equal(TransformArt.Inserted, added["Property"].ChangeArt);
            Assert.Equal(TransformArt.Deleted, properties["Old"].ChangeArt);
            // A deleted row carries no column entries.
            Assert.Empty(properties["Old"].Keys);

            // Rows with a multi-column key are keyed by the key values joined with a tab; x,y is
            // identical in both and so does not appear.
            TransformedRow pair = tables["Pair"]["x\tz"];
            Assert.Equal(new[] { "x", "z" }, pair.PrimaryKeys);
            Assert.Equal("2", pair["Val"].OldValue);
            Assert.Equal("3", pair["Val"].NewValue);
        }
    }
}
