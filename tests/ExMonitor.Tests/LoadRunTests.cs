/*
 * Runs a full load run through ThreadManager.Main against a local HttpListener on port 80, then
 * checks what the run left behind. The listener thread counts requests while the workers fetch,
 * and it keeps going until Stop clears IsListening. After Main returns, the test expects at least
 * 100 requests, a log for each of Thread 1 to Thread 100, and the main-thread log contained in the
 * ExMonitor log.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ExMonitorCore;
using Xunit;

namespace ExMonitor.Tests
{
    public class LoadRunTests
    {
        [Fact]
        public void WorkersFetchTheLocalSiteAndSaveTheirLogs()
        {
            // The workers fetch http://localhost (port 80); the test answers there.
            int nRequests = 0;
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add("http://localhost:80/");
            oListener.Start();
            new Thread(() =>
            {
                while (oListener.IsListening)
                {
                    try
                    {
                        HttpListenerContext oContext = oListener.GetContext();
                        // Interlocked because the listener thread increments while the test thread
                        // later reads the count.
                        Interlocked.Increment(ref nRequests);
                        // In ISO-8859-1 the é is a single byte that is not valid UTF-8 on its own.
                        byte[] aBody = Encoding.GetEncoding("ISO-8859-1").GetBytes("<html>caf\u00e9</html>");
                        oContext.Response.OutputStream.Write(aBody, 0, aBody.Length);
                        oContext.Response.Close();
                    }
                    catch (HttpListenerException) { }
                    catch (System.ObjectDisposedException) { }
                }
            }) { IsBackground = true }.Start();

            // The run writes to C:\temp as the code names it; under Mono that is a folder beside it.
            Directory.CreateDirectory("c:/temp");
            Directory.CreateDirectory("C:/temp");
            try
            {
                // Main blocks until the run ends. The finally stops the listener even if Main
                // throws, which also ends the listener loop.
                new ThreadManager().Main();
            }
            finally
            {
                oListener.Stop();
            }

            Assert.True(nRequests >= 100, "requests: " + nRequests);
            for (int i = 1; i <= 100; i++)
            {
                // For example, i = 7 reads C:\temp\thread-Thread 7-log.txt.
                string sLog = File.ReadAllText(string.Format(@"C:\temp\thread-Thread {0}-log.txt", i));
                Assert.Contains("Loading web page", sLog);
                Assert.Contains(string.Format("worker thread Thread {0}: terminated...Count=", i), sLog);
            }
            string sCopy = File.ReadAllText(@"c:\temp\mainthread-log.txt");
            Assert.Contains("main thread: Starting worker thread Thread 100", sCopy);
            // The main-thread log, trimmed, must appear word for word inside the ExMonitor log.
            Assert.Contains(sCopy.Trim(), File.ReadAllText(@"c:\temp\ExMonitor_log.txt"));
        }
    }
}
