/*
 * Exercises the parameter-file classes through real files in a per-test TempDir. IniFile is
 * checked for parsing, lookup, writing and encoding detection. ConfigFile is checked against its
 * section and key definitions, and OpFile for copying answers and writing itself out. VersionIni
 * is checked for reading an identification section, and Citamis for writing start and result
 * entries beside the LogFile path. Each test writes its input with TempDir.File, loads it, and
 * asserts on the loaded object, often after writing and reloading it, and it expects section and
 * key names to match without regard to case.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Siemens.Automation.Setup.Core;
using Siemens.Automation.Setup.Core.Param;
using Siemens.Automation.Setup.Core.Tools;
using Xunit;

public class IniFileTests
{
    [Fact]
    public void LoadsTypedValuesWritesAndReloads()
    {
        using (var dir = new TempDir())
        {
            // The text mixes cases the parser must handle: a key before any section, ';' and '//'
            // comment lines, padding around '=' and the value, a value that holds '=', a line with
            // no '=', and a blank line.
            string path = dir.File("a.ini", "outside=1\n[Main]\n; comment\n// comment\nCount = 42 \nFlag=yes\nEq=b=c\nBare\n\n[Other]\nName=x\n");
            var ini = new IniFile();
            Assert.True(ini.LoadFile(path));
            Assert.Equal("a.ini", ini.Name);
            // 'main' and 'count' find 'Main' and 'Count', and the padding in 'Count = 42 ' is
            // dropped before the number is parsed; the missing key then falls back to its default
            // 5.
            Assert.Equal(42, ini.ReadInteger("main", "count", 0));
            Assert.Equal(5, ini.ReadInteger("main", "missing", 5));
            // 'yes' reads as true, while the non-yes value 'x' in Other reads as false.
            Assert.True(ini.GetYesNoValue("MAIN", "Flag"));
            Assert.False(ini.GetYesNoValue("Other", "Name"));
            // Only the first '=' splits key from value, so Eq comes back as 'b=c'.
            Assert.Equal("b=c", ini.ReadValue("Main", "Eq"));
            // A line without '=' still counts as a key with an empty value, so the default 'd' is
            // not used; the key written before the first section is not filed under Main.
            Assert.Equal("", ini.ReadString("Main", "Bare", "d"));
            Assert.Null(ini.ReadValue("Main", "outside"));
            Assert.Equal("d", ini.ReadString("None", "Bare", "d"));
            // The stored value 'x' is not a number, so the test expects the int default 7.
            Assert.Equal(7, ini.ReadSectionValue("Other", "Name", 7));
            // ReadSection returns the section's entries in file order with comments and blank
            // lines left out, and the padded line is rebuilt as 'Count=42'.
            Assert.Equal(new[] { "Count=42", "Flag=yes", "Eq=b=c", "Bare" }, ini.ReadSection("main"));
            // The indexer throws for an unknown section instead of returning null.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => ini["none"]);

            // WriteValue creates a missing section and key, and replaces the value of an existing
            // one.
            ini.WriteValue("New", "Key", "v");
            ini.WriteValue("Main", "Count", "43");
            string copy = Path.Combine(dir.Path, "b.ini");
            Assert.True(ini.WriteFile(copy));
            // The written file is expected to be UTF-16 little-endian, which FindEncoding reports
            // back from it.
            Assert.Equal(Encoding.Unicode, IniFile.FindEncoding(copy));

            var again = new IniFile();
            // Reloading the copy shows both writes survived and the untouched section Other kept
            // its value.
            Assert.True(again.LoadFile(copy));
            Assert.Equal(43, again.ReadInteger("Main", "Count", 0));
            Assert.Equal("v", again.ReadValue("new", "key"));
            Assert.Equal("x", again.ReadValue("other", "name"));
            Assert.True(again.ContainsSection("NEW"));
        }
    }

    [Fact]
    public void KeepsTheFirstOfDuplicateKeysAndSections()
    {
        using (var dir = new TempDir())
        {
            // The duplicates differ only in case: K repeats k, and [s] repeats [S].
            string path = dir.File("d.ini", "[S]\nk=1\nK=2\n[s]\nk=3\nj=4\n");
            var ini = new IniFile();
            Assert.True(ini.LoadFile(path));
            // The first value wins, and the keys of the later duplicate section are dropped, not
            // merged, so j is not found.
            Assert.Equal("1", ini.ReadValue("S", "k"));
            Assert.Null(ini.ReadValue("S", "j"));
            // The kept section still holds both of its own lines, k=1 and K=2, although only the
            // first is reachable by key.
            Assert.Equal(2, ini["S"].Lines.Count);
            // A missing file and an empty target path give false rather than an exception.
            Assert.False(ini.LoadFile(Path.Combine(dir.Path, "missing.ini")));
            Assert.False(ini.WriteFile(""));
        }
    }

    [Fact]
    public void ReadsTheEncodingOfItsByteOrderMark()
    {
        using (var dir = new TempDir())
        {
            // ü and ß lie outside ASCII, so each encoding stores them differently and a wrong
            // guess would garble the value.
            string text = "[S]\nName=Grüße\n";
            // The three Unicode encodings write a byte order mark; code page 1252 has none, so the
            // test expects FindEncoding to name 1252 for a file without a mark.
            foreach (Encoding encoding in new[] { Encoding.UTF8, Encoding.Unicode, Encoding.BigEndianUnicode, Encoding.GetEncoding(1252) })
            {
                // WebName gives each encoding its own file name in the shared folder.
                string path = Path.Combine(dir.Path, encoding.WebName + ".ini");
                File.WriteAllText(path, text, encoding);
                Assert.Equal(encoding, IniFile.FindEncoding(path));
                var ini = new IniFile();
                Assert.True(ini.LoadFile(path));
                Assert.Equal("Grüße", ini.ReadValue("S", "Name"));
            }
        }
    }
}

public class ConfigFileTests
{
    /// <summary>
    /// Key definitions for the MAIN section; each passes a number, a name, whether it is optional
    /// and an obsolete note to SectionValueDefinition, and only Old is optional and obsolete.
    /// </summary>
    public class Keys : SectionValueDefinition
    {
        public static readonly Keys Version = new Keys(0, "Version", false, null);
        public static readonly Keys Needed = new Keys(1, "Needed", false, null);
        public static readonly Keys Old = new Keys(2, "Old", true, "use Needed");
        public Keys(int value, string name, bool optional, string obsolete) : base(value, "MAIN", name, optional, obsolete) { }
    }

    /// <summary>
    /// Section definitions, both using Keys for their values; only Legacy is optional and carries
    /// an obsolete note.
    /// </summary>
    public class Sections : SectionDefinition
    {
        public static readonly Sections Main = new Sections(0, typeof(Keys), "MAIN", false, null);
        public static readonly Sections Legacy = new Sections(1, typeof(Keys), "LEGACY", true, "gone");
        public Sections(int value, Type keys, string name, bool optional, string obsolete) : base(value, keys, name, optional, false, obsolete) { }
    }

    /// <summary>
    /// Builds a ConfigFile with Keys.Version as the key that holds the version and minimal as the
    /// lowest accepted one, rewrites c.ini with content, and returns LoadFile's result.
    /// </summary>
    static bool Load(TempDir dir, string content, string minimal)
    {
        var file = new ConfigFile(typeof(Sections), minimal, Keys.Version);
        return file.LoadFile(dir.File("c.ini", content));
    }

    [Fact]
    public void ValidatesAgainstItsDefinition()
    {
        using (var dir = new TempDir())
        {
            var file = new ConfigFile(typeof(Sections), "2.0", Keys.Version);
            // Loading succeeds with an obsolete key, an unknown key, an obsolete section and an
            // unknown section present, and with the section written as Main rather than MAIN.
            Assert.True(file.LoadFile(dir.File("c.ini", "[Main]\nVersion=2.1\nNeeded=1\nOld=1\nExtra=1\n[Legacy]\n[Unknown]\n")));
            // ShortVersion gives 'V' plus major and minor: Version=2.1 becomes V2.1 and the
            // minimum "2.0" becomes V2.0.
            Assert.Equal("V2.1", file.CurrentVersion.ShortVersion);
            Assert.Equal("V2.0", file.MinimalVersion.ShortVersion);
        }
    }

    [Fact]
    public void RejectsMissingMandatoryPartsAndOldVersions()
    {
        using (var dir = new TempDir())
        {
            // Rejected in turn: the mandatory Needed key missing, the mandatory MAIN section
            // missing, version 1.9 below the minimum 2.0, and a version that does not parse.
            Assert.False(Load(dir, "[Main]\nVersion=2.1\n", null));
            Assert.False(Load(dir, "[Other]\nVersion=2.1\nNeeded=1\n", null));
            Assert.False(Load(dir, "[Main]\nVersion=1.9\nNeeded=1\n", "2.0"));
            Assert.False(Load(dir, "[Main]\nVersion=x\nNeeded=1\n", null));
            // A version equal to the minimum is accepted, and a minimum that does not parse does
            // not block loading.
            Assert.True(Load(dir, "[Main]\nVersion=2.0\nNeeded=1\n", "2.0"));
            Assert.True(Load(dir, "[Main]\nVersion=2.0\nNeeded=1\n", "not a version"));

            // Without a version key, content that loads with Keys.Version and minimum 2.0 is
            // rejected.
            var noVersionKey = new ConfigFile(typeof(Sections), "2.0", null);
            Assert.False(noVersionKey.LoadFile(dir.File("n.ini", "[Main]\nVersion=2.1\nNeeded=1\n")));
        }
    }
}

public class OpFileTests
{
    [Fact]
    public void CopiesSetupRequestsAndWritesTheFile()
    {
        using (var dir = new TempDir())
        {
            var source = new IniFile();
            // NameOfUser has an empty value, and Unknown is a key that is not expected to be
            // copied.
            Assert.True(source.LoadFile(dir.File("s.ini", "[Answers]\nSetuplanguage=1031\nNameOfUser=\nUnknown=1\n")));

            var op = new OpFile();
            op.WriteValue(OpFile.Definition.Description.ProductTitle, "Tool");
            // Recognised keys of the source section are copied into SETUPREQUESTS, and a section
            // missing from the source is passed over without an error.
            op.ReadFromSection(source, "Answers");
            op.ReadFromSection(source, "Missing");
            Assert.Equal("1031", op.ReadSectionValue(OpFile.Definition.SetupRequests.Setuplanguage, "none"));
            // An empty value is copied as an empty string, not skipped.
            Assert.Equal("", op.ReadValue("SETUPREQUESTS", "NameOfUser"));
            Assert.Null(op.ReadValue("SETUPREQUESTS", "Unknown"));

            // The folder 'sub' does not exist, yet writing succeeds, and Path holds the full form
            // in which 'sub' and '..' cancel out.
            string path = Path.Combine(dir.Path, "sub", "..", "setup.op");
            Assert.True(op.WriteFile(path));
            Assert.Equal(Path.GetFullPath(path), op.Path);
            // A null path gives false.
            Assert.False(op.WriteFile(null));

            var reread = new OpFile();
            // Reloading through the stored Path shows that both the Description and the
            // SetupRequests sections were written.
            Assert.True(reread.LoadFile(op.Path));
            Assert.Equal("Tool", reread.ReadValue("Description", "ProductTitle"));
            Assert.Equal("1031", reread.ReadValue("SetupRequests", "Setuplanguage"));
        }
    }
}

public class VersionIniTests
{
    /// <summary>
    /// Identification data for a product; Release joins two dotted four-part groups with '_'.
    /// </summary>
    const string ProductIni = "[IDENTIFICATION]\nSetupClass=Product\nRegKey=Tool\nNameDispl=Tool V2\nRelease=V02.01.00.03_01.00.00.00\nTechnVersion=T2.1\n" +
        "ProductCode={5b3c9a2e-1f4d-4c6b-9e7a-0d2f8b1c3a45}\nUpgradeCode=1f3c9a2e-1f4d-4c6b-9e7a-0d2f8b1c3a45\nMSIFILE=Tool.msi\n";

    [Fact]
    public void ReadsAProductVersionIni()
    {
        using (var dir = new TempDir())
        {
            var ini = new VersionIni();
            Assert.True(ini.LoadFile(dir.File("version.ini", ProductIni)));
            Assert.True(ini.IsSiemensVersionIni());
            Assert.Equal("Tool V2", ini.NameDispl);
            Assert.Equal("V2.1 Upd3", ini.Release.VersionString);
            Assert.Equal("T2.1", ini.Release.TechnVersion);
            // GUIDs come back upper-case in braces, whether the file wrote them with braces
            // (ProductCode) or without (UpgradeCode).
            Assert.Equal("{5B3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}", ini.ProductCode.ToString());
            Assert.Equal("{1F3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}", ini.UpgradeCode.ToString());
            // A missing PackageCode still gives an object, whose GetGuid is Guid.Empty.
            Assert.Equal(Guid.Empty, ini.PackageCode.GetGuid());
            Assert.Equal("Tool.msi", ini.MsiFile);
        }
    }

    [Fact]
    public void TellsProductFilesFromOthers()
    {
        using (var dir = new TempDir())
        {
            var hotfix = new VersionIni();
            // SetupClass is matched without regard to case; a hotfix counts as recognised with an
            // MSP file, and its Release is null without a Release key.
            hotfix.LoadFile(dir.File("h.ini", "[IDENTIFICATION]\nSetupClass=patch_hotfix\nMSIFILE=fix.MSP\n"));
            Assert.True(hotfix.IsSiemensVersionIni());
            Assert.Null(hotfix.Release);

            var msiHotfix = new VersionIni();
            msiHotfix.LoadFile(dir.File("m.ini", "[IDENTIFICATION]\nSetupClass=PATCH_Hotfix\nMSIFILE=fix.msi\n"));
            // The same setup class with an .msi file is not recognised.
            Assert.False(msiHotfix.IsSiemensVersionIni());

            var other = new VersionIni();
            other.LoadFile(dir.File("o.ini", "[IDENTIFICATION]\nRegKey=Tool\n"));
            Assert.False(other.IsSiemensVersionIni());
            // Without SetupClass the file is not recognised, and SetupClass reads as an empty
            // string rather than null.
            Assert.Equal("", other.SetupClass);
        }
    }
}

public class CitamisTests
{
    [Fact]
    public void WritesStartAndEndEntries()
    {
        using (var dir = new TempDir())
        {
            // LogFile is one instance for the process; pointing its FullPath into the test folder
            // puts the Citamis file there too, and the finally clears it again.
            LogFile log = LogFile.GetInstance();
            log.FullPath = Path.Combine(dir.Path, "setup.log");
            try
            {
                var citamis = new Citamis();
                // Constructing Citamis makes this object the one GetInstance returns.
                Assert.Same(citamis, Citamis.GetInstance());
                citamis.DisplayName = "Tool";
                citamis.BundleRelease = "V02.01.00.03_01.00.00.00";
                citamis.InstallSzenario = Citamis.eInstallSzenario.Repair;
                citamis.Start();
                // The error raised through MessageSender between Start and EndLog counts toward
                // log.Errors, which the RESULT entry reports.
                new MessageSender("test").RaiseLogMessage(LogMessageSeverity.Error, "failed");
                citamis.InstallReboot = true;
                citamis.EndLog();

                string[] lines = File.ReadAllLines(Path.Combine(dir.Path, Citamis.StandardFileName));
                // The expected layout is a blank line, the START entry, the self-closing RESULT
                // entry, and a tab-indented closing tag.
                Assert.Equal("", lines[0]);
                // release drops the leading 'V' of BundleRelease, and version is the part before
                // '_'.
                Assert.StartsWith("<START action=\"Repair\" product=\"Tool\" release=\"02.01.00.03_01.00.00.00\" version=\"V02.01.00.03\" time=\"", lines[1]);
                Assert.EndsWith("context=\"SIA\" >", lines[1]);
                Assert.StartsWith("<RESULT action=\"Repair\"", lines[2]);
                Assert.Contains("errors=\"" + log.Errors + "\" warnings=\"" + log.Warnings + "\" abort=\"No\" reboot=\"Yes\" />", lines[2]);
                Assert.Equal("\t</START>", lines[3]);

                // After an unparsable BundleRelease the earlier release is still written, and
                // FileName sends the next Start to another file in the same folder.
                citamis.BundleRelease = "not a release";
                citamis.FileName = "other.log";
                citamis.Start();
                Assert.Contains("release=\"02.01.00.03_01.00.00.00\"", File.ReadAllText(Path.Combine(dir.Path, "other.log")));
            }
            finally
            {
                log.FullPath = null;
            }
        }
    }

    [Fact]
    public void EntriesListTheirAttributesInTagOrder()
    {
        // Attributes are printed in FormatTag order, not in the order they were added, and action
        // and time appear even though neither was set.
        var entry = new CitamisEntry();
        entry.AddAttribute(Citamis.FormatTag.Reboot, "Yes");
        entry.AddAttribute(Citamis.FormatTag.Subject, null);
        entry.AddAttribute(Citamis.FormatTag.Context, "X");
        string text = entry.GetAttributesString();
        Assert.StartsWith("action=\"\" time=\"", text);
        Assert.EndsWith("context=\"X\" reboot=\"Yes\" ", text);
        // With true, errors is listed even without a value.
        Assert.Contains("errors=\"\"", entry.GetAttributesString(true));
        // An undefined tag value gives "unknown".
        Assert.Equal("unknown", Citamis.GetFormatTagString((Citamis.FormatTag)42));
    }
}
