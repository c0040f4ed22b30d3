using System;
using System.Threading;
using System.Collections.Generic;
using Utility;
using ExMonitorCore.WebWatchBotObjects;

namespace ExMonitorCore
{
    public class ThreadManager
    {
        #region Data

        public DBCore m_oDBCore = null;
        public Util m_oUtil = null;
        protected bool m_bInternalDBConnection = false;
        protected bool m_bInitialized = false;

        #endregion Data

        public void Main()
        {
            Dictionary<int, ThreadWorker> _MyWorkerList = new Dictionary<int, ThreadWorker>();
            Dictionary<int, Thread> _MyWorkerThreads = new Dictionary<int, Thread>();
            ThreadWorker oWorker = null;
            Thread oThread = null;

            Initialize();

            int TOTAL_THREADS = 100;

            for (int i = 1; i <= TOTAL_THREADS; i++)
            {
                oWorker = new ThreadWorker();
                oThread = new Thread(new ThreadStart(oWorker.DoWork));
                oThread.Name = string.Format("Thread {0}", i);

                _MyWorkerList.Add(i, oWorker);
                _MyWorkerThreads.Add(i, oThread);
                oThread.Start();

                m_oUtil.WriteToLogFile(string.Format("main thread: Starting worker thread {0}", oThread.Name));

                while (!oThread.IsAlive)
                {
                    // Wait until thread has started to run.
                }

                Thread.Sleep(5); // Give the thread some time to do stuff...
            }

            Thread.Sleep(5000); // Give the thread some time to do stuff...

            // Signal the worker thread to terminate via a public property.
            for (int i = 1; i <= TOTAL_THREADS; i++)
            {
                oWorker = _MyWorkerList[i];
                oWorker.RequestStop();

                oThread = _MyWorkerThreads[i];
                oThread.Join();
            }

            m_oUtil.SaveInMemoryLog(@"c:\temp\mainthread-log.txt");

            Console.WriteLine("main thread: Worker thread has terminated.");
        } //end Main

        public void Initialize()
        {
            // only intialize once 
            if (!m_bInitialized)
            {
                // create both objects to do some work
                m_oUtil = new Util();

                // Initialize objects with data and copy logging setting to objects for consistent logging
                m_oUtil.InMemoryLog = false;
                m_oUtil.LogExceptions = Properties.Settings.Default.LogExceptions;
                m_oUtil.ShowErrorMessages = Properties.Settings.Default.ShowErrorMessages;
                m_oUtil.WriteErrorsToEventLog = Properties.Settings.Default.WriteErrorsToEventLog;
                m_oUtil.GenericErrorMessage = Properties.Settings.Default.GenericErrorMessage;

                m_oUtil.InitializeLogFile(@"c:\temp\ExMonitor_log.txt", true);

                m_bInitialized = true;
            } //end if
        } //end Initialize

    } //end ThreadManager
} //end ExMonitorCore
