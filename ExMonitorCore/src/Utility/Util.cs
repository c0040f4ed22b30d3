/*
 * Gathers general helpers around one logging and error-capture object. A Util writes timestamped
 * lines either to a file opened by InitializeLogFile or, when InMemoryLog is set and
 * InitalizeInMemoryLog has run, to an in-memory list. CaptureError and CaptureException feed that
 * same log, keep every message in an error collection and the latest in LastError, and can copy
 * the log text to the Windows event log. GetLogFileString and SaveInMemoryLog read the log back,
 * gated by ShowErrorMessages. Static helpers compute reporting date ranges, name weekdays and run
 * a command through the system shell, and ZipUtil streams files into zip archives in fixed-size
 * blocks.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using MiraTec.ZipLib.Zip;

namespace Utility
{
    #region Util Class

    public sealed class Util
    {
        /// <summary>
        /// Callers pass these values to GetDateRange as plain ints, so renumbering them changes
        /// what stored or literal indexes mean.
        /// </summary>
        public enum TIME_FRAME : int
        {
            IDX_ALL_TIME = 0,
            IDX_TODAY = 1,
            IDX_YESTERDAY = 2,
            IDX_LAST_7_DAYS = 3,
            IDX_LAST_30_DAYS = 4,
            IDX_LAST_WEEK = 5,
            IDX_LAST_MONTH = 6,
            IDX_MONTH_TO_DATE = 7,
            IDX_YEAR_TO_DATE = 8
        }

        #region Data

        private FileStream m_oFileStream = null;
        private StreamWriter m_oStreamWriter = null;
        private ErrorCollection m_oErrorCollection;
        /// <summary>
        /// The filename length limit used by GetSafeFilename; longer names are cut to one character
        /// less than this.
        /// </summary>
        private int MAX_PATH = 260;
        /// <summary>
        /// Captured when the Util is constructed; CloseLogFile reports the time elapsed since then.
        /// </summary>
        private DateTime m_oStartTime = DateTime.Now;
        private bool m_bInMemoryLog = false;
        /// <summary>
        /// Stays null until InitalizeInMemoryLog runs with InMemoryLog already true. WriteToLogFile
        /// and GetLogFileString use this list whenever InMemoryLog is true.
        /// </summary>
        private StringCollection m_oMemoryLog = null;
        private bool m_bInMemoryLogInitialized = false;
        /// <summary>
        /// Controls what GetLogFileString exposes: the full log when true, otherwise only
        /// GenericErrorMessage, and that only when errors were captured.
        /// </summary>
        private bool m_bShowErrorMessages = false;
        private bool m_bWriteErrorsToEventLog = false;
        private string m_sGenericErrorMessage = null;
        private bool m_bLogExceptions = false;

        #endregion Data
        #region Properties

        private string m_sLogFilename = null;
        private string m_sLastError = null;

        #endregion Properties

        public Util()
        {
            m_oErrorCollection = new ErrorCollection();
        }
        #region Accessors

        public bool InMemoryLogInitialized
        {
            get { return m_bInMemoryLogInitialized; }
            set { m_bInMemoryLogInitialized = value; }
        }
        public bool InMemoryLog
        {
            get { return m_bInMemoryLog; }
            set { m_bInMemoryLog = value; }
        }
        public bool ShowErrorMessages
        {
            get { return m_bShowErrorMessages; }
            set { m_bShowErrorMessages = value; }
        }
        public bool WriteErrorsToEventLog
        {
            get { return m_bWriteErrorsToEventLog; }
            set { m_bWriteErrorsToEventLog = value; }
        }
        public string GenericErrorMessage
        {
            get { return m_sGenericErrorMessage; }
            set { m_sGenericErrorMessage = value; }
        }
        public bool LogExceptions
        {
            get { return m_bLogExceptions; }
            set { m_bLogExceptions = value; }
        }
        public ErrorCollection ErrorCollectionStrings
        {
            get { return m_oErrorCollection; }
        }
        /// <summary>
        /// Joins all captured errors with a space after each, so errors a and b give "a b ". With
        /// no errors captured, the result is null rather than empty.
        /// </summary>
        public string ErrorCollectionString
        {
            get
            {
                string strRet = null;
                foreach (string sError in this.ErrorCollectionStrings)
                {
                    strRet += sError + " ";
                }
                return strRet;
            }
        }
        public string LastError { get { return m_sLastError; } }

        #endregion Accessors

        /// <summary>
        /// Replaces twelve characters that are unsafe in paths or shells with underscores,
        /// optionally spaces as well, then limits the length. Null or empty input is returned
        /// unchanged. A 300-character name is cut to 259 characters, while a name of exactly 260 is
        /// kept whole.
        /// </summary>
        public string GetSafeFilename(string sFilename, bool bChangeSpaces)
        {
            if (sFilename == null || sFilename == "")
            {
                return sFilename;
            }

            sFilename = sFilename.Replace('\'', '_');
            sFilename = sFilename.Replace('*', '_');
            sFilename = sFilename.Replace('\\', '_');
            sFilename = sFilename.Replace('\"', '_');
            sFilename = sFilename.Replace('/', '_');
            sFilename = sFilename.Replace('?', '_');
            sFilename = sFilename.Replace('<', '_');
            sFilename = sFilename.Replace('>', '_');
            sFilename = sFilename.Replace('|', '_');
            sFilename = sFilename.Replace(':', '_');
            sFilename = sFilename.Replace('&', '_');
            sFilename = sFilename.Replace('%', '_');

            if (bChangeSpaces)
            {
                sFilename = sFilename.Replace(' ', '_');
            }

            if (sFilename.Length > MAX_PATH)
            {
                sFilename = sFilename.Substring(0, (MAX_PATH - 1));
            }

            return sFilename;
        } //end GetSafeFilename

        /// <summary>
        /// Saves the result of GetLogFileString. With ShowErrorMessages off, the file therefore
        /// receives at most the generic message, not the log lines. Any failure is captured and
        /// reported as false.
        /// </summary>
        public bool SaveInMemoryLog(string sLogFilename)
        {
            try
            {
                FileUtil.StringToFile(sLogFilename, GetLogFileString(false));
            }
            catch (Exception e)
            {
                CaptureError("(01021) Could not Save in memory log");
                CaptureException(e);
                return false;
            }
            return true;
        } //end SaveInMemoryLog

        /// <summary>
        /// Chooses its source from two flags. With ShowErrorMessages on, file mode reads the whole
        /// log file and memory mode joins the stored lines with CRLF. With it off, only
        /// GenericErrorMessage is returned, and only if at least one error was captured; otherwise
        /// the result is null.
        /// </summary>
        public string GetLogFileString(bool htmlEncode)
        {
            string strRet = null;
            if (m_bShowErrorMessages)
            {
                if (!this.InMemoryLog)
                {
                    try
                    {
                        strRet += FileUtil.FileToString(m_sLogFilename);
                    }
                    catch (Exception e)
                    {
                        CaptureError("(01022) Could not load log file to string");
                        CaptureException(e);
                        // A read failure is logged through CaptureError and null is returned, even
                        // when htmlEncode was requested.
                        return null;
                    }

                }
                else
                {
                    foreach (string sLine in m_oMemoryLog)
                    {
                        strRet += sLine + "\r\n";
                    }
                }
            }
            else
                if (this.ErrorCollectionStrings.Count > 0)
                {
                    strRet += m_sGenericErrorMessage;
                }

            // Angle brackets are escaped before line breaks become <br>, so the inserted tags are
            // not escaped themselves.
            if (htmlEncode && strRet != null)
            {
                strRet = strRet.Replace("<", "&lt;");
                strRet = strRet.Replace(">", "&gt;");
                strRet = strRet.Replace("\r\n", "<br>");
            }

            return strRet;
        } //end GetLogFileString

        /// <summary>
        /// Does nothing unless InMemoryLog is already true, so that property must be set first.
        /// Otherwise WriteToLogFile in memory mode has no list to add to.
        /// </summary>
        public void InitalizeInMemoryLog()
        {
            if (this.InMemoryLog)
            {
                m_oMemoryLog = new StringCollection();
                this.InMemoryLogInitialized = true;
            }
        }

        /// <summary>
        /// Re-initializing closes any writer and stream from an earlier call before opening the new
        /// file, so switching log files does not leave the old handles open.
        /// </summary>
        public void InitializeLogFile(string sLogFilename, bool bAppend)
        {
            m_sLogFilename = sLogFilename.Trim();
            if (m_sLogFilename != null && m_sLogFilename != "")
            {
                if (m_oStreamWriter != null)
                {
                    m_oStreamWriter.Close();
                    m_oStreamWriter = null;
                }
                if (m_oFileStream != null)
                {
                    m_oFileStream.Close();
                    m_oFileStream = null;
                }
                FileUtil.CreateFileStream(m_sLogFilename, bAppend, true, out m_oFileStream, out m_oStreamWriter);
            }
        } //end InitializeLogFile

        public void WriteToLogFile(string sBuffer)
        {
            // && binds tighter than ||, so a line is written when a file writer is open or when
            // memory mode is on. With neither, the call does nothing.
            if (m_sLogFilename != null && m_oStreamWriter != null || this.InMemoryLog)
            {
                DateTime sDT = DateTime.Now;
                // The placeholders put the month first: the arguments are day {1}, month {2} and
                // year {3}. The prefix therefore reads [month/day/year hh:mm:ss:mmm], with no
                // space before the text. The parts are padded by ToString beforehand, so 9 hours,
                // 5 minutes and 42 ms appear as 09, 05 and 042.
                sBuffer = string.Format("[{2}/{1}/{3} {4:d2}:{5:d2}:{6:d2}:{7}]{0}", sBuffer, sDT.Day.ToString(), sDT.Month.ToString(), sDT.Year.ToString(), sDT.Hour.ToString("d2"), sDT.Minute.ToString("d2"), sDT.Second.ToString("d2"), sDT.Millisecond.ToString("d3"));
                // Memory mode takes precedence even when a file writer is also open.
                if (this.InMemoryLog)
                {
                    m_oMemoryLog.Add(sBuffer);
                }
                else
                {
                    m_oStreamWriter.WriteLine(sBuffer);
                }
            }
        } //end WriteToLogFile

        /// <summary>
        /// Writes one Error entry to the Application log under a fixed source name, but only when
        /// WriteErrorsToEventLog is set; CaptureException calls it.
        /// </summary>
        public void WriteToEventLog(string sBuffer)
        {
            if (this.WriteErrorsToEventLog)
            {
                System.Diagnostics.EventLog sEvent = new System.Diagnostics.EventLog();
                sEvent.Source = "WebWatchBot Online";
                sEvent.Log = "Application";
                sEvent.WriteEntry(sBuffer, System.Diagnostics.EventLogEntryType.Error);
            }
        } //end WriteToEventLog

        public void CloseLogFile()
        {
            TimeSpan sTSpan = System.DateTime.Now.Subtract(m_oStartTime);
            // The duration line is written before the handles are closed so that it still reaches
            // the file; in memory mode it goes to the list instead.
            WriteToLogFile(string.Format("Total Operation Time: {0}", FormatTimeSpan(sTSpan)));
            if (m_sLogFilename != null)
            {
                if (m_oStreamWriter != null)
                {
                    m_oStreamWriter.Close();
                    m_oStreamWriter = null;
                }
                if (m_oFileStream != null)
                {
                    m_oFileStream.Close();
                    m_oFileStream = null;
                }
            }
        } //end CloseLogFile

        /// <summary>
        /// Uses the span's components, not its totals, and ignores days. So 1 day 2 hours prints as
        /// 2hour 0min 0sec, 0ms, and 65.25 seconds prints as 1min 5sec, 250ms. The largest non-zero
        /// unit picks the format, and a span under one millisecond returns an empty string.
        /// </summary>
        public string FormatTimeSpan(TimeSpan oSpan)
        {
            if (oSpan.Hours > 0)
            {
                return string.Format("{0}hour {1}min {2}sec, {3}ms", oSpan.Hours, oSpan.Minutes, oSpan.Seconds, oSpan.Milliseconds);
            }
            else
                if (oSpan.Minutes > 0)
                {
                    return string.Format("{0}min {1}sec, {2}ms", oSpan.Minutes, oSpan.Seconds, oSpan.Milliseconds);
                }
                else
                    if (oSpan.Seconds > 0)
                    {
                        return string.Format("{0}sec, {1}ms", oSpan.Seconds, oSpan.Milliseconds);
                    }
                    else
                        if (oSpan.Milliseconds > 0)
                        {
                            return string.Format("{0}ms", oSpan.Milliseconds);
                        }
            return "";
        } //end FormatTimeSpan

        /// <summary>
        /// Adds hint messages when the text of either of two database errors appears. If
        /// LogExceptions is on, it then adds a block of detail lines, each going through
        /// CaptureError into the collection and the log. LastError ends as the exception message,
        /// overwriting what those calls stored. The resulting log text is sent to the event log,
        /// and any failure there is swallowed.
        /// </summary>
        public void CaptureException(Exception e)
        {
            if (e.Message.IndexOf("The Microsoft Jet database engine cannot open the file") > -1)
            {
                CaptureError("(01023) Possible Solution: Ensure the ASPNET user has read/write/modify permission for the directory and most importantly the database file.");
            }
            if (e.Message.IndexOf("exclusively locked by user") > -1)
            {
                CaptureError("(01025) Possible Solution: Ensure the database is not open exclusively by one user.  Try restarting WebWatchBot or reboot the server running WebWatchBot.");
            }
            if (this.LogExceptions)
            {
                CaptureError("Exception Details:");
                CaptureError("--------------------------------");
                CaptureError("Site: " + e.TargetSite);
                CaptureError("Source: " + e.Source);
                CaptureError("Message: " + e.Message);
                CaptureError("Stack Trace: " + e.StackTrace);
                CaptureError("Inner Exception: " + e.InnerException);
                CaptureError("--------------------------------");
            }
            m_sLastError = e.Message;
            try
            {
                // With ShowErrorMessages off, this sends only the generic message, not the details
                // just captured.
                WriteToEventLog(this.GetLogFileString(false));
            }
            catch (Exception) { }
        } //end CaptureException

        /// <summary>
        /// Order matters here: the message is stored as LastError and added to the collection
        /// before the log write, so it is kept even if writing fails. A failing write records a
        /// second message naming the cause, adds that too, and then throws. Callers, including
        /// catch blocks elsewhere in this class, can therefore receive an exception from here.
        /// </summary>
        public void CaptureError(string sError)
        {
            m_sLastError = sError;
            CaptureErrorCollection();
            try
            {
                WriteToLogFile(sError);
            }
            catch (Exception e)
            {
                m_sLastError = string.Format("(01022) CaptureError failed while trying to write error to log file. Detail: {0}", e.Message);
                try
                {
                    CaptureErrorCollection();
                    throw new Exception("(01022) CaptureError failed while trying to write error to log file");
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        } //end CaptureError

        /// <summary>
        /// Resets both the collection and LastError, so GetLogFileString stops returning the
        /// generic message.
        /// </summary>
        public void ClearErrors()
        {
            m_oErrorCollection.Clear();
            m_sLastError = null;
        }

        /// <summary>
        /// Adds whatever LastError currently holds, so callers must set m_sLastError first.
        /// </summary>
        private void CaptureErrorCollection()
        {
            try
            {
                m_oErrorCollection.Add(m_sLastError);
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Maps a TIME_FRAME index to a start and an end. Both outputs default to the current time,
        /// and an unknown index returns false with those defaults.
        /// </summary>
        public static bool GetDateRange(int nDateIndex, out DateTime oStart, out DateTime oEnd)
        {
            DateTime dtNow = DateTime.Now;
            oStart = dtNow;
            oEnd = dtNow;

            switch (nDateIndex)
            {
                case (int)TIME_FRAME.IDX_ALL_TIME:
                    {
                        oStart = new DateTime(2000, 1, 1, 0, 0, 0);
                        oEnd = dtNow;
                        break;
                    }
                case (int)TIME_FRAME.IDX_TODAY:
                    {
                        oStart = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0);
                        oEnd = dtNow;
                        break;
                    }
                case (int)TIME_FRAME.IDX_YESTERDAY:
                    {
                        // Yesterday runs from midnight to 23:59:59, so fractions within its final
                        // second fall outside the range.
                        oStart = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0).AddDays(-1);
                        oEnd = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 23, 59, 59).AddDays(-1);
                        break;
                    }
                case (int)TIME_FRAME.IDX_LAST_7_DAYS:
                    {
                        // Starts at midnight seven days back, so the range covers those seven
                        // whole days plus today so far.
                        oStart = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0).AddDays(-7);
                        oEnd = dtNow;
                        break;
                    }
                case (int)TIME_FRAME.IDX_LAST_30_DAYS:
                    {
                        oStart = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0).AddDays(-30);
                        oEnd = dtNow;
                        break;
                    }
                case (int)TIME_FRAME.IDX_LAST_WEEK:
                    {
                        // Shifts DayOfWeek so that Monday is 0 and Sunday is 6. On a Wednesday (3)
                        // this gives 2, so the range starts at midnight nine days back, on the
                        // previous week's Monday, and ends at midnight on this week's Monday.
                        int nDayOfWeek = ((int)dtNow.DayOfWeek + 6) % 7; // days since Monday

                        oStart = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0).AddDays(-nDayOfWeek - 7);
                        oEnd = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0).AddDays(-nDayOfWeek);
                        break;
                    }
                case (int)TIME_FRAME.IDX_LAST_MONTH:
                    {
                        // January wraps to December of the previous year. The end is 23:59:59 on
                        // the first of the current month, moved back one day, which lands on the
                        // last day of the previous month. No table of month lengths is needed.
                        int nMonth = dtNow.Month - 1;
                        int nYear = dtNow.Year;

                        if (nMonth < 1)
                        {
                            nMonth = 12;
                            nYear = nYear - 1;
                        }

                        oStart = new DateTime(nYear, nMonth, 1, 0, 0, 0);
                        oEnd = new DateTime(dtNow.Year, dtNow.Month, 1, 23, 59, 59).AddDays(-1);
                        break;
                    }
                case (int)TIME_FRAME.IDX_MONTH_TO_DATE:
                    {
                        oStart = new DateTime(dtNow.Year, dtNow.Month, 1, 0, 0, 0);
                        oEnd = dtNow;
                        break;
                    }
                case (int)TIME_FRAME.IDX_YEAR_TO_DATE:
                    {
                        oStart = new DateTime(dtNow.Year, 1, 1, 0, 0, 0);
                        oEnd = dtNow;
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }

            return true;
        } //end GetDateRange

        /// <summary>
        /// Numbering is 1-based with Sunday as 1, one more than System.DayOfWeek, so a DayOfWeek
        /// value must be increased by one before it is passed. Anything outside 1 to 7 gives an
        /// empty string.
        /// </summary>
        public static string GetDayOfWeekText(int nDayOfWeek)
        {
            switch (nDayOfWeek)
            {
                case 1://Sunday
                    {
                        return "Sunday";
                    }
                case 2://Monday
                    {
                        return "Monday";
                    }
                case 3://Tuesday
                    {
                        return "Tuesday";
                    }
                case 4://Wednesday
                    {
                        return "Wednesday";
                    }
                case 5://Thursday
                    {
                        return "Thursday";
                    }
                case 6://Friday
                    {
                        return "Friday";
                    }
                case 7://Saturday
                    {
                        return "Saturday";
                    }
                default:
                    {
                        return "";
                    }
            }
        } //end GetDayOfWeekText

        /// <summary>
        /// Runs sApplication from the system directory through the command interpreter with /C, so
        /// the application must live in that directory. sParameters is appended as raw text after
        /// one space. Standard output is read to the end, which blocks until the child closes it,
        /// and the text is discarded.
        /// </summary>
        public static void ShellExecute(string sApplication, string sParameters)
        {
            System.Diagnostics.Process extProcess = new System.Diagnostics.Process();
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
            {
                //Windows Deskop or Server OSs
                extProcess.StartInfo.FileName = System.Environment.SystemDirectory + "\\cmd ";
            }
            else
            {
                // must be win32 ssystem (95,98,me)
                extProcess.StartInfo.FileName = System.Environment.SystemDirectory + "\\command ";
            }

            extProcess.StartInfo.Arguments = "/C " + System.Environment.SystemDirectory + "\\" + sApplication + " " + sParameters;
            extProcess.StartInfo.CreateNoWindow = true;
            extProcess.StartInfo.UseShellExecute = false;
            extProcess.StartInfo.RedirectStandardOutput = true;
            extProcess.Start();
            extProcess.StandardOutput.ReadToEnd();

            extProcess.Close();
        }
    }
    #endregion Util Class

    #region Utility Classes

    internal sealed class ZipUtil
    {
        /// <summary>
        /// The entry is named with FileToZip exactly as passed, so a full path is stored inside the
        /// archive, whereas ZipFiles keeps only the file name. A missing source throws before the
        /// archive file is created.
        /// </summary>
        public static void ZipFile(string FileToZip, string ZippedFile, int CompressionLevel, int BlockSize)
        {
            //read source
            if (!System.IO.File.Exists(FileToZip))
            {
                throw new System.IO.FileNotFoundException("The specified file " + FileToZip + " could not be found. Zipping aborderd");
            }

            System.IO.FileStream StreamToZip = new System.IO.FileStream(FileToZip, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            //destination
            System.IO.FileStream ZipFile = System.IO.File.Create(ZippedFile);

            //compressed
            ZipOutputStream ZipStream = new ZipOutputStream(ZipFile);

            //create zip stream from file - this supplies meta data to the file being read from
            ZipEntry ZipEntry = new ZipEntry(FileToZip);

            //name of compressed file
            ZipStream.PutNextEntry(ZipEntry);

            //zip level
            ZipStream.SetLevel(CompressionLevel);

            //copy file settings
            byte[] buffer = new byte[BlockSize];
            // The first block is read outside the loop, and the loop continues until the bytes
            // read reach the stream length. With a 4096-byte block and a 10000-byte file, the
            // reads return 4096, 4096 and 1808. An empty file writes nothing and skips the loop.
            int sizeRead = StreamToZip.Read(buffer, 0, buffer.Length);

            ZipStream.Write(buffer, 0, sizeRead);
            try
            {
                while (sizeRead < StreamToZip.Length)
                {
                    int sz = StreamToZip.Read(buffer, 0, buffer.Length);
                    ZipStream.Write(buffer, 0, sz);
                    sizeRead += sz;
                }
            }
            catch (Exception ex)
            {
                // Only failures inside the loop close both streams before rethrowing.
                StreamToZip.Close();
                ZipStream.Close();
                throw ex;
            }

            // Finish completes the archive before the streams are closed.
            ZipStream.Finish();
            ZipStream.Close();
            StreamToZip.Close();
        }

        /// <summary>
        /// Takes each entry's key as a source path and ignores its value. A missing file closes the
        /// zip stream and throws, leaving the archive file as written so far. Each file is copied
        /// with the same block loop as ZipFile.
        /// </summary>
        public static void ZipFiles(HashtableEx oFiles, string ZippedFile, int CompressionLevel, int BlockSize)
        {
            string sFile = null;
            //destination
            System.IO.FileStream ZipFile = System.IO.File.Create(ZippedFile);

            //compressed
            ZipOutputStream ZipStream = new ZipOutputStream(ZipFile);

            System.IO.FileStream StreamToZip = null;
            foreach (System.Collections.DictionaryEntry de in oFiles)
            {
                sFile = de.Key.ToString();

                //read source
                if (!System.IO.File.Exists(sFile))
                {
                    ZipStream.Close();
                    throw new System.IO.FileNotFoundException("The specified file " + sFile + " could not be found.");
                }

                StreamToZip = new System.IO.FileStream(sFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                //create zip stream from file - this supplies meta data to the file being read from
                ZipEntry ZipEntry = new ZipEntry(System.IO.Path.GetFileName(sFile));

                //name of compressed file
                ZipStream.PutNextEntry(ZipEntry);

                //zip level
                ZipStream.SetLevel(CompressionLevel);

                //copy file settings
                byte[] buffer = new byte[BlockSize];
                int sizeRead = StreamToZip.Read(buffer, 0, buffer.Length);

                ZipStream.Write(buffer, 0, sizeRead);
                try
                {
                    while (sizeRead < StreamToZip.Length)
                    {
                        int sz = StreamToZip.Read(buffer, 0, buffer.Length);
                        ZipStream.Write(buffer, 0, sz);
                        sizeRead += sz;
                    }
                }
                catch (Exception ex)
                {
                    StreamToZip.Close();
                    ZipStream.Close();
                    throw ex;
                }
                // Closing here, inside the loop, keeps only one source file open at a time.
                StreamToZip.Close();
            }

            // Finish runs once after all entries, so the archive is completed only when every file
            // was copied.
            ZipStream.Finish();
            ZipStream.Close();
        }
    }  //end ZipUtil
    #endregion
} //end namespace Utility
