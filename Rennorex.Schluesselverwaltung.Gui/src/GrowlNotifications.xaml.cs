using System;
using System.Windows;
using System.Windows.Threading;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Fenster am Rand des Arbeitsbereichs, das Benachrichtigungen (Fehler, Termine) untereinander
    /// zeigt, bis der Benutzer sie schließt oder nach zehn Sekunden. The timeout also closes them
    /// while a modal window (the main window is shown modally) keeps this window disabled.
    /// </summary>
    public partial class GrowlNotifications
    {
        private readonly Notifications notifications = new Notifications();
        private int naechsteId;

        public GrowlNotifications()
        {
            this.InitializeComponent();
            this.NotificationsControl.ItemsSource = this.notifications;
        }

        public void AddNotification(MyNotification notification)
        {
            // Errors of the business layer may be reported from its worker threads.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => this.AddNotification(notification));
                return;
            }

            notification.Id = this.naechsteId++;
            this.notifications.Add(notification);
            this.Show();
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(10) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                this.Entfernen(notification);
            };
            timer.Start();
        }

        private void Schliessen_Click(object sender, RoutedEventArgs e)
        {
            this.Entfernen((MyNotification)((FrameworkElement)sender).Tag);
        }

        private void Entfernen(MyNotification notification)
        {
            this.notifications.Remove(notification);
            if (this.notifications.Count == 0)
            {
                this.Hide();
            }
        }
    }
}
