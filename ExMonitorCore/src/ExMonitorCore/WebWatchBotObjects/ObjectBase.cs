/*
 * Reads and updates monitoring "watch items" held in a SQL database, and works out where their
 * files go on disk. ObjectBase holds the shared database, utility and registry helpers and a
 * version string, and from the version it builds the registry key that gives the data path.
 * WatchItem ties these helpers to one item id. It sends SQL to the WatchItem and WatchItemStats
 * tables, maps its enums to and from display text, and builds output and log filenames from the
 * item's display name. WatchList reads the ids and names of the visible items into a dictionary.
 * Failures are reported through LastError, and every database or registry call needs the
 * three-argument constructor.
 */
using System;
using System.Collections.Generic;
using ExMonitorCore.Resources;
using System.Data.SqlClient;
using nsoftware.IPWorksSSL;
using System.Data.Common;
using Odbc = System.Data.Odbc;
using System.Management;
using System.IO;
using Utility;
using MiraTec.ZipLib.Checksums;

namespace ExMonitorCore.WebWatchBotObjects
{
    /// <summary>
    /// Base for the watch classes. It carries the helpers that derived classes use for SQL,
    /// filenames and registry reads.
    /// </summary>
    public class ObjectBase
    {
        #region Class Variables

        /// <summary>
        /// These three stay null when the parameterless constructor is used, so only RegistryPath
        /// and Version work on such an instance.
        /// </summary>
        protected DBCore m_oDBCore = null;
        protected Util m_oUtil = null;
        protected ExRegistry m_oExRegistry = null;

        /// <summary>
        /// Set by GetDataPath, DeleteWatchItem, DBSelect and DBLoad when they fail, and never
        /// cleared by this code.
        /// </summary>
        protected string m_sLastError = null;
        protected string m_sVersion = null;

        #endregion

        #region Class Properties

        /// <summary>
        /// On a 64-bit OS the key sits under Wow6432Node, the 32-bit registry view; otherwise it
        /// sits directly under SOFTWARE. The result ends with the version and a backslash, so
        /// callers append a subkey such as "General" directly.
        /// </summary>
        public string RegistryPath
        {
            get
            {
                if (Environment.Is64BitOperatingSystem == true)
                    return string.Format("SOFTWARE\\Wow6432Node\\MiraTec\\WebWatchBot\\{0}\\", m_sVersion);
                else
                    return string.Format("SOFTWARE\\MiraTec\\WebWatchBot\\{0}\\", m_sVersion);
            }
        }

        public string Version
        {
            get { return m_sVersion; }
            set { m_sVersion = value; }
        }

        /// <summary>
        /// Needs m_oUtil, so on an instance built without arguments this throws
        /// NullReferenceException.
        /// </summary>
        public string LastErrorLog
        {
            get { return m_oUtil.GetLogFileString(true); }
        }

