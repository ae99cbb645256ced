using System;
using System.Collections.Generic;

namespace Siemens.Automation.Setup.Core.Param
{
    /// <summary>
    /// Implements a common CITAMIS logfile entry.
    /// </summary>
    public class CitamisEntry
    {
        /// <summary>
        /// Holds at most one value per tag; adding a tag again replaces the old value.
        /// </summary>
        Dictionary<Citamis.FormatTag, string> m_Attributes;

        /// <summary>
        /// Ctor
        /// </summary>
        public CitamisEntry()
        {
            m_Attributes = new Dictionary<Citamis.FormatTag, string>();

            // Every entry starts with context SIA and the current time; callers may overwrite
            // both.
            AddAttribute(Citamis.FormatTag.Context, "SIA");
            RefreshTimestamp(); //set standard timestamp
        }

        /// <summary>
        /// Adds an Attribute.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="value"></param>
        public void AddAttribute(Citamis.FormatTag tag, object value)
        {
            // A null value becomes an empty string.
            string vtxt=string.Format("{0}",value);
            if (m_Attributes.ContainsKey(tag))
            {
                m_Attributes[tag] = vtxt;
            }
            else
            {
                m_Attributes.Add(tag, vtxt);
            }
        }

        /// <summary>
        /// Refreshs the timestamp with the system time.
        /// </summary>
        public void RefreshTimestamp()
        {
            AddAttribute(Citamis.FormatTag.Timestamp, DateTime.Now.ToString("yyyy.MM.dd;HH:mm:ss"));
        }

        /// <summary>
        /// Gets the attribute value, given by format tag
        /// </summary>
        /// <param name="tag"></param>
        /// <returns>attribute. empty string if tag does not exist.</returns>
        public string GetAttribute(Citamis.FormatTag tag)
        {
            string retVal = string.Empty;
            if (m_Attributes.ContainsKey(tag))
            {
                retVal = m_Attributes[tag];
            }
            return retVal;
        }

        /// <summary>
        /// Gets a string for usage with citamis, where all attribute-tags have the format key="value" (with trailing blank)
        /// </summary>
        /// <returns></returns>
        public string GetAttributesString()
        {
            return GetAttributesString(false);
        }
        /// <summary>
        /// Gets a string for usage with citamis, where all attribute-tags are in the defined order in citamis specification.
        /// </summary>
        /// <returns></returns>
        public string GetAttributesString(bool includeAllKnownAttributes)
        {
            // The output order is taken from the enum's numeric values, not from the order in
            // which attributes were added.
            SortedList<int, Citamis.FormatTag> slist = new SortedList<int, Citamis.FormatTag>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (includeAllKnownAttributes)
            {
                // With all known attributes, tags without a value are written as empty strings.
                foreach (Citamis.FormatTag item in Enum.GetValues(typeof(Citamis.FormatTag)))
                {
                    slist.Add((int)item, item);
                }
            }
            else
            {
                foreach (Citamis.FormatTag item in m_Attributes.Keys)
                {
                    slist.Add((int)item, item);
                }
            }
            foreach (Citamis.FormatTag item in slist.Values)
            {
                AppendText(sb, item, GetAttribute(item));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Append Text.
        /// </summary>
        /// <param name="b"></param>
        /// <param name="tag"></param>
        /// <param name="value"></param>
        void AppendText(System.Text.StringBuilder b, Citamis.FormatTag tag, object value)
        {
            b.AppendFormat("{0}=\"{1}\" ", Citamis.GetFormatTagString(tag), value);
        }
    }
}
