using System;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core
{
  [DebuggerDisplay("{Complete}")]
  public class CVersion :
      MessageSender
    {
        #region protected members
        /// <summary>
        /// Explicit technical version text; null when the constructor got none, in which case
        /// TechnVersion builds one from the first four parts.
        /// </summary>
        protected string m_TechnVersion;
        /// <summary>
        /// Leading letter stripped from the parsed string, or 'V' when the string starts with
        /// anything else; used as prefix by OnlyFourParts, Release and TechnVersion.
        /// </summary>
        protected char m_CodeChar;
        /// <summary>
        /// Prefix value for which CompareTechnVersion never reports a major-only increase as newer.
        /// </summary>
        private const int V15 = 15;
        #endregion

        #region public members
        #region FIELDS
        /// <summary>
        /// Parses to four zero parts with code char 'V' and a PartsInitialized of 4.
        /// </summary>
        public static readonly CVersion Zero = new CVersion("0.0.0.0");
        #region ProtectedFields
        /// <summary>
        /// Parts the constructor does not fill stay zero, so a four-part string compares equal to
        /// the same numbers followed by four zeros.
        /// </summary>
        protected ushort[] m_Parts = new ushort[8];
        /// <summary>
        /// How many parts the constructor read: 1 to 4, or 8. Five to seven parts are cut to 4, and
        /// more than 8 are cut to 8.
        /// </summary>
        protected int m_PartsInitialized = 8;
        #endregion ProtectedFields
        #endregion FIELDS
        #region PROPERTIES
        public int PartsInitialized { get { return m_PartsInitialized; }}
    
        public char CodeChar
        {
          get { return m_CodeChar; }
          set { m_CodeChar = value; }
        }

        /// <summary>
        /// Three parts, with the third padded to four digits: parts 5, 8, 2 give "05.08.0002".
        /// </summary>
        public virtual string MSIVersion
        {
          get { return string.Format("{0:d2}.{1:d2}.{2:d4}", m_Parts[0], m_Parts[1], m_Parts[2]); }
        }

        public string OnlyFourParts
        {
          get
          {
            return string.Format("{4}{0:d2}.{1:d2}.{2:d2}.{3:d2}", m_Parts[0], m_Parts[1], m_Parts[2], m_Parts[3], m_CodeChar);
          }
        }

        public string Develop
        {
          get
          {
            return string.Format("{0:d2}.{1:d2}.{2:d2}.{3:d2}_{4:d2}.{5:d2}", m_Parts[0], m_Parts[1], m_Parts[2], m_Parts[3], m_Parts[4], m_Parts[5]);
          }
        }

        public virtual string ShortVersion
        {
          get
          {
            return string.Format("V{0}.{1}", m_Parts[0], m_Parts[1]);
          }
        }

        public string VeryShortVersion
        {
          get
          {
            return string.Format("{0}.{1}", m_Parts[0], m_Parts[1]);
          }
        }

        /// <summary>
        /// SP and Upd suffixes appear only for non-zero parts 2 and 3: parts 5, 8, 0, 1 give "V5.8
        /// Upd1".
        /// </summary>
        public virtual string VersionString
    {
      get
          {
            string versionString = string.Format("V{0}.{1}", m_Parts[0], m_Parts[1]);
            if (m_Parts[2] > 0)
        {
              versionString += string.Format(" SP{0}", m_Parts[2]);
            }
            if (m_Parts[3] > 0)
            {
              versionString += string.Format(" Upd{0}", m_Parts[3]);
            }
            return versionString;
        }
        }

        public virtual string Release
    {
      get
            {
                return string.Format("{8}{0:d2}.{1:d2}.{2:d2}.{3:d2}_{4:d2}.{5:d2}.{6:d2}.{7:d2}", m_Parts[0], m_Parts[1], m_Parts[2], m_Parts[3], m_Parts[4], m_Parts[5], m_Parts[6], m_Parts[7], m_CodeChar);
            }
        }
    
        /// <summary>
        /// Returns complete versions string, like "05.08.02.00_03.18.00.00"
        /// </summary>
        public string Complete
        {
            get
            {
                return string.Format("{0:d2}.{1:d2}.{2:d2}.{3:d2}_{4:d2}.{5:d2}.{6:d2}.{7:d2}", m_Parts[0], m_Parts[1], m_Parts[2], m_Parts[3], m_Parts[4], m_Parts[5], m_Parts[6], m_Parts[7]);
            }
        }
        /// <summary>
        /// Falls back to the same text as OnlyFourParts when no value was set, or when it was set
        /// to an empty string.
        /// </summary>
        public virtual string TechnVersion
        {
          get
          {
            if(string.IsNullOrEmpty(m_TechnVersion) == true)
            {
              return string.Format("{4}{0:d2}.{1:d2}.{2:d2}.{3:d2}", m_Parts[0], m_Parts[1], m_Parts[2], m_Parts[3], m_CodeChar);
            }
            return m_TechnVersion;
          }

          set
          {
            this.m_TechnVersion = value;
          }
        }

        /// <summary>
        /// Gets version part - ushort
        /// </summary>
        /// <param name="part">version part</param>
        /// <returns>ushort value</returns>
      public ushort this[VersionPart part]
      {
            get { return this.GetPart(part); } 
            // Writes straight into m_Parts without touching PartsInitialized; a VersionPart whose
            // value lies outside 0–7 throws IndexOutOfRangeException.
            set { this.m_Parts[(int)part] = value; }
        }
        
        public ushort GetPart(VersionPart part)
        {
            return m_Parts[(int)part];
        }

        #endregion PROPERTIES
      #endregion
    #region public methods
      #region overridden
      /// <summary>
      /// Equals and GetHashCode defer to the base class and never look at m_Parts; the part-by-part
      /// equality lives only in operator ==.
      /// </summary>
      public override int GetHashCode()
      {
        return base.GetHashCode();
      }

      public override bool Equals(object obj)
      {
        return base.Equals(obj);
      }
      /// <summary>
      /// Same as Complete.
      /// </summary>
      /// <returns>string</returns>
      public override string ToString()
      {
          return Complete;
      }

      /// <summary>
      /// Treats formatString as the name of a public property and returns its value as text, e.g.
      /// "ShortVersion" gives "V5.8". An empty or unknown name gives Complete.
      /// </summary>
      public string ToString(string formatString)
      {
        if(string.IsNullOrEmpty(formatString) == true)
        { return ToString(); }

        string str = null;
        System.Reflection.PropertyInfo pi = this.GetType().GetProperty(formatString );
        if(pi == null)
        {
          str = ToString();
        }
        else
        {
          str = string.Format("{0}", pi.GetValue(this, null));
        }
        return str;
      }


      #endregion overridden
      #region public static methods
      #region OPERATORS
      /// <summary>
      /// The &lt; and &gt; operators are the negations of &gt;= and &lt;=, so they inherit the null
      /// ordering: null &lt; v is true for any non-null v, and null &lt; null is false.
      /// </summary>
      public static bool operator !=(CVersion first, CVersion second)
        {
            return !(first == second);
        }
        public static bool operator <(CVersion first, CVersion second)
        {
            return !(first >= second);
        }
        public static bool operator >(CVersion first, CVersion second)
        {
            return !(first <= second);
        }
        public static bool operator ==(CVersion first, CVersion second)
        {
            // Object.Equals is used instead of == so that this operator does not call itself; it
            // covers the same reference and two nulls.
            if (Object.Equals(first, second))
            {
                return true;
            }

            if (Object.Equals(first, null) || Object.Equals(second, null))
            {
                return false;
            }

            for (int i = 0; i < 8; i++)
            {
                if (first.m_Parts[i] != second.m_Parts[i])
                {
                    return false;
                }
                //continue to compare others
            }
            return true;
        }

        public static bool operator <=(CVersion first, CVersion second)
        {
            if (Object.Equals(first, second))
            {
                return true;
            }
            // A null side sorts below any version: null <= v is true and v <= null is false.
            if (Object.Equals(first, null) || Object.Equals(second, null))
            {
                if (!Object.Equals(first, null))
                {
                    return false;
                }
                else
                {
                        return true;
                }
            }
            // Lexicographic over parts 0–7, where the first differing part decides. For example,
            // 5.8.2 against 5.8.10 stops at part 2 with 2 < 10 and returns true. If all parts are
            // equal, the loop falls through to true.
            for (int i = 0; i < 8; i++)
            {
                if (first.m_Parts[i] > second.m_Parts[i])
                {
                    return false;
                }
                else
                {
                    if (first.m_Parts[i] < second.m_Parts[i])
                    {
                        return true;
                    }
                }
                //continue to compare others
            }

            return true;
        }

        public static bool operator >=(CVersion first, CVersion second)
        {
            if (Object.Equals(first, second))
            {
                return true;
            }
            // Mirror of <=: v >= null is true and null >= v is false.
            if (Object.Equals(first, null) || Object.Equals(second, null))
            {
                if (!Object.Equals(second, null))
                {
                    return false;
                }
                else
                {
                        return true;
                }
            }
            // The first part that is larger returns true, and the first that is smaller returns
            // false.
            for (int i = 0; i < 8; i++)
            {
                if (first.m_Parts[i] > second.m_Parts[i])
                {
                    return true;
                }
                else
                {
                    if (first.m_Parts[i] < second.m_Parts[i])
                    {
                        return false;
                    }
                }
                //continue to compare others
            }

            return true;
        }
        #endregion OPERATORS

        #region CONSTRUCTORS
        public CVersion(string releaseVersion)
            : this(releaseVersion, null)
        {
        }

        public CVersion(string releaseVersion, string technVersion)
        {
          this.SetContext("ctor()");
          string rv = releaseVersion;
          this.m_TechnVersion = technVersion;
          if (string.IsNullOrEmpty(rv) == true)
          {
            // Only a null or empty string throws; every other malformed input is logged and
            // zeroed.
            throw new SetupException("Release Version string is empty.");
          }
          // Only a letter is stripped as the code char, and the rest is trimmed. A string starting
          // with a digit or any other character keeps it and gets CodeChar 'V'.
          m_CodeChar = rv[0];
          if (Char.IsLetter(m_CodeChar))
          {
              releaseVersion = releaseVersion.Substring(1).Trim();
          }
          else
          {
              m_CodeChar = 'V';
          }
          // Underscores are treated like dots, so both halves of a release string split into one
          // list.
          releaseVersion = releaseVersion.Replace('_', '.');
          string[] parts = releaseVersion.Split('.');

          int l = parts.Length;
          if (l > 8)
          {
              RaiseLogMessage(LogMessageSeverity.Info1,
                  "Unexpected format of version string (more than 8 parts will be ignored): " + rv);
              l = 8;
          }
          if (l > 4 && l < 8)
          {
              RaiseLogMessage(LogMessageSeverity.Info1,
                  "Unexpected format of version string (only first 4 parts will be used): " + rv);
              l = 4;
          }
          this.m_PartsInitialized = l; 
          for (int i = 0; i < l; i++)
          {
              // A part that is empty, non-numeric or above 65535 is logged and stored as 0, e.g.
              // "V5.x" gives parts 5, 0.
              if (!ushort.TryParse(parts[i], out m_Parts[i]))
              {
                  RaiseLogMessage(LogMessageSeverity.Info1,
                      String.Format("Unexpected format of the Release Version string: part {0} is not recognized as number - {1}; Release: {2}", i, parts[i], rv));
                  m_Parts[i] = 0;
              }
          }
        }

      #endregion
        #region STATIC METHODS


        /// <summary>
        ///   returns true if the target technical version is newer than the source technical version
        /// </summary>
        public static bool CompareTechnVersion(string technVersionSource, string technVersionTarget)
        {
            // Null or empty on either side returns false without logging.
            if ((string.IsNullOrEmpty(technVersionSource) == true) ||
                (string.IsNullOrEmpty(technVersionTarget) == true))
            {
                return false;
            }

            bool result = false;
            string[] ttargetArray = technVersionTarget.Split('.');
            string[] tsourceArray = technVersionSource.Split('.');


            // Both strings need at least four fields, read as prefix, major, minor and build;
            // further fields are ignored, and fewer fields give false.
            if (ttargetArray.Length > 3 && tsourceArray.Length > 3)
            {

                try
                {
                    string strVerTarget_prefix_comb = ttargetArray[0];
                    int intVerTarget_major = int.Parse(ttargetArray[1], System.Globalization.CultureInfo.CurrentCulture); //major
                    int intVerTarget_minor = int.Parse(ttargetArray[2], System.Globalization.CultureInfo.CurrentCulture); //minor
                    int intVerTarget_build = int.Parse(ttargetArray[3], System.Globalization.CultureInfo.CurrentCulture);

                    string strVerSource_prefix_comb = tsourceArray[0];
                    int intVerSource_major = int.Parse(tsourceArray[1], System.Globalization.CultureInfo.CurrentCulture); //major
                    int intVerSource_minor = int.Parse(tsourceArray[2], System.Globalization.CultureInfo.CurrentCulture); //minor
                    int intVerSource_build = int.Parse(tsourceArray[3], System.Globalization.CultureInfo.CurrentCulture);

                    // The prefix is parsed whole, so a leading letter throws FormatException,
                    // which is logged and gives false. IsServicePack instead keeps only the digits
                    // of the prefix.
                    int verTarget_prefix = int.Parse(strVerTarget_prefix_comb, System.Globalization.CultureInfo.CurrentCulture);
                    int verSource_prefix = int.Parse(strVerSource_prefix_comb, System.Globalization.CultureInfo.CurrentCulture);

                    // Compare the Prefix and the Major
                    if (verSource_prefix == verTarget_prefix && intVerSource_major == intVerTarget_major)
                    {
                        // compare the Minor
                        if (intVerTarget_minor > intVerSource_minor)
                        {
                            result = true;
                        }
                        else
                        {
                            // compare the Build
                            if (intVerSource_minor == intVerTarget_minor && intVerTarget_build > intVerSource_build)
                            {
                                result = true;
                            }
                        }
                    }
                    else
                    {
                        // compare the Major
                        if (verSource_prefix == verTarget_prefix && intVerTarget_major > intVerSource_major && verSource_prefix != V15)
                        {
                            result = true;
                        }
                    }
                }
                catch (FormatException exc)
                {
                    LogException(exc);
                    result = false;
                }
                catch (OverflowException exc)
                {
                    LogException(exc);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// True when both strings have at least four fields, share prefix digits and field 1, and
        /// the available field 2 is higher. Field 3 must exist but is never compared.
        /// </summary>
        public static bool IsServicePack(string technVersionAvailable, string technVersionInstalled)
        {
            bool isSP = false;

            if ((string.IsNullOrEmpty(technVersionAvailable) == true) ||
                (string.IsNullOrEmpty(technVersionInstalled) == true))
            {
                return isSP;
            }

            string[] installedVersion = technVersionInstalled.Split('.');
            string[] availableVersion = technVersionAvailable.Split('.');

            if (installedVersion.Length > 3 && availableVersion.Length > 3)
            {

                try
                {
                    string installedPrefix = installedVersion[0];
                    int installedMajor = int.Parse(installedVersion[1], System.Globalization.CultureInfo.CurrentCulture);
                    int installedMinor = int.Parse(installedVersion[2], System.Globalization.CultureInfo.CurrentCulture);


                    string availablePrefix = availableVersion[0];
                    int availableMajor = int.Parse(availableVersion[1], System.Globalization.CultureInfo.CurrentCulture);
                    int availableMinor = int.Parse(availableVersion[2], System.Globalization.CultureInfo.CurrentCulture);

                    // Keeps only the digits of the prefix, so "V16" and "16" both give 16. A
                    // prefix with no digits leaves an empty string whose parse throws
                    // FormatException, which is logged and leaves false.
                    string installedDigits = string.Empty;
                    for (int j = 0; j < installedPrefix.Length; j++)
                    {
                        if (char.IsDigit(installedPrefix[j]))
                        {
                            installedDigits += installedPrefix[j].ToString();
                        }
                    }
                    string availableDigits = string.Empty;
                    for (int k = 0; k < availablePrefix.Length; k++)
                    {
                        if (char.IsDigit(availablePrefix[k]))
                        {
                            availableDigits += availablePrefix[k].ToString();
                        }
                    }

                    int availablePrefixNumber = int.Parse(availableDigits, System.Globalization.CultureInfo.CurrentCulture);
                    int installedPrefixNumber = int.Parse(installedDigits, System.Globalization.CultureInfo.CurrentCulture);

                    // Compare the Prefix
                    //  example source V6.00.0.0  target V6.00.8.0
                    //  and the Major
                    //  example source 05  target 05
                    if (availablePrefixNumber == installedPrefixNumber
                        && availableMajor == installedMajor
                        && availableMinor > installedMinor)
                    {
                        isSP = true;
                    }
                }
                catch (FormatException exc)
                {
                    LogException(exc);
                }
                catch (OverflowException exc)
                {
                    LogException(exc);
                }
                catch (Exception exc)
                {
                    // Any other exception is also logged and leaves the result false.
                    LogException(exc);
                }
            }
            return isSP;
        }
        #endregion STATIC METHODS
        #region COMPARE
        /// <summary>
        /// This two-argument form compares all eight parts.
        /// </summary>
        public static int Compare(CVersion version1, CVersion version2)
        {
            return Compare(version1, version2, true);
        }

        /// <summary>
        /// Compares versions.
        /// </summary>
        /// <param name="version1">first version to compare</param>
        /// <param name="version2">second version to compare</param>
        /// <param name="compareAllNumbers">if false -> compares only 4 first parts of version number</param>
        /// <returns>-1, 0 or 1</returns>
        public static int Compare(CVersion version1, CVersion version2, bool compareAllNumbers)
        {
            // Null sorts first: both null gives 0, null against a version gives -1, and a version
            // against null gives 1.
            if (version1 == null && version2 == null)
            {
                return 0;
            }
            if (version1 == null)
            {
                return -1;
            }
            if (version2 == null)
            {
                return 1;
            }
            if (compareAllNumbers == false)
            {
              version1 = new CVersion(version1.OnlyFourParts);
              version2 = new CVersion(version2.OnlyFourParts);
            }
            if (version1 == version2)
            {
                return 0;
            }
            if (version1 > version2)
            {
                return 1;
            }
            return -1;
        }
        #endregion COMPARE
        /// <summary>
        /// Accepts a string when every part among the first eight parses as a ushort. Parts past
        /// the eighth are not checked, so "1.2.3.4.5.6.7.8.x" is valid.
        /// </summary>
        public static bool IsValidVersionString(string ver)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(ver))
            {
                // Any non-digit first character is dropped, not only a letter as in the
                // constructor, and the rest is trimmed. "V" alone leaves nothing and returns
                // false.
                if (!Char.IsDigit(ver, 0))
                {
                    ver = ver.Substring(1).Trim();
                }
                if (!string.IsNullOrEmpty(ver))
                {
                    ver = ver.Replace('_', '.');
                    string[] parts = ver.Split('.');
                    ushort vp;
                    int c = 0;
                    foreach (string p in parts)
                    {
                        c++;
                        if (c == 9)
                        {
                            break;
                        }
                        // An empty part, as in "5..0" or after a trailing dot, fails the parse and
                        // rejects the whole string.
                        if (!ushort.TryParse(p, out vp))
                        {
                            //not valid version
                            return false;
                        }
                    }
                    result = (parts.Length > 0);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes two Error entries, the message and then the stack trace, both tagged
        /// "CompareTechnVersion()" even when called from IsServicePack.
        /// </summary>
        private static void LogException( Exception ex)
        {
          RaiseLogMessage("CompareTechnVersion()", LogMessageSeverity.Error, ex.Message, ex.ToString(), "Exception log");
          RaiseLogMessage("CompareTechnVersion()", LogMessageSeverity.Error, ex.StackTrace, ex.ToString(), "Exception log");
        }

    #endregion public static methods
    #endregion public methods
  }
}
