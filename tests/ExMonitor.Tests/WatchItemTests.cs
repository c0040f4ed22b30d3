/*
 * Exercises WatchItem, WatchList and DBCore against a TdsServer started from the WatchItem.sql
 * script, with a separate SqlConnection used to seed rows and read back what the objects wrote.
 * xUnit builds a new instance for each test, so every test gets its own server, its own Util log
 * and its own registry version key. Registry-backed path tests write under HKLM at the path that
 * WatchItem.GetRegistryPath builds for m_sVersion, and Dispose removes that subtree. The tests
 * rely on WatchItem ids being 1, 2, 3 in the order AddItems inserts the rows.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using ExMonitorCore.WebWatchBotObjects;
using Microsoft.Win32;
using SqlServerStandIn;
using Utility;
using Xunit;

namespace ExMonitor.Tests
{
    public class WatchItemTests : IDisposable
    {
        /// <summary>
        /// Listens on an OS-chosen port because it is constructed with 0, so callers must read
        /// m_oServer.Port rather than assume a number.
        /// </summary>
        private readonly TdsServer m_oServer;
        private readonly DBCore m_oDBCore;
        /// <summary>
        /// Shared by every WatchItem and WatchList built here, which is how a CaptureError on it
        /// reaches an item's LastErrorLog.
        /// </summary>
        private readonly Util m_oUtil = new Util { ShowErrorMessages = true, InMemoryLog = true };
        /// <summary>
        /// A unique version gives each test run its own registry subtree, so DATA_PATH and LOG_TYPE
        /// values cannot leak between tests.
        /// </summary>
        private readonly string m_sVersion = "test-" + Guid.NewGuid().ToString("N");

        public WatchItemTests()
        {
            m_oServer = new TdsServer(0, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WatchItem.sql")));
            m_oServer.Start();
            m_oDBCore = new DBCore(ConnectionString(m_oServer.Port));
            m_oUtil.InitalizeInMemoryLog();
        }

        public void Dispose()
        {
            m_oServer.Stop();
            // GetRegistryPath ends in a backslash, which is trimmed before the call; false means
            // the call does not throw when a test never created the key.
            Registry.LocalMachine.DeleteSubKeyTree(WatchItem.GetRegistryPath(m_sVersion).TrimEnd('\\'), false);
        }

        private static string ConnectionString(int nPort)
        {
            return string.Format("Server=127.0.0.1,{0};Database=ExMonitor;User Id=sa;Password=sa;Connect Timeout=5", nPort);
        }

        /// <summary>
        /// Runs a statement with its values as parameters (@p0, @p1...) on a connection of its own,
        /// and gives the first column of the first row.
        /// </summary>
        private object Sql(string sSQL, params object[] aValues)
        {
            using (SqlConnection oConnection = new SqlConnection(ConnectionString(m_oServer.Port)))
            using (SqlCommand oCommand = new SqlCommand(sSQL, oConnection))
            {
                for (int i = 0; i < aValues.Length; i++) oCommand.Parameters.AddWithValue("@p" + i, aValues[i]);
                oConnection.Open();
                return oCommand.ExecuteScalar();
            }
        }

        private void AddItems(params string[] aNames)
        {
            // No Id is given, so ids come from the table in insertion order; each row is an HTTP
            // watch.
            foreach (string sName in aNames) Sql("INSERT INTO WatchItem (DisplayName, WatchType) VALUES (@p0, @p1)", sName, (int)WatchItem.WATCH_TYPES.HTTP);
        }

        private WatchItem Item(long lId)
        {
            return new WatchItem(m_oDBCore, m_oUtil, lId, m_sVersion);
        }

        [Fact]
        public void WatchItemsAreKeptInTheDatabase()
        {
            AddItems("Web", "Web(1)", "O'Brien");
            // Columns are in order WatchItemId=3, ConsecutiveSuccess=4, ConsecutiveFailure=5, so
            // the stats row belongs to the "O'Brien" item.
            Sql("INSERT INTO WatchItemStats (WatchItemId, ConsecutiveSuccess, ConsecutiveFailure) VALUES (@p0, @p1, @p2)", 3, 4, 5);

            WatchItem oItem = Item(3);
            // "Web" and "Web(1)" belong to items 1 and 2, so item 3 gets the next free suffix; for
            // item 1 the only clash is its own row, so the name is kept.
            Assert.Equal("Web(2)", oItem.FixDisplayName("Web", 3));
            Assert.Equal("Web", oItem.FixDisplayName("Web", 1));
            // The quote in "O'Brien" checks that the name reaches SQL intact; for id 4 the
            // existing row is someone else's, giving "(1)".
            Assert.Equal("O'Brien", oItem.FixDisplayName("O'Brien", 3));
            Assert.Equal("O'Brien(1)", oItem.FixDisplayName("O'Brien", 4));

            Assert.Equal("O'Brien", oItem.GetDisplayName());
            // An id with no row yields null rather than an exception.
            Assert.Null(Item(99).GetDisplayName());

            Assert.True(oItem.SetWatchActive(false));
            Assert.Equal(false, Sql("SELECT WatchActive FROM WatchItem WHERE Id = @p0", 3));
            Assert.True(oItem.SetRunState(WatchItem.RUN_STATES.RUNNING));
            Assert.Equal(1, Sql("SELECT IsRunning FROM WatchItemStats WHERE WatchItemId = @p0", 3));
            Assert.True(oItem.ResetAlarm());
            // After ResetAlarm both counters, seeded as 4 and 5, must be zero.
            Assert.Equal(0, Sql("SELECT ConsecutiveSuccess + ConsecutiveFailure FROM WatchItemStats WHERE WatchItemId = @p0", 3));
            Assert.Equal(2, Sql("SELECT AlarmStatus FROM WatchItemStats WHERE WatchItemId = @p0", 3));
            Assert.Equal(1, Sql("SELECT AlarmStatusCurrent FROM WatchItemStats WHERE WatchItemId = @p0", 3));

            Assert.True(oItem.DBSelect());
            // Deleting only marks the row Pending: the SELECT below still finds it.
            Assert.True(oItem.DeleteWatchItem());
            Assert.Equal(true, Sql("SELECT Pending FROM WatchItem WHERE Id = @p0", 3));
            WatchList oList = new WatchList(m_oDBCore, m_oUtil, m_sVersion);
            Assert.True(oList.DBLoad());
            // DBLoad skips pending rows and maps each id to its display name, in id order.
            Assert.Equal(new[] { "Web", "Web(1)" }, oList.WatchItems.Values);
            Assert.Equal(new[] { 1L, 2L }, oList.WatchItems.Keys);
            Assert.Equal(2, Sql("SELECT COUNT(*) FROM WatchItem WHERE Pending = @p0", false));
        }

        [Fact]
        public void DatabaseErrorsAreReported()
        {
            Assert.False(m_oDBCore.ExecuteQuery("UPDATE NoSuchTable SET x = 1"));
            Assert.Contains("no such table", m_oDBCore.GetLastError());
            // A bad column makes the reader call return null instead of throwing.
            Assert.Null(m_oDBCore.ExecuteQueryGetSqlDataReader("SELECT nothing FROM WatchItem"));

            int nPort = FreePort.Next();
            // Points at another port from FreePort.Next, where every call below is expected to
            // fail and report false with LastError set.
            WatchItem oItem = new WatchItem(new DBCore(ConnectionString(nPort)), m_oUtil, 1, m_sVersion);
            Assert.False(oItem.DeleteWatchItem());
            Assert.False(string.IsNullOrEmpty(oItem.LastError));
            Assert.False(oItem.DBSelect());
            Assert.False(new WatchList(new DBCore(ConnectionString(nPort)), m_oUtil, m_sVersion).DBLoad());
        }

        [Fact]
        public void PathsComeFromTheRegistry()
        {
            AddItems("Web");
            string sBase = WatchItem.GetRegistryPath(m_sVersion);
            Assert.EndsWith("\\" + m_sVersion + "\\", sBase);

            WatchItem oItem = Item(1);
            // Without DATA_PATH the data path falls back to just the id and LastError explains
            // why.
            Assert.Equal("1", oItem.GetDataPath()); // no DATA_PATH yet
            Assert.Equal("You need to set the data path", oItem.LastError);
            Assert.Null(oItem.GetLogFilename()); // no LOG_TYPE yet

            using (RegistryKey oKey = Registry.LocalMachine.CreateSubKey(sBase + "General"))
            {
                oKey.SetValue("DATA_PATH", @"C:\Data");
                oKey.SetValue("LOG_TYPE", "0");
                // LOG_TYPE "0" still gives no log file; only after "1" does the log name appear.
                Assert.Null(oItem.GetLogFilename());
                oKey.SetValue("LOG_TYPE", "1");
            }

            // DATA_PATH and id are joined with no separator: "C:\Data" + "1".
            Assert.Equal(@"C:\Data1", oItem.GetDataPath());
            Assert.Equal(@"C:\Data1\Web.html", oItem.GetOutputFilename((uint)WatchItem.WATCH_TYPES.HTTP));
            Assert.Equal(@"C:\Data1\Web.txt", oItem.GetOutputFilename((uint)WatchItem.WATCH_TYPES.PING));
            // HTTP gives .html and PING gives .txt; a CPU watch is expected to give the
            // NotFound.html name.
            Assert.Equal(@"C:\Data1\NotFound.html", oItem.GetOutputFilename((uint)WatchItem.WATCH_TYPES.CPU));
            Assert.Equal("Web.html", oItem.GetOutputFilename((uint)WatchItem.WATCH_TYPES.HTTP, false));
            Assert.Equal(@"C:\Data\logs\Web_log.txt", oItem.GetLogFilename());

            Sql("UPDATE WatchItem SET DisplayName = @p0 WHERE Id = @p1", new string('L', 300), 1);
            string sLog = oItem.GetLogFilename();
            // The log path is cut to 259 characters: 13 for "C:\Data\logs\", 8 for "_log.txt",
            // leaving 238 letters of the 300-letter name.
            Assert.Equal(259, sLog.Length);
            Assert.StartsWith(@"C:\Data\logs\LLL", sLog);
            Assert.Equal(255, Path.GetFileNameWithoutExtension(oItem.GetOutputFilename((uint)WatchItem.WATCH_TYPES.HTTP, false)).Length);

            // A name that is short alone but too long with the path is cut to fit the path.
            Sql("UPDATE WatchItem SET DisplayName = @p0 WHERE Id = @p1", new string('L', 254), 1);
            // Uncut, 9 for "C:\Data1\" + 254 + 5 for ".html" is 268, so the name is trimmed to 246
            // letters to make 260.
            Assert.Equal(260, oItem.GetOutputFilename((uint)WatchItem.WATCH_TYPES.HTTP).Length);
            Assert.StartsWith(@"C:\Data1\LLL", oItem.GetOutputFilename((uint)WatchItem.WATCH_TYPES.PING));
        }

        [Fact]
        public void ErrorsOfTheItemReachItsErrorLog()
        {
            WatchItem oItem = Item(1);
            // Captured text is expected in the item's log HTML-escaped, behind a "[" prefix and
            // ending in "<br>".
            m_oUtil.CaptureError("<lost>");
            Assert.Equal("[", oItem.LastErrorLog.Substring(0, 1));
            Assert.EndsWith("]&lt;lost&gt;<br>", oItem.LastErrorLog);
        }

        [Fact]
        public void WatchTexts()
        {
            // Lookup goes by display text: "disk usage" maps to DRIVE while the enum name "DRIVE"
            // gives -1.
            Assert.Equal(WatchItem.WATCH_TYPES.DRIVE, WatchItem.GetWatchTypeByName("disk usage"));
            Assert.Equal(WatchItem.WATCH_TYPES.TRANSACTION, WatchItem.GetWatchTypeByName("Transactions"));
            Assert.Equal((WatchItem.WATCH_TYPES)(-1), WatchItem.GetWatchTypeByName("DRIVE"));
            Assert.Equal("Transaction", WatchItem.GetWatchTypeByNumber(WatchItem.WATCH_TYPES.TRANSACTION));
            Assert.Equal("Unknown", WatchItem.GetWatchTypeByNumber(WatchItem.WATCH_TYPES.RESERVED1));
            Assert.Equal((WatchItem.WATCH_STATUS)(-1), WatchItem.GetWatchStatusByName("all"));
            Assert.Equal(WatchItem.WATCH_STATUS.DOWN, WatchItem.GetWatchStatusByName("Down"));
            // One unit is singular and more are plural; an unknown unit code 4 gives null.
            Assert.Equal("1 second", WatchItem.GetIntervalText(1, (int)WatchItem.INTERVAL.SECOND));
            Assert.Equal("5 minutes", WatchItem.GetIntervalText(5, (int)WatchItem.INTERVAL.MINUTE));
            Assert.Null(WatchItem.GetIntervalText(5, 4));
            Assert.Equal("Maintenance", WatchItem.GetRunState((int)WatchItem.RUN_STATES.MAINTENANCE));
            // QUIT has no text of its own and is expected to read as "Sleeping".
            Assert.Equal("Sleeping", WatchItem.GetRunState((int)WatchItem.RUN_STATES.QUIT));
        }
    }
}
