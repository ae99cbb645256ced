/*
 * Tests ShortCutSerializer, which reads an INI file of shortcut definitions into a ShortCutDefIni,
 * one ShortCutDefinition per section, keyed by the upper-case section name. It checks typed fields
 * and missing or unparsable values, and the false result for a file with no sections, a missing
 * file and a target that is a plain object.
 */
using System.IO;
using Siemens.Automation.Setup.Core.Data.Serializer;
using Xunit;

public class SerializerTests
{
    [Fact]
    public void ReadsShortcutDefinitionsBySection()
    {
        using (var dir = new TempDir())
        {
            // Editor gives its GUID under 'component' and Help under 'Guid'; only the first fills
            // the Guid property, and Help's 'many' cannot be an icon index.
            string path = dir.File("shortcuts.ini",
                "[Editor]\ncomponent={5b3c9a2e-1f4d-4c6b-9e7a-0d2f8b1c3a45}\nTargetFile=[INSTALLDIR]edit.exe\nIconIndex=3\nOnDesktop=Yes\n" +
                "[Help]\nGuid=1f3c9a2e-1f4d-4c6b-9e7a-0d2f8b1c3a45\nIconIndex=many\n");
            var data = new ShortCutDefIni();
            Assert.True(new ShortCutSerializer().Deserialize(path, data));

            Assert.Equal(2, data.Components.Count);
            ShortCutDefinition editor = data.Components["EDITOR"];
            Assert.Equal("{5B3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}", editor.Guid.ToString());
            Assert.Equal("[INSTALLDIR]edit.exe", editor.TargetFile);
            Assert.Equal(3, editor.IconIndex);
            Assert.Equal("Yes", editor.OnDesktop);
            Assert.Null(editor.Arguments);
            ShortCutDefinition help = data.Components["HELP"];
            // Help's Guid stays null and its unparsable IconIndex reads as 0.
            Assert.Null(help.Guid);
            Assert.Equal(0, help.IconIndex);
        }
    }

    [Fact]
    public void GivesFalseWhenNothingIsRead()
    {
        using (var dir = new TempDir())
        {
            var serializer = new ShortCutSerializer();
            var data = new ShortCutDefIni();
            Assert.False(serializer.Deserialize(dir.File("empty.ini", "; nothing\n"), data));
            // When nothing is read, Components stays null instead of an empty collection.
            Assert.Null(data.Components);
            Assert.False(serializer.Deserialize(Path.Combine(dir.Path, "missing.ini"), data));
            Assert.False(serializer.Deserialize(dir.File("s.ini", "[A]\nIconIndex=1\n"), new object()));
        }
    }
}
