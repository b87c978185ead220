using Syncfusion.UI.Xaml.Diagram;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Model
{
    /// <summary>
    /// Diagram node that carries its own identifier and the identifier of its parent.
    /// </summary>
    public class CustomNode : NodeViewModel
    {
        #region Private Fields

        private string _Id;
        private string _ParentId;

        #endregion

        #region Public Properties



        /// <summary>
        /// Gets or sets the unique identifier for the node.
        /// </summary>
        /// <value>The unique identifier for the node.</value>

        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Strings compare by value here, so reassigning an equal string or null raises no
                // notification.
                if (value != _Id)
                {
                    _Id = value;
                    // This literal must equal the property name, or bindings on Id miss the update
                    // after a rename.
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent identifier for the node.
        /// </summary>
        /// <value>The parent identifier for the node.</value>

        public string ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                if (value != _ParentId)
                {
                    _ParentId = value;
                    // Likewise, this literal must stay equal to the property name.
                    OnPropertyChanged("ParentId");
                }
            }
        }


        #endregion
    }
}
