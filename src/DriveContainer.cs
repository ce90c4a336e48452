/*
 * Looks up, in a list of Drive objects, the stored entry whose CompareTo against a given drive
 * returns 0, and returns null when none matches.
 */
using System;
using System.Collections.Generic;
using Controller;

namespace CheckDriveBackgroundGuard
{
    public class DriveContainer
    {
        List<Drive> drives = new List<Drive>();

        public List<Drive> Drives
        {
            get { return drives; }
            set { drives = value; }
        }

        public Drive getDriveifExists( Drive d )
        {
            // A null list, an empty list or a null argument yields null without any comparison.
            if (Drives == null || Drives.Count <= 0 || d == null)
            {
                return null;
            }

            foreach (Drive currDrive in Drives)
            {
                if (currDrive.CompareTo(d) == 0)
                {
                    return currDrive;
                }
            }
            return null;
        }
    }
}
