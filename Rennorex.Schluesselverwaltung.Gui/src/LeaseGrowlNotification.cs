namespace Rennorex.Schluesselverwaltung.Gui
{
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    /// <summary>
    /// Growlnotification für sich auflösendes zukünftige termine.
    /// </summary>
    public class LeaseGrowlNotification
    {
        #region Private Fields

        /// <summary>
        /// Abstand vom oberen Rand des Arbeitsbereichs.
        /// </summary>
        private const double topOffset = 20d;

        /// <summary>
        /// Abstand vom rechten Rand des Arbeitsbereichs.
        /// </summary>
        private const double leftOffset = 420d;

        private readonly GrowlNotifications growlNotifications = new GrowlNotifications();

        /// <summary>
        /// wether an audible tone should be played when the message pop-up.
        /// </summary>
        private bool myDoAudio;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LeaseGrowlNotification"/> class.
        /// </summary>
        /// <param name="doAudio">signal ob ein ton abgspielt werden soll.</param>
        public LeaseGrowlNotification(bool doAudio)
        {
            // Positions the pop-up near the top-right corner of the work area, so the taskbar is
            // excluded; with a 1920-wide work area starting at 0 the left edge lands at 1500.
            this.growlNotifications.Top = System.Windows.SystemParameters.WorkArea.Top + topOffset;
            // The 420 offset assumes the notification window is no wider than that, otherwise it
            // runs past the right edge.
            this.growlNotifications.Left = System.Windows.SystemParameters.WorkArea.Left + System.Windows.SystemParameters.WorkArea.Width - leftOffset;

            this.myDoAudio = doAudio;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Initate a outlook reminder style notifiction.
        /// </summary>
        /// <param name="count">Anzahl für überschreitung</param>
        public void ShowAppointmentNotification(int count)
        {
            // Zero or negative counts show nothing and play no sound.
            if (count <= 0)
            {
                return;
            }

            string title = "fdfdsfdsfsd";
            string message = "ertretderhdfghfdghjhgdfjhgj";
            string sound = "fdgfdsgfd";
            // The singular message stays as set; only counts above one take the formatted text
            // with the count as argument 0.
            if (count > 1)
            {
                message = string.Format(System.Globalization.CultureInfo.CurrentCulture, "fdsfdsfds", count);
            }

            // A fixed reddish background marks reminders apart from other notifications.
            Color color = MyNotification.ConvertColor("#FFFA5858");
            this.growlNotifications.AddNotification(new MyNotification
            {
                Title = title,
                ImageUrl = "Images/reminder80.png",
                Message = message,
                BackColor = color
            });

            // Runs after the notification is queued, so a failing sound call could not stop the
            // pop-up from showing.
            this.PlayAudioFile(sound);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Tonausgabe zur Benachrichtigung; derzeit ohne Wirkung.
        /// </summary>
        /// <param name="soundid">eindeutige text für die übersetzung.</param>
        private void PlayAudioFile(string soundid)
        {
        }

        #endregion Private Methods
    }
}
