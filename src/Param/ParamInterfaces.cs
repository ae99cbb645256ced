using System.Collections.Generic;

namespace Siemens.Automation.Setup.Core.Param
{
    /// <summary>
    /// Represents a ini file.
    /// </summary>
    public interface IIniFile : ISendLogMessages
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        string Path { get; }

        /// <summary>
        /// Loads the file at the specified <paramref name="path" />.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns><c>true</c> if the file was loaded successfully; otherwise, <c>false</c></returns>
        bool LoadFile(string path);

        /// <summary>
        /// Determines whether the ini file contains the specified <paramref name="section" />.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <returns>
        /// 	<c>true</c> if the ini file contains the specified section; otherwise, <c>false</c>.
        /// </returns>
        bool ContainsSection(string section);

        /// <summary>
        /// Gets the <see cref="IIniSection"/> with the specified <paramref name="key" />.
        /// </summary>
        /// <value>
        /// The section.
        /// </value>
        IIniSection this[string key] { get; }

        /// <summary>
        /// Reads the value from the section with the specified <paramref name="key"/> associated with the <paramref name="section"/>.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        string ReadValue(string section, string key);

        /// <summary>
        /// Reads a value from the section
        /// with the same name as the specified <paramref name="enumValue"/>.
        /// </summary>
        /// <param name="enumValue">The enum value whose name is also the name of the section.</param>
        /// <param name="defaultValue">The default value.</param>
        T ReadSectionValue<T>(
              object enumValue,
              T defaultValue);

        /// <summary>
        /// Reads a value from the section with the specified <paramref name="key"/>
        /// and the samed name as <see cref="IniSection.Name"/> as the specified <paramref name="section"/>.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        T ReadSectionValue<T>(
             string section,
             string key,
             T defaultValue);

        /// <summary>
        /// Gets the yes no value from the key in the specified <paramref name="section"/>.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        bool GetYesNoValue(string section, string key);

        /// <summary>
        /// Gets the sections.
        /// </summary>
        /// <value>
        /// The sections.
        /// </value>
        Dictionary<string, IIniSection>.ValueCollection Sections { get; }
    }

    /// <summary>
    /// Represents a ini file section.
    /// </summary>
    public interface IIniSection
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Gets the value with the specified name.
        /// </summary>
        /// <param name="key">The name.</param>
        T GetValue<T>(string key, T defaultValue);

        /// <summary>
        /// Gets the ini file.
        /// </summary>
        /// <value>
        /// The ini file.
        /// </value>
        IIniFile IniFile { get; }

        /// <summary>
        /// Determines whether the specified key contains key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// 	<c>true</c> if the specified key contains key; otherwise, <c>false</c>.
        /// </returns>
        bool ContainsKey(string key);

        /// <summary>
        /// Gets the yes no value.
        /// </summary>
        /// <param name="key">The key.</param>
        bool GetYesNoValue(string key);

        /// <summary>
        /// Returns a value indicating whether a value is available under
        /// the specified <paramref name="key"/>. If so
        /// that the <c>out</c> parameter <paramref name="value"/>
        /// becomes assigned the value for the specified key.
        /// </summary>
        bool TryGetValue(string key, out string value);

        /// <summary>
        /// Gets the keys.
        /// </summary>
        /// <value>
        /// The keys.
        /// </value>
        Dictionary<string, string>.KeyCollection Keys { get; }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        Dictionary<string, string>.ValueCollection Values { get; }

        /// <summary>
        /// Gets the lines.
        /// </summary>
        /// <value>
        /// The lines.
        /// </value>
        List<string> Lines { get; }
    }
}