        public string LastError
        {
            get { return m_sLastError; }
            set { m_sLastError = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Used by GetRegistryPath, which only needs RegistryPath from it.
        /// </summary>
        public ObjectBase()
        {

        }

        /// <summary>
        /// Each instance gets its own ExRegistry built on the given Util. DBCore and Util are
        /// shared with the caller.
        /// </summary>
        public ObjectBase(DBCore oDBCore, Util oUtil, string sVersion)
        {

            m_oDBCore = oDBCore;
            m_oUtil = oUtil;
            m_oExRegistry = new ExRegistry(m_oUtil);

            m_sVersion = sVersion;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// This calls ObjectBase.GetDataPath even from a WatchItem, because the derived GetDataPath
        /// hides it rather than overriding it. Logs therefore go under the common data folder, not
        /// a per-item one. If the data path is null, Format turns it into an empty string and the
        /// result is just "\logs\".
        /// </summary>
        protected string GetLogPath()
        {
            return string.Format ("{0}\\logs\\",GetDataPath ());
        }

        /// <summary>
        /// Reads DATA_PATH from HKLM at RegistryPath + "General". On failure it sets LastError to a
        /// resource message and returns null.
        /// </summary>
        protected string GetDataPath()
        {
            string sDataPath = null;
            ExRegistry oExRegistry = new ExRegistry(m_oUtil);

            if ( ! oExRegistry.GetHKLMValueString(string.Format("{0}General",RegistryPath), "DATA_PATH", out sDataPath))
            {
                m_sLastError = en_us.DataPathEmpty;
                return null;
            }

            return sDataPath;
        }
        #endregion

    }

    /// <summary>
    /// One watch item, picked out by its database id. Its update methods return the DBCore result,
    /// so false means the SQL failed.
    /// </summary>
    public class WatchItem : ObjectBase
    {
        #region Class Variables
        /// <summary>
        /// Values 0 to 2 are given explicitly.
        /// </summary>
        public enum REPORT_TYPES
        {
            REPORT_GRAPH_HOURLY = 0,
            REPORT_GRAPH_DAILY = 1,
            REPORT_GRAPH_DAYOFWEEK = 2
        };
        public enum SNMP_TYPES
        {
            SNMP_INT,
            SNMP_DEC,
            SNMP_TEXT
        }
        public enum ALARM_TYPES
        {
            TRIGGER,
            RESET
        };
        /// <summary>
        /// These ints are stored in the WatchType column. DBLoad filters on INVISIBLE and
        /// GetOutputFilename switches on them, so existing numbers must not change.
        /// </summary>
        public enum WATCH_TYPES
        {
            PING = 0,
            HTTP = 1,
            HTTPS = 2,
            SMTP = 3,    // Outgoing mail server
            POP3 = 4,   // Incoming mail server
            FTP = 5,
            PORT = 6,
            DNS = 7,
            DATABASE = 8,
            FILE = 9,
            DRIVE = 10,
            PERFORMANCE = 11,
            SNMP = 12,
            PROCESS = 13,
            SERVICE = 14,
            EVENTLOG = 15,
            CUSTOM = 16,
            TRACEROUTE = 17,
            SFTP = 18,
            CPU = 19,
            MEMORY = 20,
            DIRECTORY = 21,
            REGISTRY = 22,
            RESERVED1 = 23,
            INVISIBLE = 24,
            TRANSACTION = 25,
            LAST = 26

        };
        /// <summary>
        /// SetRunState writes these ints into WatchItemStats.IsRunning, and GetRunState turns them
        /// back into text.
        /// </summary>
        public enum RUN_STATES
        {
            SLEEPING = 0,
            RUNNING = 1,
            FAILED = 2,
            SUCCEEDED = 3,
            SENDING_EMAIL_ALERT = 4,
            EMAIL_ALERT_FAILED = 5,
            EMAIL_ALERT_FAILED10X = 6,
            NEW_HISTORY_ITEM = 7,
            QUIT = 8,
            START = 9,
            MAINTENANCE = 10,
            UPDATE_OUTPUT_PANE = 11,
            UPDATE_WATCH_ITEM = 12

        };
        /// <summary>
        /// GetWatchStatusByName never returns ALL: the name "ALL" gives -1.
        /// </summary>
        public enum WATCH_STATUS
        {
            ALL = 0,
            ACTIVE = 1,
            SUSPENDED = 2,
            DOWN = 3,
            UP = 4
        };

        /// <summary>
        /// The interval unit codes that GetIntervalText accepts. Any other unit gives null.
        /// </summary>
        public enum INTERVAL
        {
            SECOND = 1,
            MINUTE = 2,
            HOUR = 3
        };

        public enum REPORT_STATUS
        {
            COMPLETED = 0,
            RUNNING = 1,
            CANCELLED = 2,
            NONE = 3
        };

        /// <summary>
        /// Formatted into every SQL statement of this class.
        /// </summary>
        private long m_lWatchItemId = 0;

        public static string ALL_WATCH_ITEMS = "All Watch Items";

        /// <summary>
        /// The filename limit used to trim the output and log names.
        /// </summary>
        private int MAX_PATH = 260;

        #endregion

        #region Class Properties

        public long WatchItemId
        {
            get { return m_lWatchItemId; }
            set { m_lWatchItemId = value; }
        }

        #endregion

        #region Constructor
        public WatchItem(DBCore oDBCore, Util oUtil, long lWatchItemId, string sVersion):base(oDBCore,oUtil, sVersion)
        {
            m_lWatchItemId = lWatchItemId;
        }

        #endregion

        #region Static Functions
        
        /// <summary>
        /// Writes fixed values for this item: AlarmStatusCurrent 1, both consecutive counters 0,
        /// and AlarmStatus 2.
        /// </summary>
        public bool ResetAlarm()
        {
            string sSQL_UPDATE = string.Format("UPDATE WatchItemStats SET AlarmStatusCurrent=1 , ConsecutiveSuccess=0 , ConsecutiveFailure=0 , AlarmStatus=2 WHERE WatchItemId = {0} ", m_lWatchItemId);

            return m_oDBCore.ExecuteQuery(sSQL_UPDATE);
        }

        /// <summary>
        /// Looks for another item (Id not equal to lWatchItemId) with the same name, and tries
        /// numbered suffixes until none is found. For example, if "Web" and "Web(1)" are taken, it
        /// returns "Web(2)". Single quotes are doubled so the name fits inside the SQL literal.
        /// </summary>
        public string FixDisplayName(string sDisplayName, long lWatchItemId)
        {
            bool bFixed = false;

            string sFixedDisplayName = sDisplayName;
            string sSQL_WATCHITEM = null;
            SqlDataReader oSqlDataReader = null;
            int nIndex = 1;

            for (; ; )
            {
                sSQL_WATCHITEM = string.Format("SELECT DisplayName FROM WatchItem WHERE DisplayName = '{0}' AND Id != {1} ", sFixedDisplayName == null ? null : sFixedDisplayName.Replace("'", "''"), lWatchItemId);

                oSqlDataReader = m_oDBCore.ExecuteQueryGetSqlDataReader(sSQL_WATCHITEM);

                // The loop ends on a free name or on a failed query. On a failed query the last
                // candidate tried is returned without being checked.
                if (oSqlDataReader == null || !oSqlDataReader.HasRows) break;
                oSqlDataReader.Close();

                // The suffix is always added to the original name, so a candidate such as
                // "Web(1)(2)" never occurs.
                sFixedDisplayName = string.Format("{0}({1})", sDisplayName, nIndex++);
                bFixed = true;
            }

            // The break skips the Close inside the loop, so the last reader is closed here.
            if (oSqlDataReader != null) oSqlDataReader.Close();
            
            if (bFixed) sDisplayName = sFixedDisplayName;
            
            return sDisplayName;
        }

        /// <summary>
        /// The plural "s" is added only when the count is above 1. So (5, 2) gives "5 minutes",
        /// while 0 gives "0 second".
        /// </summary>
        public static string GetIntervalText(int nInterval, int nIntervalUOM)
        {
            switch (nIntervalUOM)
            {
                case (int)INTERVAL.SECOND:
                    return string.Format("{0} second{1}", nInterval, nInterval>1?"s":"");
                case (int)INTERVAL.MINUTE:
                    return string.Format("{0} minute{1}", nInterval, nInterval > 1 ? "s" : "");
                case (int)INTERVAL.HOUR:
                    return string.Format("{0} hour{1}", nInterval, nInterval > 1 ? "s" : "");
                default: return null;
            }
        }

        /// <summary>
        /// Any state not listed, such as SLEEPING, QUIT or START, shows as "Sleeping".
        /// </summary>
        public static string GetRunState(int nRunState)
        {
            switch (nRunState)
            {
                case (int)RUN_STATES.SUCCEEDED: return "Success";
                case (int)RUN_STATES.FAILED: return "Failed";
                case (int)RUN_STATES.RUNNING: return "Running";
                case (int)RUN_STATES.SENDING_EMAIL_ALERT: return "Sending Email Alert";
                case (int)RUN_STATES.EMAIL_ALERT_FAILED: return "Failed to Send Email Alert";
                case (int)RUN_STATES.EMAIL_ALERT_FAILED10X: return "Failed 10 Times to Send Email Alert";
                case (int)RUN_STATES.MAINTENANCE: return "Maintenance";
                default: return "Sleeping";
            }
        }
                
        #endregion

        #region Class Functions
        
        /// <summary>
        /// The bool is stored as 1 or 0.
        /// </summary>
        public bool SetWatchActive(bool bActive)
        {
            string sSQL_UPDATE = string.Format("UPDATE WatchItem SET WatchActive={0} WHERE Id = {1} ", bActive==true?1:0 ,m_lWatchItemId);

            return m_oDBCore.ExecuteQuery(sSQL_UPDATE);
        }

        public bool SetRunState(RUN_STATES nRunState)
        {
            string sSQL_UPDATE = string.Format("UPDATE WatchItemStats SET IsRunning={0} WHERE WatchItemId = {1} ", (int)nRunState, m_lWatchItemId);

            return m_oDBCore.ExecuteQuery(sSQL_UPDATE);
            
        }

        /// <summary>
        /// The match is case-insensitive but must use the full display text, such as "DISK USAGE",
        /// not the enum name DRIVE. Unknown names give -1, which is not a member of the enum.
        /// Each text of GetWatchTypeByNumber, and the plural "TRANSACTIONS", is matched. A null name
        /// throws.
        /// </summary>
        public static WATCH_TYPES GetWatchTypeByName(string sName)
        {
            WATCH_TYPES nWatchType = (WATCH_TYPES)(-1);

            // ToUpper uses the current culture, so under Turkish culture a lower-case "i" becomes
            // dotted and names such as "ping" do not match.
            switch (sName.ToUpper())
            {
                case "PING": nWatchType = WATCH_TYPES.PING; break;
                case "HTTP": nWatchType = WATCH_TYPES.HTTP; break;
                case "HTTPS": nWatchType = WATCH_TYPES.HTTPS; break;
                case "SMTP (OUTGOING MAIL SERVER)": nWatchType = WATCH_TYPES.SMTP; break;
                case "POP3 (INCOMING MAIL SERVER)": nWatchType = WATCH_TYPES.POP3; break;
                case "FTP (FILE TRANSFER PROTOCOL)": nWatchType = WATCH_TYPES.FTP; break;
                case "PORT": nWatchType = WATCH_TYPES.PORT; break;
                case "DNS (DOMAIN NAME SERVICE)": nWatchType = WATCH_TYPES.DNS; break;
                case "TRANSACTION":
                case "TRANSACTIONS": nWatchType = WATCH_TYPES.TRANSACTION; break;
                case "LAST": nWatchType = WATCH_TYPES.LAST; break;
                case "INVISIBLE": nWatchType = WATCH_TYPES.INVISIBLE; break;
                case "DATABASE": nWatchType = WATCH_TYPES.DATABASE; break;
                case "FILE": nWatchType = WATCH_TYPES.FILE; break;
                case "DISK USAGE": nWatchType = WATCH_TYPES.DRIVE; break;
                case "PERFORMANCE COUNTER": nWatchType = WATCH_TYPES.PERFORMANCE; break;
                case "PROCESS (WINDOWS)": nWatchType = WATCH_TYPES.PROCESS; break;
                case "SERVICE (WINDOWS)": nWatchType = WATCH_TYPES.SERVICE; break;
                case "EVENT LOG": nWatchType = WATCH_TYPES.EVENTLOG; break;
                case "REGISTRY": nWatchType = WATCH_TYPES.REGISTRY; break;
                case "CPU": nWatchType = WATCH_TYPES.CPU; break;
                case "MEMORY": nWatchType = WATCH_TYPES.MEMORY; break;
                case "SNMP (SIMPLE NETWORK MANAGEMENT PROTOCOL)": nWatchType = WATCH_TYPES.SNMP; break;
                case "CUSTOM": nWatchType = WATCH_TYPES.CUSTOM; break;
                case "TRACE ROUTE": nWatchType = WATCH_TYPES.TRACEROUTE; break;
                case "SFTP": nWatchType = WATCH_TYPES.SFTP; break;
                default: nWatchType = (WATCH_TYPES)(-1); break;
            }

            return nWatchType;
        }

        /// <summary>
        /// Each text returned here except "Unknown" maps back through GetWatchTypeByName.
        /// RESERVED1, DIRECTORY and any out-of-range value give "Unknown", which maps to -1.
        /// </summary>
        public static string GetWatchTypeByNumber(WATCH_TYPES nWatchType)
        {
            string sWatchType = null;

            switch (nWatchType)
            {
                case WATCH_TYPES.PING: sWatchType = "Ping"; break;
                case WATCH_TYPES.HTTP: sWatchType = "HTTP"; break;
                case WATCH_TYPES.HTTPS: sWatchType = "HTTPS"; break;
                case WATCH_TYPES.SMTP: sWatchType = "SMTP (Outgoing Mail Server)"; break;
                case WATCH_TYPES.POP3: sWatchType = "POP3 (Incoming Mail Server)"; break;
                case WATCH_TYPES.FTP: sWatchType = "FTP (File Transfer Protocol)"; break;
                case WATCH_TYPES.PORT: sWatchType = "Port"; break;
                case WATCH_TYPES.DNS: sWatchType = "DNS (Domain Name Service)"; break;
                case WATCH_TYPES.TRANSACTION: sWatchType = "Transaction"; break;
                case WATCH_TYPES.LAST: sWatchType = "LAST"; break;
                case WATCH_TYPES.INVISIBLE: sWatchType = "INVISIBLE"; break;
                case WATCH_TYPES.DATABASE: sWatchType = "Database"; break;
                case WATCH_TYPES.FILE: sWatchType = "File"; break;
                case WATCH_TYPES.DRIVE: sWatchType = "Disk Usage"; break;
                case WATCH_TYPES.PERFORMANCE: sWatchType = "Performance Counter"; break;
                case WATCH_TYPES.PROCESS: sWatchType = "Process (Windows)"; break;
                case WATCH_TYPES.SERVICE: sWatchType = "Service (Windows)"; break;
                case WATCH_TYPES.EVENTLOG: sWatchType = "Event Log"; break;
                case WATCH_TYPES.REGISTRY: sWatchType = "Registry"; break;
                case WATCH_TYPES.CPU: sWatchType = "CPU"; break;
                case WATCH_TYPES.MEMORY: sWatchType = "Memory"; break;
                case WATCH_TYPES.SNMP: sWatchType = "SNMP (Simple Network Management Protocol)"; break;
                case WATCH_TYPES.CUSTOM: sWatchType = "Custom"; break;
                case WATCH_TYPES.TRACEROUTE: sWatchType = "Trace Route"; break;
                case WATCH_TYPES.SFTP: sWatchType = "SFTP"; break;                 
                default: sWatchType = "Unknown"; break;
            }

            return sWatchType;
        }

        /// <summary>
        /// "ALL" and unknown names both give -1, not WATCH_STATUS.ALL. A null name throws.
        /// </summary>
        public static WATCH_STATUS GetWatchStatusByName(string sName)
        {
            WATCH_STATUS nWatchStatus = (WATCH_STATUS)(-1);

            switch (sName.ToUpper())
            {
                case "ALL": nWatchStatus = (WATCH_STATUS)(-1); break;
                case "ACTIVE": nWatchStatus = WATCH_STATUS.ACTIVE; break;
                case "SUSPENDED": nWatchStatus = WATCH_STATUS.SUSPENDED; break;
                case "UP": nWatchStatus = WATCH_STATUS.UP; break;
                case "DOWN": nWatchStatus = WATCH_STATUS.DOWN; break;
            }

            return nWatchStatus;

        }

        /// <summary>
        /// The row is not removed; Pending is set to 1 instead. DBLoad skips pending rows, so the
        /// item leaves the list. On failure the DBCore error is copied to LastError.
        /// </summary>
        public bool DeleteWatchItem()
        {
            string sSQL_DELETE = null;

            sSQL_DELETE = string.Format("UPDATE WatchItem SET pending=1 WHERE Id = {0}",m_lWatchItemId);

            if (! m_oDBCore.ExecuteQuery(sSQL_DELETE))
            {
                LastError = m_oDBCore.GetLastError();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the query fails or finds no row, and otherwise the first row's name. A
        /// NULL column gives an empty string, because DBNull.ToString returns "".
        /// </summary>
        public string GetDisplayName()
        {
            SqlDataReader oSqlDataReader = null;
            string sDisplayName = null;
            string sSQL = string.Format("Select DisplayName  FROM WatchItem WHERE Id = {0} ", m_lWatchItemId);

            oSqlDataReader = m_oDBCore.ExecuteQueryGetSqlDataReader(sSQL);

            if (oSqlDataReader == null) return null;

            if (!oSqlDataReader.HasRows)
            {
                oSqlDataReader.Close();
                return null;
            }
            
            if (oSqlDataReader.Read())
            {
                sDisplayName = oSqlDataReader["DisplayName"].ToString();
                
                oSqlDataReader.Close();
            }
            
            return sDisplayName;
        }

        /// <summary>
        /// The path is the per-item data path: WatchItem.GetDataPath adds the id to the base path,
        /// and a backslash follows. If the base path is "D:\w\" and the id is 42, the folder is
        /// "D:\w\42\".
        /// </summary>
        public string GetOutputFilename(uint uWatchType, bool bIncludeFullPath=true)
        {
            string sLogFilename = null;
            string sWatchFilename = null;

            string sDisplayName = GetDisplayName();
            string sPath = string.Format ("{0}\\", GetDataPath());

            // Without the path the bare name is returned. The trimming below then uses a path
            // length of 0.
            if (!bIncludeFullPath) sPath = string.Empty;

            sWatchFilename = m_oUtil.GetSafeFilename(sDisplayName, false);   // Do not include path since the entire path must be calculated

            // HTTP, HTTPS and TRANSACTION get .html, and the other listed types get .txt. SFTP,
            // CPU, MEMORY, DIRECTORY, REGISTRY and any other value get "NotFound.html" in the same
            // folder.
            switch (uWatchType)
            {
                case (int)WatchItem.WATCH_TYPES.HTTP:
                case (int)WatchItem.WATCH_TYPES.HTTPS:
                case (int)WatchItem.WATCH_TYPES.TRANSACTION:
                    sLogFilename = string.Format("{0}{1}.html", sPath , sWatchFilename);
                    // The name is trimmed so that path, name and extension fit in MAX_PATH.
                    if (sLogFilename.Length > MAX_PATH)
                    {
                        // The name is cut to 260 - 5 - path length characters, so the total is
                        // exactly 260. For example, a 100-character path and a 200-character name
                        // make 305; the name is cut to 155, giving 100 + 155 + 5 = 260.
                        sLogFilename = string.Format("{0}{1}.html", sPath , sWatchFilename.Substring (0, MAX_PATH - 5 - sPath.Length));
                    }
                    break;
                case (int)WatchItem.WATCH_TYPES.PING:
                case (int)WatchItem.WATCH_TYPES.SMTP:
                case (int)WatchItem.WATCH_TYPES.POP3:
                case (int)WatchItem.WATCH_TYPES.FTP:
                case (int)WatchItem.WATCH_TYPES.PORT:
                case (int)WatchItem.WATCH_TYPES.DNS:
                case (int)WatchItem.WATCH_TYPES.DATABASE:
                case (int)WatchItem.WATCH_TYPES.FILE:
                case (int)WatchItem.WATCH_TYPES.DRIVE:
                case (int)WatchItem.WATCH_TYPES.PERFORMANCE:
                case (int)WatchItem.WATCH_TYPES.SNMP:
                case (int)WatchItem.WATCH_TYPES.PROCESS:
                case (int)WatchItem.WATCH_TYPES.SERVICE:
                case (int)WatchItem.WATCH_TYPES.EVENTLOG:
                case (int)WatchItem.WATCH_TYPES.CUSTOM:
                case (int)WatchItem.WATCH_TYPES.TRACEROUTE:
                    sLogFilename = string.Format("{0}{1}.txt", sPath, sWatchFilename);
                    if (sLogFilename.Length > MAX_PATH)
                    {
                        // The same cut with the 4-character ".txt" extension gives a total of 259.
                        sLogFilename = string.Format("{0}{1}.txt", sPath, sWatchFilename.Substring(0, MAX_PATH - 5 - sPath.Length));
                    }
                    break;
                default: sLogFilename = string.Format("{0}NotFound.html", sPath); break;
            }

            return sLogFilename;
        }

        /// <summary>
        /// Returns null when LOG_TYPE is missing or equals 0. Convert.ToInt32 throws if the value
        /// is not numeric. The name is built under the common logs folder from GetLogPath, not the
        /// per-item folder.
        /// </summary>
        public string GetLogFilename()
        {
            string sLogFilename = null;
            string sFixedDisplayName = null;
            string sDisplayName = null;

            string sLogType = null;
            
            if ( ! m_oExRegistry.GetHKLMValueString(string.Format("{0}General",RegistryPath), "LOG_TYPE", out sLogType)) return null;

            int nLogType = Convert.ToInt32(sLogType);

            if (nLogType == 0) return null;

            sDisplayName = GetDisplayName();

            sFixedDisplayName = m_oUtil.GetSafeFilename(sDisplayName,false);
            
            sLogFilename = string.Format("{0}{1}_log.txt", GetLogPath(), sFixedDisplayName);

            if (sLogFilename.Length > MAX_PATH)
            {
                // Keeps the first 259 characters, so an over-long name can lose part or all of
                // "_log.txt".
                sLogFilename = sLogFilename.Substring(0, MAX_PATH-1);
            } 
             
            return sLogFilename;
        }

        /// <summary>
        /// Hides the base method without overriding it, so calls through an ObjectBase reference
        /// still get the base path. The id is added with no separator; if the base path is null,
        /// the result is just the id digits.
        /// </summary>
        public string GetDataPath()
        {
            return string.Format("{0}{1}", base.GetDataPath(), m_lWatchItemId);
        }

        /// <summary>
        /// Builds a throwaway ObjectBase with only the version set, because RegistryPath needs
        /// nothing else.
        /// </summary>
        public static string GetRegistryPath(string version)
        {
            ObjectBase oObjectBase = new ObjectBase();

            oObjectBase.Version = version;

            return oObjectBase.RegistryPath;
        }

        #endregion

        #region DBCore Functions

        public bool DBSelect()
        {
            // The query has no WHERE clause, so it reads every WatchItem row, not only
            // m_lWatchItemId. Format has no placeholders here and returns the text unchanged.
            string sSQL = string.Format(@"
                SELECT [Id]
                      ,[DisplayName]
                      ,[WatchURL]
                      ,[Port]
                      ,[PingResponseMax]
                      ,[WatchType]
                      ,[interval]
                      ,[intervalUOM]
                      ,[WatchActive]
                      ,[Username]
                      ,[Password]
                      ,[DefaultReportName]
                      ,[IsATransaction]
                      ,[TransactionExclusive]
                      ,[TransactionId]
                      ,[TraceRouteOnFailure]
                      ,[FailureResponseMaxActive]
                      ,[FailureSearchActive]
                      ,[AlarmUseAdvancedTrigger]
                      ,[AlarmUseAdvancedReset]
                      ,[Pending]
                      ,[PendingUsername]
                      ,[SearchRegEx]
                      ,[InstanceId]
                      ,[IsAWatchGroup]
                      ,[WatchGroupId]
                      ,[RepeatAlarmAction]
                  FROM [WatchItem]
                ");

            SqlDataReader oSqlDataReader = m_oDBCore.ExecuteQueryGetSqlDataReader(sSQL);

            // Reads only the first row and keeps no value; false when the query fails.
            if (oSqlDataReader == null)
            {
                LastError = m_oDBCore.GetLastError();
                return false;
            }

            oSqlDataReader.Read();
            oSqlDataReader.Close();

            return true;
        }
        #endregion

    }

    /// <summary>
    /// Lists the watch items a user can pick, keyed by id.
    /// </summary>
    class WatchList:ObjectBase
    {
        private Dictionary<long, string> m_oWatchItems = new Dictionary<long, string>();

        /// <summary>
        /// The display names of the items that DBLoad read, by id.
        /// </summary>
        public Dictionary<long, string> WatchItems
        {
            get { return m_oWatchItems; }
        }

        public WatchList(DBCore oDBCore, Util oUtil, string sVersion):base(oDBCore, oUtil, sVersion)
        {
        }

         /// <summary>
         /// Skips invisible items, watch groups, items marked pending by DeleteWatchItem, and
         /// transaction-exclusive items. The dictionary is cleared only after the query succeeds,
         /// so a failure leaves the old contents in place.
         /// </summary>
         public bool DBLoad()
        {
            string sSQL = string.Format(@"
                SELECT [Id]
                      ,[DisplayName]
                  FROM [WatchItem]
                 WHERE WatchType != {0} 
                   AND IsAWatchGroup = 0
                   AND Pending = 0
                   AND TransactionExclusive = 0
                ",(int)WatchItem.WATCH_TYPES.INVISIBLE);

            SqlDataReader oSqlDataReader = m_oDBCore.ExecuteQueryGetSqlDataReader(sSQL);

            if (oSqlDataReader == null)
            {
                LastError = m_oDBCore.GetLastError();
                return false;
            }

            m_oWatchItems.Clear();
            while (oSqlDataReader.Read())
            {
                // A repeated Id would make Dictionary.Add throw ArgumentException. A NULL
                // DisplayName is stored as "".
                m_oWatchItems.Add(Convert.ToInt64(oSqlDataReader["Id"]), oSqlDataReader["DisplayName"].ToString());
            }
            oSqlDataReader.Close();

            return true;
        }
    }

}
