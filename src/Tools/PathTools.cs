using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Siemens.Automation.Setup.Core.Tools
{
    public class PathTools
    {
        #region Attributes

        static List<string> s_LocalDrives;

        #endregion

        #region Methods
        /// <summary>Get local drive letters.</summary>
        /// <returns>A list with the names of local fixed drives (e.g. 'C:\')</returns>
        public static List<string> GetLocalDriveLetters()
        {
            return GetLocalDriveLetters(false);
        }

        /// <summary>Get local drive letters.</summary>
        /// <param name="refresh">True means list will be updated, false means the buffered list will be used.</param>
        /// <returns>A list with the names of local fixed drives (e.g. 'C:\')</returns>
        public static List<string> GetLocalDriveLetters(bool refresh)
        {
            List<string> drives = new List<string>();

            // The list is filled once and reused; refresh forces a new scan. Only fixed drives
            // that are ready are kept, so removable, network and unready drives never count as
            // local.
            if ((s_LocalDrives == null) || (refresh))
            {
                s_LocalDrives = new List<string>();

                DriveInfo[] availableDrives = DriveInfo.GetDrives();

                foreach (DriveInfo drive in availableDrives)
                {
                    if ((drive.DriveType == DriveType.Fixed) && (drive.IsReady))
                    {
                        s_LocalDrives.Add(drive.Name);
                    }
                }
            }

            if (s_LocalDrives != null)
            {
                // Returns a copy so callers cannot change the shared buffered list.
                drives = new List<string>(s_LocalDrives);
            }

            return drives;
        }

        /// <summary>Checks if a given drive is local fixed type.</summary>
        public static bool IsLocalDrive(string driveLetter)
        {
            bool isLocal = false;

            if (!string.IsNullOrEmpty(driveLetter))
            {
                //remove tailing '\' or ':' (in usual drive letter form: 'C:\' but we need to accept also 'C' und 'C:')
                if (driveLetter.EndsWith("\\", StringComparison.Ordinal))
                {
                    driveLetter = driveLetter.Substring(0, driveLetter.Length - 1);
                }

                if (driveLetter.EndsWith(":", StringComparison.Ordinal))
                {
                    driveLetter = driveLetter.Substring(0, driveLetter.Length - 1);
                }

                // Uses the buffered list, so a drive attached after the first call is not seen
                // until GetLocalDriveLetters(true) is called.
                List<string> list = GetLocalDriveLetters();

                foreach (string str in list)
                {
                    // Stored names look like "C:\", so both '\' and ':' are trimmed to compare
                    // bare letters; the input was reduced the same way above, so "C", "C:" and
                    // "C:\" all match.
                    string buffer = str.TrimEnd(new char[] { '\\', ':' });
                    if (string.Compare(buffer, driveLetter, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        isLocal = true;
                        break;
                    }
                }
            }

            return isLocal;
        }

        /// <summary>
        /// Check if given path is valid to create on local machine.
        /// Only local drive is supported. Network is not supported. No distinction on local accessible device like floppy
        /// does exist.
        /// </summary>
        public static bool IsValidLocalPath(string pathToCheck)
        {
            string errorReason;

            return IsValidLocalPath(pathToCheck, out errorReason);
        }

        /// <summary>
        /// Check if given path is valid to create on local machine.
        /// Only local drive is supported. Network is not supported. No distinction on local accessible device like floppy
        /// does exist.
        /// </summary>
        /// <param name="pathToCheck"></param>
        /// <param name="errReason">If path is invalid, contains detail information about reject reason.</param>
        public static bool IsValidLocalPath(string pathToCheck, out string errReason)
        {
            // Stays "Empty path" when the input is null, empty, or only a single separator that is
            // stripped away.
            errReason = "Empty path";

            bool valid = false;

            //files or folder with tailing '\' is also accepted, but need to be removed
            if (!string.IsNullOrEmpty(pathToCheck))
            {
                //path starting with - but not two - is allowed
                if (pathToCheck.StartsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    // Only one leading separator is removed, so "\\server\share" keeps an empty
                    // first segment and fails as a duplicated separator.
                    pathToCheck = pathToCheck.Substring(1);
                }

                if (pathToCheck.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    pathToCheck = pathToCheck.Substring(0, pathToCheck.Length - 1);
                }
            }

            if (!string.IsNullOrEmpty(pathToCheck))
            {
                //could be a local file path
                errReason = null;

                valid = true;
                // Splitting "C:\a\\b" yields an empty segment, so any empty entry means two
                // separators were adjacent; one leading and one trailing separator were already
                // stripped above, so only doubled ones remain here.
                string[] names = pathToCheck.Split(new char[] { Path.DirectorySeparatorChar });

                foreach (string name in names)
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        //duplicated path separator
                        errReason = "Contains duplicated path separator";

                        valid = false;
                        break;
                    }
                }

                if (valid)
                {
                    int startingCharIndex = 0;
                    string driveToken = names[0];

                    // Only the first segment may carry a colon; when it does it is treated as a
                    // drive and skipped by the name check below, since ':' is an invalid file name
                    // character and "C:" would otherwise be rejected.
                    if (driveToken.EndsWith(":", StringComparison.Ordinal))
                    {
                        startingCharIndex = 1;

                        // Accepts exactly one letter plus colon, e.g. "C:"; "CD:" or "1:" are
                        // rejected. A colon in any later segment is caught by IsValidFileName
                        // instead.
                        if ((driveToken.Length == 2) && (char.IsLetter(driveToken[0])))
                        {
                            driveToken = driveToken[0].ToString();

                            //not connected, not ready..
                            errReason = "Non existent, not ready or not local drive";
                            valid = false;
                            if (IsLocalDrive(driveToken))
                            {
                                errReason = null;
                                valid = true;
                            }
                        }
                        else
                        {
                            errReason = "DriveLetter is either too long or of wrong format";
                            valid = false;
                        }
                    }

                    if (valid)
                    {
                        // Cleared again because the drive branch may be skipped entirely, e.g.
                        // "folder\file" with no drive is checked as relative names only.
                        errReason = null;

                        for (int i = startingCharIndex; i < names.Length; i++)
                        {
                            if (!IsValidFileName(names[i], out errReason))
                            {
                                valid = false;
                                break;
                            }
                        }
                    }
                }
            }

            return valid;
        }

        /// <summary>Check if passed string contains invalid chars for a local file/directory name.</summary>
        public static bool IsValidFileName(string nameToCheck)
        {
            string sBuffer;

            return IsValidFileName(nameToCheck, out sBuffer);
        }

        /// <summary>Check if passed string contains invalid chars for a local file/directory name.</summary>
        /// <param name="nameToCheck"></param>
        /// <param name="errReason">If not valid, contains detail info about invalid-ness</param>
        public static bool IsValidFileName(string nameToCheck, out string errReason)
        {
            bool valid = false;

            // Null or empty names are invalid; this reason is kept only in that case.
            errReason = "Empty name";

            if (!string.IsNullOrEmpty(nameToCheck))
            {
                errReason = null;
                valid = true;

                // Invalid characters come from the platform list, so the result depends on the
                // running system rather than a fixed set.
                List<char> invChars = new List<char>(Path.GetInvalidFileNameChars());

                foreach (char chTest in nameToCheck)
                {
                    if (invChars.Contains(chTest))
                    {
                        // Reports both the numeric code and the character, since control
                        // characters may not be visible in text, e.g. "Contains invalid character:
                        // 124 '|'".
                        errReason = string.Format("Contains invalid character: {0} '{1}'", (int)chTest, chTest);
                        valid = false;
                        break;
                    }
                }
            }

            return valid;
        }

        #endregion
    }
}
