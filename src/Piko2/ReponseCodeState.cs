/*
 * Routes messages either to a short popup or to a log file: Info and InfoFormat show a
 * UIMessageTip for 700 ms, while Error and ErrorFormat append a timestamped line to error.log.
 * GetInstance returns null until CreateInstance runs, and again after Dispose.
 */
using Sunny.UI;
using System;
using System.IO;
using System.Windows.Forms;

namespace Piko2
{
    public sealed class ReponseCodeState : IDisposable
    {
        private static ReponseCodeState instance;
        private bool disposed;

        /// <summary>
        /// Protected in a sealed class, so instances come only from CreateInstance.
        /// </summary>
        protected ReponseCodeState()
        {
        }
        public static ReponseCodeState GetInstance()
        {
            return instance;
        }
        public static void CreateInstance()
        {
            // Replaces any existing instance without disposing it.
            instance = new ReponseCodeState();
        }
        public void InfoFormat(String format, Object[] args)
        {
            ShowTip(string.Format(format, args));
        }
        public void Info(String message)
        {
            ShowTip(message);
        }
        public void ErrorFormat(String format, Object[] args)
        {
            WriteErrorLog(string.Format(format, args));
        }
        public void Error(String message)
        {
            WriteErrorLog(message);
        }
        public void ShowTip(String message)
        {
            UIMessageTip.Show(message, delay: 700);
        }
        public void WriteErrorLog(String message)
        {
            try
            {
                // The path is relative to the working directory and opened in append mode; any
                // exception is caught, so a write failure never reaches the caller.
                using (var writer = new StreamWriter(@".\error.log", true))
                {
                    writer.WriteLine(DateTime.Now.ToString("yyyyMMdd-HH:mm:ss") + " error:" + message);
                    writer.Flush();
                }
            }
            catch (Exception)
            {
            }
        }
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            ReponseCodeState.instance = null;
        }
    }
}
