/*
 * Event arguments that carry one arbitrary object as Content, set through the constructor or later
 * through the property.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class DragDropEventArgs : EventArgs
    {
        private object myContent;

        /// <summary>
        /// Leaves Content null.
        /// </summary>
        public DragDropEventArgs()
        {
            // Empty.
        }

        public DragDropEventArgs(object content)
        {
            myContent = content;
        }

        public object Content
        {
            get { return myContent; }
            set { myContent = value; }
        }
    }
}
