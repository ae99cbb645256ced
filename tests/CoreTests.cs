/*
 * xUnit tests that fix the expected behavior of CVersion parsing, formatting and comparison,
 * EnumClass lookups including subclasses, AttributesManager flag arithmetic, the NamedElements and
 * SortedItems collections, MessageSender logging into the shared LogFile, and
 * General.ConvertString. Fruit, Citrus, Bits, Item, ItemList and Worker exist only to give these
 * APIs concrete types. LoggingTests changes settings on the singleton LogFile and restores them in
 * finally, because every test in the process shares that instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Siemens.Automation.Setup.Core;
using Siemens.Automation.Setup.Core.Param;
using Siemens.Automation.Setup.Core.Tools;
using Xunit;

public class CVersionTests
{
    [Fact]
    public void ParsesAReleaseIntoItsParts()
    {
        // The underscore separates four technical parts from four extension parts, giving eight
        // parts, and the leading letter becomes CodeChar.
        var v = new CVersion("V05.08.02.01_03.18.00.07");
        Assert.Equal(8, v.PartsInitialized);
        Assert.Equal('V', v.CodeChar);
        Assert.Equal(3, v[VersionPart.Ext1]);
        Assert.Equal(7, v.GetPart(VersionPart.Ext4));
        Assert.Equal("05.08.02.01_03.18.00.07", v.Complete);
        Assert.Equal("V05.08.02.01_03.18.00.07", v.Release);
        Assert.Equal("V5.8 SP2 Upd1", v.VersionString);
        Assert.Equal("05.08.0002", v.MSIVersion);
        Assert.Equal("V05.08.02.01", v.TechnVersion);
        // ToString(name) is expected to return the named property's value, falling back to
        // Complete for an unknown name.
        Assert.Equal("V5.8", v.ToString("ShortVersion"));
        Assert.Equal(v.Complete, v.ToString("NoSuchProperty"));
    }

    [Fact]
    public void ParsingRules()
    {
        // Five dotted parts are expected to count as four with Ext1 left at 0, while nine dotted
        // parts count as eight.
        Assert.Equal(4, new CVersion("1.2.3.4.5").PartsInitialized);
        Assert.Equal(0, new CVersion("1.2.3.4.5")[VersionPart.Ext1]);
        Assert.Equal(8, new CVersion("1.2.3.4.5.6.7.8.9").PartsInitialized);
        // A part that is not a number is expected to read as 0 instead of failing.
        Assert.Equal(0, new CVersion("1.x.3")[VersionPart.Minor]);
        Assert.Equal('K', new CVersion("K1.2").CodeChar);
        Assert.Equal("V1.2", new CVersion("V1.2").VersionString);
        // The second constructor argument is expected to become TechnVersion as given.
        Assert.Equal("T1", new CVersion("1.0", "T1").TechnVersion);
        Assert.Throws<SetupException>(() => new CVersion(""));
    }

    [Fact]
    public void ComparesPartByPartWithNullFirst()
    {
        var low = new CVersion("1.2.3.4");
        var high = new CVersion("1.2.10.0");
        Assert.True(low < high);
        Assert.True(high > low);
        // == is true for separate instances with equal parts, yet Equals is expected to be false
        // for them.
        Assert.True(new CVersion("1.2.3.4") == low);
        Assert.False(new CVersion("1.2.3.4").Equals(low));
        // null sorts below any version: null < low, low >= null, and Compare(low, null) is 1.
        Assert.True(null < low);
        Assert.True(low >= null);
        Assert.Equal(-1, CVersion.Compare(low, high));
        Assert.Equal(1, CVersion.Compare(low, null));
        // Passing false is expected to leave the extension parts out, so _5 and _6 compare equal.
        // With the default they count, giving -1.
        Assert.Equal(0, CVersion.Compare(new CVersion("1.2.3.4_5"), new CVersion("1.2.3.4_6"), false));
        Assert.Equal(-1, CVersion.Compare(new CVersion("1.2.3.4_5.0.0.0"), new CVersion("1.2.3.4_6.0.0.0")));
    }

    [Fact]
    public void TechnicalVersionComparison()
    {
        // The expected results are not a plain greater-than. Equal versions, a different major,
        // three-part strings, a V prefix and null all give false. The same minor step gives true
        // for major 6 but false for major 15.
        Assert.True(CVersion.CompareTechnVersion("6.1.2.3", "6.1.3.0"));
        Assert.True(CVersion.CompareTechnVersion("6.1.2.3", "6.1.2.4"));
        Assert.False(CVersion.CompareTechnVersion("6.1.2.3", "6.1.2.3"));
        Assert.True(CVersion.CompareTechnVersion("6.1.2.3", "6.2.0.0"));
        Assert.False(CVersion.CompareTechnVersion("15.1.2.3", "15.2.0.0"));
        Assert.False(CVersion.CompareTechnVersion("6.1.2.3", "7.1.3.0"));
        Assert.False(CVersion.CompareTechnVersion("6.1.2", "6.1.3"));
        Assert.False(CVersion.CompareTechnVersion("V6.1.2.3", "V6.1.3.0"));
        Assert.False(CVersion.CompareTechnVersion(null, "6.1.3.0"));
    }

    [Fact]
    public void ServicePackAndValidity()
    {
        // IsServicePack is expected to hold only when major and minor match (6.00 with 6.00), and
        // to fail when the minor differs or the major is missing.
        Assert.True(CVersion.IsServicePack("V6.00.8.0", "V6.00.0.0"));
        Assert.False(CVersion.IsServicePack("V6.01.8.0", "V6.00.0.0"));
        Assert.False(CVersion.IsServicePack("V.00.8.0", "V.00.0.0"));
        // Expected valid: a code letter with an underscore, and even a trailing non-numeric part.
        // Expected invalid: an empty part, a lone letter, and null.
        Assert.True(CVersion.IsValidVersionString("V05.08_03"));
        Assert.True(CVersion.IsValidVersionString("1.2.3.4.5.6.7.8.x"));
        Assert.False(CVersion.IsValidVersionString("5..1"));
        Assert.False(CVersion.IsValidVersionString("V"));
        Assert.False(CVersion.IsValidVersionString(null));
    }
}

public class Fruit : EnumClass
{
    public static readonly Fruit Apple = new Fruit(1, "Green apple");
    /// <summary>
    /// A null friendly name is expected to fall back to the field name, Pear, as the GetNames
    /// assertion shows.
    /// </summary>
    public static readonly Fruit Pear = new Fruit(2, null);

    public Fruit(int value, string friendlyName) : base(value, friendlyName) { }
}

public class Citrus : Fruit
{
    /// <summary>
    /// A static string field is not a value of the class; GetValues&lt;Citrus&gt; is expected to
    /// skip it.
    /// </summary>
    public static readonly string Peel = "zest";
    public static readonly Citrus Lemon = new Citrus(3);

    public Citrus(int value) : base(value, null) { }
}

public class EnumClassTests
{
    [Fact]
    public void ParsesAndLooksUpValues()
    {
        // Parsing by name, ignoring case, gives an instance equal to Fruit.Apple under == but not
        // the same object. Parsing by value returns the stored field itself.
        var apple = (Fruit)EnumClass.Parse(typeof(Fruit), "apple", true);
        Assert.Equal("Green apple", apple.FriendlyName);
        Assert.True(apple == Fruit.Apple);
        Assert.NotSame(Fruit.Apple, apple);
        Assert.Same(Fruit.Pear, EnumClass.Parse(typeof(Fruit), 2));
        Assert.Equal("Apple", Fruit.Apple.ToString());
        Assert.Equal("Green apple", Fruit.Apple.ToString("fn"));
        // GetNames yields friendly names, or the field name where none is set.
        Assert.Equal(new[] { "Green apple", "Pear" }, EnumClass.GetNames<Fruit>());
        Assert.Equal(2, EnumClass.GetValues(typeof(Fruit)).Length);
        // A type with no EnumClass fields gives an empty array, not an exception.
        Assert.Empty(EnumClass.GetValues(typeof(string)));
        Assert.True(EnumClass.IsDefined(typeof(Fruit), 1));
        Assert.False(EnumClass.IsDefined(typeof(Fruit), 3));
        Assert.True(EnumClass.IsDefined(typeof(Fruit), "pear", true));
        // Name matching is case-sensitive unless the third argument is true.
        Assert.False(EnumClass.IsDefined(typeof(Fruit), "pear"));
        Assert.Equal(2, (int)Fruit.Pear);
    }

    [Fact]
    public void ErrorPaths()
    {
        // An unknown value or name throws ArgumentException and an empty name throws
        // ArgumentNullException. Converting a null EnumClass to int also throws.
        Assert.Throws<ArgumentException>(() => EnumClass.Parse(typeof(Fruit), 9));
        Assert.Throws<ArgumentException>(() => EnumClass.Parse(typeof(Fruit), "Plum"));
        Assert.Throws<ArgumentNullException>(() => EnumClass.Parse(typeof(Fruit), ""));
        Assert.Throws<ArgumentNullException>(() => (int)(EnumClass)null);
        // The explicit conversions from an empty string or an unknown number are expected to give
        // null instead of throwing.
        Assert.Null((EnumClass)"");
        Assert.Null((EnumClass)(-5));
    }

    [Fact]
    public void ConversionsAndListsReachTheValuesOfSubclasses()
    {
        // GetValues<Citrus> is expected to give only Lemon, neither the inherited Fruit values nor
        // the string field Peel.
        Assert.Equal(new[] { Citrus.Lemon }, EnumClass.GetValues<Citrus>());
        Assert.True(EnumClass.IsDefined(typeof(Citrus), 3));
        Assert.Equal("Lemon", Citrus.Lemon.FriendlyName);
        // Converting a string to EnumClass without naming a type is expected to find Fruit.Apple
        // regardless of case.
        Assert.Equal("Green apple", ((EnumClass)"APPLE").FriendlyName);
        // The converter that TypeDescriptor returns for Citrus is expected to turn "lemon" into
        // Lemon.
        Assert.Equal("Lemon", ((EnumClass)System.ComponentModel.TypeDescriptor.GetConverter(typeof(Citrus)).ConvertFrom("lemon")).FriendlyName);
        Assert.Equal(3, (int)(EnumClass)3);
    }

    [Fact]
    public void SectionDefinitionsDescribeTheirKeys()
    {
        // VersionIni.Definition values describe ini sections. The friendly name is the section
        // header, IsList marks list-valued sections, and each key knows its section name and value
        // type; four sections are expected.
        var section = VersionIni.Definition.SectionIdentification;
        Assert.Equal("IDENTIFICATION", section.FriendlyName);
        Assert.Equal(typeof(VersionIni.Definition.Identification), section.SectionValueDefinitionType);
        Assert.True(VersionIni.Definition.SectionMergeModules.IsList);
        var key = VersionIni.Definition.Identification.PackedMsi;
        Assert.Equal("IDENTIFICATION", key.SectionName);
        Assert.Equal(typeof(bool), key.ValueType);
        Assert.Equal("PackageCode", VersionIni.Definition.Identification.PackageCode.ToString());
        Assert.Equal(4, EnumClass.GetValues(typeof(VersionIni.Definition)).Length);
    }
}

[Flags]
public enum Bits { None = 0, A = 1, B = 2, C = 4 }

public class AttributesManagerTests
{
    [Fact]
    public void SetsTestsAndUnsetsFlags()
    {
        // Starting from B (2) and setting C (4) gives 6. IsSet requires every bit of its argument,
        // so B|C is set, A|B is not, and None always is.
        var m = new AttributesManager<Bits>(Bits.B);
        m.Set(Bits.C);
        Assert.Equal(6, m.IntValue);
        Assert.True(m.IsSet(Bits.B | Bits.C));
        Assert.False(m.IsSet(Bits.A | Bits.B));
        Assert.True(m.IsSet(Bits.None));
        m.Unset(Bits.B);
        Assert.Equal(Bits.C, m.Value);
        // After unsetting B only C remains, and ToString gives the flag name.
        Assert.Equal("C", m.ToString());
    }
}

/// <summary>
/// Item is keyed by Name for NamedElements and by Index for SortedItems. ToString gives name#index,
/// which the event assertions compare against.
/// </summary>
public class Item : NamedElement, ISortableItem<int, string>
{
    public Item(string name, int index) { SetName(name); Index = index; }
    public int Index { get; private set; }
    public string Key { get { return Name; } }
    public override string ToString() { return Name + "#" + Index; }
}

public class ItemList : SortedItems<int, string, Item>
{
    public void Put(Item item) { Add(item); }
}

public class CollectionTests
{
    [Fact]
    public void NamedElementsHandleDuplicatesAndRaiseEvents()
    {
        var list = new NamedElements<Item>();
        var added = new List<string>();
        var removed = new List<string>();
        // ElementAdded receives the key used and the element, ElementRemoved only the key.
        list.ElementAdded += (key, e) => added.Add(key + "=" + e);
        list.ElementRemoved += key => removed.Add(key);

        list.Add(new Item("a", 1));
        // Keys ignore case by default, so A collides with a. Preserve keeps index 1, Overwrite
        // replaces it with 3, and the default behavior throws SetupException.
        list.Add(new Item("A", 2), DuplicateBehavior.Preserve);
        Assert.Equal(1, list["a"].Index);
        list.Add(new Item("A", 3), DuplicateBehavior.Overwrite);
        Assert.Equal(3, list["a"].Index);
        Assert.Throws<SetupException>(() => list.Add(new Item("a", 4)));
        // The explicit key "other" replaces the name as key and matches regardless of case.
        // Contains with an element is false for an item named x stored under "other".
        list.Add(new Item("x", 5), "other");
        Assert.True(list.Contains("OTHER"));
        Assert.False(list.Contains(new Item("x", 0)));
        Assert.Null(list.Get("missing"));
        Assert.True(list.Remove("a"));
        Assert.False(list.Remove("a"));

        // Preserve still raises ElementAdded, while the throwing add raises nothing.
        Assert.Equal(new[] { "a=a#1", "A=A#2", "A=A#3", "other=x#5" }, added);
        Assert.Equal(new[] { "a" }, removed);
        Assert.Equal(1, list.Count);

        // Constructing with null is expected to give case-sensitive keys, so a and A are both
        // kept.
        var caseSensitive = new NamedElements<Item>(null);
        caseSensitive.Add(new Item("a", 1));
        caseSensitive.Add(new Item("A", 2));
        Assert.Equal(2, caseSensitive.Count);
    }

    [Fact]
    public void SortedItemsKeepIndexOrderAndFindByKey()
    {
        var list = new ItemList();
        // Items added out of order enumerate by ascending Index: 10, 20, 30.
        list.Put(new Item("c", 30));
        list.Put(new Item("a", 10));
        list.Put(new Item("b", 20));
        Assert.Equal(new[] { "a", "b", "c" }, new List<Item>(list).ConvertAll(i => i.Name));
        Assert.Equal(20, list["b"].Index);
        Assert.Equal("c", list.GetItemByIndex(30).Name);
        // An unknown index or key gives null, not an exception.
        Assert.Null(list.GetItemByIndex(40));
        Assert.Null(list["z"]);
        // A duplicate index or a duplicate key throws ArgumentException, and the rejected item
        // with index 50 is not kept.
        Assert.Throws<ArgumentException>(() => list.Put(new Item("d", 10)));
        Assert.Throws<ArgumentException>(() => list.Put(new Item("a", 50)));
        Assert.False(list.ContainsIndex(50));
    }
}

public class LoggingTests
{
    class Worker : MessageSender
    {
        /// <summary>
        /// With no context pushed, the context is expected to be the calling Class::Method(), here
        /// Worker::Work().
        /// </summary>
        public void Work() { RaiseLogMessage(LogMessageSeverity.Warning, "careful"); }
    }

    [Fact]
    public void MessagesReachTheLogFileWithTheirContext()
    {
        using (var dir = new TempDir())
        {
            LogFile log = LogFile.GetInstance();
            log.FullPath = Path.Combine(dir.Path, "setup.log");
            // The counters belong to the shared LogFile, so the assertions compare against their
            // values on entry.
            int errors = log.Errors, warnings = log.Warnings;
            try
            {
                var worker = new Worker();
                var received = new List<LogMessageEventArgs>();
                worker.LogMessageEvent += (s, e) => received.Add(e);

                worker.Work();
                // SetContext pushes and RestoreContext pops. The extra RestoreContext, with
                // nothing left pushed, is expected not to throw.
                worker.SetContext("Outer");
                worker.SetContext("Inner");
                worker.RaiseLogMessage(LogMessageSeverity.Error, "inner", "Title");
                worker.RestoreContext();
                worker.RaiseLogMessage("outer");
                worker.RestoreContext();
                worker.RestoreContext();
                // An exception is expected to be logged with title Exception and message "TypeName
                // message".
                worker.RaiseLogMessage(LogMessageSeverity.Info1, new IOException("denied"));
                worker.RaiseLogMessage("Warning2", "Given", "by name");
                // The static overload takes sender name, severity, message, title and context. It
                // reaches the log file but not worker's handler, so received gets no entry for it.
                MessageSender.RaiseLogMessage("static", LogMessageSeverity.Error, "from a static", "T", "Ctx");

                Assert.Equal("Worker::Work()", received[0].Context);
                Assert.Equal("Inner", received[1].Context);
                Assert.Equal("Outer", received[2].Context);
                Assert.Equal("IOException denied", received[3].Message);
                Assert.Equal("Exception", received[3].Title);
                Assert.Equal(LogMessageSeverity.Warning2, received[4].Severity);
                Assert.Equal("Given", received[4].Context);
                // Two errors (inner, and the static one) and two warnings (careful, and Warning2)
                // are counted; Text and Info1 are not.
                Assert.Equal(errors + 2, log.Errors);
                Assert.Equal(warnings + 2, log.Warnings);

                string[] lines = File.ReadAllLines(log.FullPath);
                // Six messages give six lines, one per message, formatted as time, severity,
                // [context] title: message.
                Assert.Equal(6, lines.Length);
                Assert.Contains("Error", lines[1]);
                Assert.Contains("[Inner] Title: inner", lines[1]);
                Assert.EndsWith("[Ctx] T: from a static", lines[5]);

                log.DetailedExceptions = true;
                // With DetailedExceptions, the inner exception's text is included. An exception
                // logged without a severity is expected to be an Error, and with every context
                // popped the context is the calling test method.
                worker.RaiseLogMessage(new InvalidOperationException("x", new IOException("cause")));
                Assert.Contains("cause", received[5].Message);
                Assert.Equal("LoggingTests::MessagesReachTheLogFileWithTheirContext()", received[5].Context);
                Assert.Equal(LogMessageSeverity.Error, received[5].Severity);
            }
            finally
            {
                // Resetting keeps later messages from other tests from being written to a file
                // inside the deleted temporary directory.
                log.DetailedExceptions = false;
                log.FullPath = null;
            }
        }
    }

    [Fact]
    public void ConvertsTextIntoTheRequestedType()
    {
        string message;
        Assert.Equal(42, General.ConvertString("42", 0));
        Assert.True(General.ConvertString("True", false));
        Assert.Equal(Bits.C, General.ConvertString("c", Bits.None));
        Assert.Equal(new Guid("5B3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45"), General.ConvertString("{5b3c9a2e-1f4d-4c6b-9e7a-0d2f8b1c3a45}", Guid.Empty));
        Assert.Equal("{5B3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}", General.ConvertString<MsiGuid>("5b3c9a2e-1f4d-4c6b-9e7a-0d2f8b1c3a45", null).ToString());
        Assert.Equal("V1.2 SP3", General.ConvertString<CVersion>("V1.2.3", null).VersionString);
        // Empty text gives the default with a null message, while unparseable text gives the
        // default with a message.
        Assert.Equal(7, General.ConvertString("", 7, out message));
        Assert.Null(message);
        Assert.Equal(7, General.ConvertString("seven", 7, out message));
        Assert.NotNull(message);
        // "1..2" fails IsValidVersionString, so the null default comes back with a message.
        Assert.Null(General.ConvertString<CVersion>("1..2", null, out message));
        Assert.NotNull(message);
    }
}
