/*
 * A bindable notification item with message, id, image URL, title and background color, plus
 * Notifications, an observable collection of them for a list in the UI. The string and id setters
 * raise PropertyChanged only when the value really changes, while BackColor raises it on every
 * set. The constructor gives each new item a default background parsed from a hex color string.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class MyNotification : INotifyPropertyChanged
    {
        string message;
        public string Message
        {
            get => message;
            set
            {
                // Setting the same value again raises no change event.
                if (message == value) return;
                message = value;
                OnPropertyChanged("Message");
            }
        }

        int id;
        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                OnPropertyChanged("Id");
            }
        }

        string imageUrl;
        public string ImageUrl
        {
            get => imageUrl;
            set
            {
                if (imageUrl == value) return;
                imageUrl = value;
                OnPropertyChanged("ImageUrl");
            }
        }

        string title;
        public string Title
        {
            get => title;
            set
            {
                if (title == value) return;
                title = value;
                OnPropertyChanged("Title");
            }
        }

        private Color myBackcolor;

        public Color BackColor
        {
            get => this.myBackcolor;
            set
            {
                // Unlike the other properties, this setter raises PropertyChanged even when the
                // color is unchanged.
                this.myBackcolor = value;
                this.OnPropertyChanged("BackColor");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Parses a color text such as "#AARRGGBB" or a named color through WPF's ColorConverter;
        /// text that cannot be parsed throws.
        /// </summary>
        public static Color ConvertColor(string color)
        {
            Color actual = (Color)ColorConverter.ConvertFromString(color);
            return actual;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MyNotification()
        {
            this.BackColor = ConvertColor("#FFE49D8E");
        }
    }

    public class Notifications : ObservableCollection<MyNotification>
    {
        public Notifications() : base()
        {

        }
    }
}
