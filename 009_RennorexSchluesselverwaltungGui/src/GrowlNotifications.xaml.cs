using System.Windows;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Fenster am Rand des Arbeitsbereichs, das Benachrichtigungen (Fehler, Termine) untereinander
    /// zeigt, bis der Benutzer sie schließt.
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
            notification.Id = this.naechsteId++;
            this.notifications.Add(notification);
            this.Show();
        }

        private void Schliessen_Click(object sender, RoutedEventArgs e)
        {
            this.notifications.Remove((MyNotification)((FrameworkElement)sender).Tag);
            if (this.notifications.Count == 0)
            {
                this.Hide();
            }
        }
    }
}
