/*
 * Unit tests for Util's file and in-memory logs, error capture and event-log output, and its
 * filename, date-range and time-span helpers. The file also covers Arguments parsing and ZipUtil.
 * Each test builds its own Util and, through TempFile, its own folders. The assembly attribute
 * turns off parallel runs across every test class here, so the process-wide environment variable
 * set in the event-log test is never seen by a test running at the same time.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using CommandLine.Utility;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExMonitor.Tests
{
    public class UtilTests
    {
        /// <summary>
        /// Each call makes a new uniquely named directory, so two files from one test sit in
        /// different folders. The event-log test uses one of these as an empty folder.
        /// </summary>
        private static string TempFile(string sName)
        {
            string sDir = Path.Combine(Path.GetTempPath(), "exmonitor-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            return Path.Combine(sDir, sName);
        }

        [Fact]
        public void FileLogIsCopiedWhileOpen()
        {
            string sLog = TempFile("log.txt"), sCopy = TempFile("copy.txt");
            Util oUtil = new Util { ShowErrorMessages = true };
            oUtil.InitializeLogFile(sLog, false);
            oUtil.WriteToLogFile("first line");

            // The copy is taken while the log file is still open for writing.
            Assert.True(oUtil.SaveInMemoryLog(sCopy));
            Assert.Contains("first line", File.ReadAllText(sCopy));

            oUtil.CloseLogFile();
            // Closing the log appends the total operation time.
            Assert.Contains("Total Operation Time", File.ReadAllText(sLog));
        }

        [Fact]
        public void MemoryLogIsHtmlEncoded()
        {
            Util oUtil = new Util { ShowErrorMessages = true, InMemoryLog = true };
            oUtil.InitalizeInMemoryLog();
            oUtil.WriteToLogFile("<b>one</b>");
            oUtil.WriteToLogFile("two");

            // With true, each entry is HTML-encoded and followed by <br>, in the order written.
            string sHtml = oUtil.GetLogFileString(true);
            Assert.Contains("&lt;b&gt;one&lt;/b&gt;<br>", sHtml);
            Assert.EndsWith("two<br>", sHtml);
            Assert.DoesNotContain("<b>", sHtml);
        }

        [Fact]
        public void HiddenErrorsGiveTheGenericMessage()
        {
            Util oUtil = new Util { ShowErrorMessages = false, GenericErrorMessage = "Something went wrong." };
            // Null while no error has been captured.
            Assert.Null(oUtil.GetLogFileString(false));

            oUtil.CaptureError("(1) secret detail");
            // With ShowErrorMessages off, the log string gives only the generic message.
            // ErrorCollectionString keeps the real detail, followed by a space.
            Assert.Equal("Something went wrong.", oUtil.GetLogFileString(false));
            Assert.Equal("(1) secret detail ", oUtil.ErrorCollectionString);

            oUtil.ClearErrors();
            // ClearErrors resets LastError and the log string back to null.
            Assert.Null(oUtil.LastError);
            Assert.Null(oUtil.GetLogFileString(false));
        }

        [Fact]
        public void CaptureExceptionLogsDetailsOnlyWhenAsked()
        {
            Util oQuiet = new Util();
            // With LogExceptions off, only the message reaches LastError and no details are
            // collected.
            oQuiet.CaptureException(new InvalidOperationException("boom"));
            Assert.Equal("boom", oQuiet.LastError);
            Assert.Empty(oQuiet.ErrorCollectionStrings);

            Util oUtil = new Util { LogExceptions = true };
            oUtil.CaptureException(new InvalidOperationException("boom"));
            Assert.Equal("boom", oUtil.LastError);
            Assert.Contains("Exception Details:", oUtil.ErrorCollectionStrings);
            Assert.Contains("Message: boom", oUtil.ErrorCollectionString);
        }

        [Fact]
        public void CaptureExceptionWritesTheEventLogWhenEnabled()
        {
            string sDir = Path.GetDirectoryName(TempFile("x"));
            // The local: form makes the runtime's event log write entries as files under sDir; the
            // finally clears the variable.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + sDir);
            try
            {
                Util oUtil = new Util { WriteErrorsToEventLog = true, ShowErrorMessages = true, InMemoryLog = true, LogExceptions = true };
                oUtil.InitalizeInMemoryLog();
                oUtil.CaptureException(new Exception("disk full"));

                // Searched recursively; any file holding the exception message passes.
                string[] aEntries = Directory.GetFiles(sDir, "*", SearchOption.AllDirectories);
                Assert.Contains(aEntries, f => File.ReadAllText(f).Contains("Message: disk full"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
        }

        [Fact]
        public void GetSafeFilenameReplacesReservedCharacters()
        {
            Util oUtil = new Util();
            // Each listed reserved character becomes an underscore while the space is kept. With
            // true, the space also becomes an underscore. Long names are cut to 259 characters,
            // and null gives null.
            Assert.Equal("a_b_c_d_e_f_g_h_i_j_k_l_ m", oUtil.GetSafeFilename("a'b*c\\d\"e/f?g<h>i|j:k&l% m", false));
            Assert.Equal("my_file", oUtil.GetSafeFilename("my file", true));
            Assert.Equal(259, oUtil.GetSafeFilename(new string('x', 300), false).Length);
            Assert.Null(oUtil.GetSafeFilename(null, true));
        }

        [Fact]
        public void GetDateRangeGivesLastWeekAndLastMonth()
        {
            DateTime oStart, oEnd;
            DateTime dtToday = DateTime.Today;

            // Last week runs from a Monday at midnight to the next Monday, and today falls in the
            // week after. For example, on a Wednesday the start is the Monday nine days back and
            // the end the Monday two days back.
            Assert.True(Util.GetDateRange((int)Util.TIME_FRAME.IDX_LAST_WEEK, out oStart, out oEnd));
            Assert.Equal(DayOfWeek.Monday, oStart.DayOfWeek);
            Assert.Equal(TimeSpan.Zero, oStart.TimeOfDay);
            Assert.Equal(oStart.AddDays(7), oEnd);
            Assert.True(oEnd <= dtToday && dtToday < oEnd.AddDays(7));

            // Last month runs from the first of the previous month to 23:59:59 on its last day.
            // For example, after a 30-day month the end is day 30 at 23:59:59.
            Assert.True(Util.GetDateRange((int)Util.TIME_FRAME.IDX_LAST_MONTH, out oStart, out oEnd));
            DateTime dtFirst = new DateTime(dtToday.Year, dtToday.Month, 1);
            Assert.Equal(dtFirst.AddMonths(-1), oStart);
            Assert.Equal(dtFirst.AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59), oEnd);

            Assert.False(Util.GetDateRange(9, out oStart, out oEnd));
        }

        [Fact]
        public void FormatTimeSpanShowsTheLargestUnits()
        {
            Util oUtil = new Util();
            // Units below the first non-zero one are shown down to milliseconds, which follow a
            // comma. Zero milliseconds still print once seconds are shown, and a zero span gives
            // an empty string.
            Assert.Equal("2hour 3min 4sec, 5ms", oUtil.FormatTimeSpan(new TimeSpan(0, 2, 3, 4, 5)));
            Assert.Equal("3min 4sec, 5ms", oUtil.FormatTimeSpan(new TimeSpan(0, 0, 3, 4, 5)));
            Assert.Equal("4sec, 0ms", oUtil.FormatTimeSpan(TimeSpan.FromSeconds(4)));
            Assert.Equal("5ms", oUtil.FormatTimeSpan(TimeSpan.FromMilliseconds(5)));
            Assert.Equal("", oUtil.FormatTimeSpan(TimeSpan.Zero));
        }

        [Fact]
        public void ArgumentsReadNamesFlagsAndQuotedValues()
        {
            // "-a 1" gives a value. "--flag", followed by another option, gives "true".
            // Surrounding quotes are stripped, and an absent name gives null.
            Arguments oArgs = new Arguments(new[] { "-a", "1", "--flag", "-q", "\"x y\"" });
            Assert.Equal("1", oArgs["a"]);
            Assert.Equal("true", oArgs["flag"]);
            Assert.Equal("x y", oArgs["q"]);
            Assert.Null(oArgs["missing"]);
        }

        [Fact]
        public void ZipFileAndZipFilesReadBack()
        {
            string sFirst = TempFile("first.txt"), sSecond = TempFile("second.bin");
            byte[] aText = Encoding.ASCII.GetBytes(new string('a', 5000) + "end");
            byte[] aBinary = new byte[3000];
            new Random(1).NextBytes(aBinary);
            File.WriteAllBytes(sFirst, aText);
            File.WriteAllBytes(sSecond, aBinary);

            string sZip = TempFile("one.zip");
            ZipUtil.ZipFile(sFirst, sZip, 9, 1024);
            using (ZipArchive oZip = ZipFile.OpenRead(sZip))
            {
                ZipArchiveEntry oEntry = Assert.Single(oZip.Entries);
                // The entry is named after the file, not a rooted path, and 5000 repeated letters
                // must compress below their size.
                Assert.EndsWith("first.txt", oEntry.FullName);
                Assert.False(oEntry.FullName.StartsWith("/"));
                Assert.True(oEntry.CompressedLength < aText.Length);
                Assert.Equal(aText, ReadAll(oEntry));
            }

            // Keys are the file paths; the values are not used here.
            HashtableEx oFiles = new HashtableEx();
            oFiles.Add(sFirst, null);
            oFiles.Add(sSecond, null);
            string sZips = TempFile("two.zip");
            ZipUtil.ZipFiles(oFiles, sZips, 0, 700);
            using (ZipArchive oZip = ZipFile.OpenRead(sZips))
            {
                Assert.Equal(2, oZip.Entries.Count);
                // GetEntry with a bare file name finds each file, so entries carry names without
                // folders.
                Assert.Equal(aText, ReadAll(oZip.GetEntry("first.txt")));
                Assert.Equal(aBinary, ReadAll(oZip.GetEntry("second.bin")));
            }

            oFiles.Add(TempFile("missing.txt"), null);
            // A file that does not exist makes the whole ZipFiles call throw.
            Assert.Throws<FileNotFoundException>(() => ZipUtil.ZipFiles(oFiles, TempFile("three.zip"), 6, 512));
        }

        /// <summary>
        /// Copies the entry's decompressed bytes into memory so they can be compared as an array.
        /// </summary>
        private static byte[] ReadAll(ZipArchiveEntry oEntry)
        {
            using (Stream oStream = oEntry.Open())
            using (MemoryStream oCopy = new MemoryStream())
            {
                oStream.CopyTo(oCopy);
                return oCopy.ToArray();
            }
        }
    }
}
