namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceProcess;

    /// <summary>
    /// Methoden zur service- und prozessverarbeitung
    /// </summary>
    public class BusinessService
    {
        #region Methoden

        /// <summary>
        /// Dienste-Liste von Windows anzeigen.
        /// </summary>
        public static void ShowDienste()
        {
            // Opens the Windows services console in its own process; the call does not wait for
            // it.
            Process.Start("services.msc");
        }

        /// <summary>
        /// Prüft, ob der MongoDB-Dienst läuft.
        /// </summary>
        /// <returns>True wenn der Dienst läuft; andernfalls false.</returns>
        public bool StartmongoDb()
        {
            // Despite the name, this only checks the service named MongoDB and never starts it.
            return this.IsServiceRunning("MongoDB");
        }

        /// <summary>
        /// Create a directory path if not exist.
        /// </summary>
        /// <param name="path">Pfadangabe.</param>
        private void CreateIfMissing(string path)
        {
            // Create the path if it doesn't exist
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Prüfen ob ein Windows Service gestartet ist.
        /// </summary>
        /// <param name="serviceName">Dienstname.</param>
        /// <returns>True when is running; andernfalls false.</returns>
        private bool IsServiceRunning(string serviceName)
        {
            // The status is read inside try, so an unknown service name or missing rights give
            // false instead of an exception.
            ServiceController sc = new ServiceController(serviceName);
            try
            {
                if (sc.Status == ServiceControllerStatus.Running)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }            
        }

        /// <summary>
        /// Windows Service starten.
        /// </summary>
        /// <param name="serviceName">Dienstname.</param>
        /// <param name="timeoutMilliseconds">Timeout in Millisekunden.</param>
        /// <returns>True wenn Dienst gestartet; andernfalls false.</returns>
        private bool StartService(string serviceName, int timeoutMilliseconds)
        {
            ServiceController service = new ServiceController(serviceName);
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                
                service.Start();
                // Waits at most the timeout; a timeout throws and is caught, so false can also
                // mean the service is still starting.
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                return true;
            }
            catch
            {
                // Every failure, including an already running service, is reported as false.
                return false;
            }
        }

        #endregion // Methoden
    }
}
