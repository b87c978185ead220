/*
 * Declares three shared routed commands for statistics totals, covering records, keys and
 * cylinders. Each command is stored once in a static field and returned by its property.
 */
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public static class CommandLibraryStatistik
    {
        #region SummeDatensaetze
        /// <summary>
        /// Text and Name are identical, so a MenuItem without its own Header shows the literal
        /// string StatistikSummeDatensaetze.
        /// </summary>
        public static RoutedUICommand StatistikSummeDatensaetze => MyStatistikSummeDatensaetze;

        // Create the commands
        private static readonly RoutedUICommand MyStatistikSummeDatensaetze = new RoutedUICommand("StatistikSummeDatensaetze", "StatistikSummeDatensaetze", typeof(CommandLibraryStatistik));

        #endregion

        #region SummeSchlüssel

        public static RoutedUICommand StatistikSummeSchluessel => MyStatistikSummeSchluessel;

        // Create the commands
        private static readonly RoutedUICommand MyStatistikSummeSchluessel = new RoutedUICommand("StatistikSummeSchluessel", "StatistikSummeSchluessel", typeof(CommandLibraryStatistik));
        #endregion

        #region SummeZylinder
        public static RoutedUICommand StatistikSummeZylinder => MyStatistikSummeZylinder;

        // Create the commands
        private static readonly RoutedUICommand MyStatistikSummeZylinder = new RoutedUICommand("StatistikSummeZylinder", "StatistikSummeZylinder", typeof(CommandLibraryStatistik));
        #endregion


    }
}
