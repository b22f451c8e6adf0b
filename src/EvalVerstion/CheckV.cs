/*
 * Runs the application's trial-period check at startup and sets CountingDays.Days to the number of
 * days left. The trial dates are kept DES-encrypted as three lines (start, last-seen current day,
 * expiry) in data.ini beside the executable. SaveEval writes that file and GetEval reads it back.
 * A stored registration key skips the trial when WhiteboardStatus accepts it. InvalidKeyExists
 * re-checks the key online at most once every 30 days; if that check returns true, StartCheck
 * clears the key and resets the trial to zero days. StartCheck returns false only when the key is
 * accepted.
 */
namespace Cute_Timer.EvalVerstion
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Cute_Timer.Properties;
    using System.Runtime.CompilerServices;

    public class CheckV
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StartCheck()
        {
            // For a key flagged online, the key is wiped and all three stored dates become today,
            // which leaves zero days.
            if (InvalidKeyExists())
            {
                Settings.Default.RegistrationKey = string.Empty;
                Settings.Default.Save();
                CountingDays.Days = 0;
                SaveEval(DateTime.Now.Date.ToShortDateString(), DateTime.Now.Date.ToShortDateString(), DateTime.Now.Date.ToShortDateString());
                return true;
            }
            if (!WhiteboardStatus())
            {
                if (File.Exists(Application.StartupPath + @"\data.ini"))
                {
                    WhiteboardNote eval = new WhiteboardNote();
                    eval = GetEval();
                    if (eval != null)
                    {
                        string sStartDate = new DES().DecryptString(eval.StartDay);
                        string sExpiredDate = new DES().DecryptString(eval.ExpiredDay);
                        string sCurrentDate = new DES().DecryptString(eval.CurrentDay);
                        DateTime StartDate = Convert.ToDateTime(sStartDate).Date;
                        DateTime CurrentDate = Convert.ToDateTime(sCurrentDate).Date;
                        DateTime ExpiredDate = Convert.ToDateTime(sExpiredDate).Date;
                        // The saved current day is later than today's date. In that case the
                        // remaining days are counted from the saved dates rather than from today,
                        // and the file is rewritten only if the result is negative.
                        if (DateTime.Compare(CurrentDate, DateTime.Now.Date) > 0)
                        {
                            CountingDays.Days = ExpiredDate.Subtract(CurrentDate).Days;
                            if (CountingDays.Days < 0)
                            {
                                CountingDays.Days = 0;
                                SaveEval(sExpiredDate, DateTime.Now.Date.ToShortDateString(), sExpiredDate);
                            }
                            return true;
                        }
                        // A start date later than today ends the trial: start and current are
                        // saved equal to the expiry.
                        if (DateTime.Compare(StartDate, DateTime.Now.Date) > 0)
                        {
                            CountingDays.Days = 0;
                            SaveEval(sExpiredDate, DateTime.Now.Date.ToShortDateString(), sExpiredDate);
                            return true;
                        }
                        // Example: a new trial saves expiry as today plus 31. On its first day
                        // this gives 31 - 1 = 30; the count reaches 0 on the day before the expiry
                        // date.
                        int days = ExpiredDate.Subtract(DateTime.Now.Date).Days - 1;
                        CountingDays.Days = days;
                        // Zero days still returns true, and the file is left unchanged.
                        if (days == 0)
                        {
                            return true;
                        }
                        if ((days > 0) && (days <= 30))
                        {
                            SaveEval(sStartDate, DateTime.Now.Date.ToShortDateString(), sExpiredDate);
                            return true;
                        }
                        if (days < 0)
                        {
                            CountingDays.Days = 0;
                            SaveEval(sExpiredDate, DateTime.Now.Date.ToShortDateString(), sExpiredDate);
                            return true;
                        }
                        // More than 30 days left cannot come from a fresh trial, so the trial is
                        // ended in the same way as an expired one.
                        if (days > 30)
                        {
                            CountingDays.Days = 0;
                            SaveEval(sExpiredDate, DateTime.Now.Date.ToShortDateString(), sExpiredDate);
                            return true;
                        }
                        return true;
                    }
                    // An unreadable or incomplete data.ini is treated like a missing one, and a
                    // new 30-day trial starts today.
                    CountingDays.Days = 30;
                    SaveEval(DateTime.Now.Date.ToShortDateString(), DateTime.Now.Date.ToShortDateString(), DateTime.Now.AddDays(31.0).ToShortDateString());
                    return true;
                }
                // No data.ini yet: the trial starts today, shows 30 days and expires 31 days from
                // now.
                CountingDays.Days = 30;
                SaveEval(DateTime.Now.Date.ToShortDateString(), DateTime.Now.Date.ToShortDateString(), DateTime.Now.AddDays(31.0).ToShortDateString());
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveEval(string startday, string currentday, string expiredday)
        {
            try
            {
                startday = new DES().EncryptString(startday);
                currentday = new DES().EncryptString(currentday);
                expiredday = new DES().EncryptString(expiredday);
                WhiteboardNote eval = new WhiteboardNote();
                eval.StartDay = startday;
                eval.CurrentDay = currentday;
                eval.ExpiredDay = expiredday;
                // Each encrypted date is written on its own line, in the order GetEval reads them
                // back.
                Stream fs = new FileStream(Application.StartupPath + @"\data.ini", FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write);
                StreamWriter writer = new StreamWriter(fs);
                writer.WriteLine(eval.StartDay);
                writer.WriteLine(eval.CurrentDay);
                writer.WriteLine(eval.ExpiredDay);
                writer.Close();
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WhiteboardNote GetEval()
        {
            try
            {
                Stream fs = File.OpenRead(Application.StartupPath + @"\data.ini");
                StreamReader reader = new StreamReader(fs);
                WhiteboardNote eval = new WhiteboardNote();
                eval.StartDay = reader.ReadLine();
                eval.CurrentDay = reader.ReadLine();
                eval.ExpiredDay = reader.ReadLine();
                reader.Close();
                // A file with fewer than three lines is treated as absent.
                if (eval.StartDay == null || eval.CurrentDay == null || eval.ExpiredDay == null)
                {
                    return null;
                }
                // Each date is decrypted and parsed, and the results are discarded. A file that
                // fails to decrypt or parse throws here and returns null.
                Convert.ToDateTime(new DES().DecryptString(eval.StartDay));
                Convert.ToDateTime(new DES().DecryptString(eval.CurrentDay));
                Convert.ToDateTime(new DES().DecryptString(eval.ExpiredDay));
                return eval;
            }
            catch
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WhiteboardStatus()
        {
            try
            {
                string registrationKey = string.Empty;
                registrationKey = Settings.Default.RegistrationKey;
                if (!string.IsNullOrEmpty(registrationKey))
                {
                    // The key is accepted only if its sixth and seventh characters are digits that
                    // sum to 7. A shorter key or a non-digit there throws, and the catch rejects
                    // it.
                    string txtOK = registrationKey.Substring(5, 1);
                    string txtOM = registrationKey.Substring(6, 1);
                    int OK = int.Parse(txtOK);
                    int OM = int.Parse(txtOM);
                    if ((OK + OM) == 7)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InvalidKeyExists()
        {
            bool result = false;
            string foundOnlineDate = string.Empty;
            string registrationKey = string.Empty;
            registrationKey = Settings.Default.RegistrationKey;
            if (!string.IsNullOrEmpty(registrationKey))
            {
                // ActiveOnlineDate holds the time when the next online check is due. When it is
                // not yet set, only the due date is stored, so a newly seen key is not checked at
                // once.
                foundOnlineDate = Settings.Default.ActiveOnlineDate;
                if (string.IsNullOrEmpty(foundOnlineDate))
                {
                    SaveNextActiveOnlineDate();
                    return false;
                }
                // Once the check is due, the next due date is moved 30 days ahead before checking.
                // The online check therefore runs at most once per 30 days, whatever its outcome.
                if (DateTime.Now > Convert.ToDateTime(foundOnlineDate))
                {
                    SaveNextActiveOnlineDate();
                    result = Cute_Timer.Days.CheckBlackListOnline.Check(registrationKey);
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SaveNextActiveOnlineDate()
        {
            DateTime NextActiveOnlineDate = DateTime.Now.AddDays(30.0);
            Settings.Default.ActiveOnlineDate = NextActiveOnlineDate.ToString();
            Settings.Default.Save();
        }
    }
}
