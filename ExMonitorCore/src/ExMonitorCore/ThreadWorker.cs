using System.Threading;
using Utility;
using ExMonitorCore.WebWatchBotObjects;

namespace ExMonitorCore
{
    #region ThreadWorker Class

    internal class ThreadWorker
    {
        #region Data

        public DBCore m_oDBCore = null;
        public Util m_oUtil = null;
        protected bool m_bInternalDBConnection = false;
        protected bool m_bInitialized = false;

        #endregion Data

        // Volatile is used as hint to the compiler that this data
        // member will be accessed by multiple threads.
        private volatile bool _shouldStop;

        // This method will be called when the thread is started.
        public void DoWork()
        {
            int nCount = 0;
            long nMax = 2000;
            Initialize();

            Thread thread = Thread.CurrentThread;
            if (thread != null)
            {
                m_oUtil.WriteToLogFile(string.Format("worker thread {0}: started...", thread.Name));
            }

            while (!_shouldStop)
            {
                HttpUtil.GetWebPage("http://localhost", HttpUtil.CharsetTypes.ISO_8859_1);
                m_oUtil.WriteToLogFile("Loading web page");
                for (long i = 0; i < nMax; i++)
                {
                    if (_shouldStop == true)
                    {
                        break;
                    }
                    Thread.Sleep(1);
                }
                nCount++;
            }
            m_oUtil.WriteToLogFile(string.Format("worker thread {0}: terminated...Count={1}", thread.Name, nCount));
            m_oUtil.SaveInMemoryLog(@"C:\temp\thread-" + thread.Name + @"-log.txt");
        } //end DoWork

        // Call this method from another thread to indicate
        // that this worker thread should stop executing.
        public void RequestStop()
        {
            _shouldStop = true;
        }

        public void Initialize()
        {
            // only intialize once 
            if (!m_bInitialized)
            {
                // create both objects to do some work
                m_oUtil = new Util();

                // Initialize objects with data and copy logging setting to objects for consistent logging
                m_oUtil.InMemoryLog = true;
                m_oUtil.LogExceptions = Properties.Settings.Default.LogExceptions;
                m_oUtil.ShowErrorMessages = Properties.Settings.Default.ShowErrorMessages;
                m_oUtil.WriteErrorsToEventLog = Properties.Settings.Default.WriteErrorsToEventLog;
                m_oUtil.GenericErrorMessage = Properties.Settings.Default.GenericErrorMessage;

                m_oUtil.InitalizeInMemoryLog();

                m_bInitialized = true;
            } //end if
        } //end Initialize
    } //end ThreadWorker

    #endregion ThreadWorker Class
} //end namespace ExMonitorCore
