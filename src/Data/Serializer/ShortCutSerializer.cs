/*
 * Reads an INI file into a set of shortcut definitions, one per section, keyed by the section
 * name. The serializer's override accepts only a ShortCutDefIni target, builds a new dictionary
 * when the file has sections, and fills a fresh ShortCutDefinition for each section through the
 * base class's InitializeSection. Its return value reports whether any section was read.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Data.Annotations;
using Siemens.Automation.Setup.Core.Param;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Data.Serializer
{
        public class ShortCutDefinition
        {
            [DataKey("component")]
            public MsiGuid Guid { get; set; }

            [DataKey]
            public string OnDesktop { get; set; }

            [DataKey]
            public string OnAutostart { get; set; }

            [DataKey]
            public string OnStartmenu { get; set; }

            [DataKey]
            public string StartmenuFolder { get; set; }

            [DataKey]
            public string ExtFolder1 { get; set; }

            [DataKey]
            public string TargetFile { get; set; }

            [DataKey]
            public string WorkingDirectory { get; set; }

            [DataKey]
            public string Arguments { get; set; }

            [DataKey]
            public string IconFile { get; set; }

            [DataKey]
            public int IconIndex { get; set; }

            [DataKey]
            public string Type { get; set; }
        }

        public class ShortCutDefIni
        {
            public Dictionary<string, ShortCutDefinition> Components { get; set; }
        }

        public class ShortCutSerializer : IniSerializer
        {
           protected override bool InitializeProperties(IniFile ini, object data)
            {
                // A target of any other type, or null, makes the method return false without
                // touching the INI data.
                var iniData = data as ShortCutDefIni;
                if (iniData == null) return false;

                var hasSections = false;

                // With no sections, Components keeps whatever value it had before and the method
                // returns false.
                if (ini.Sections.Count > 0)
                {
                    iniData.Components = new Dictionary<string, ShortCutDefinition>();

                    foreach (var section in ini.Sections)
                    {
                        var innerData = new ShortCutDefinition();
                        InitializeSection(section, innerData);
                        // Dictionary.Add throws if two sections share a name, so section names
                        // must be unique.
                        iniData.Components.Add(section.Name, innerData);
                    }

                    hasSections = true;
                }

                return hasSections;
            }
       }
}
