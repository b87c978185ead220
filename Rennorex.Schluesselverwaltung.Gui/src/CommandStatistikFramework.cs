/*
 * Wires three statistics commands, on every window, to one FunktionenStatistik instance: each
 * command's enabled state is read from a flag on that instance, and running the command starts the
 * matching count.
 */
using System.Windows;
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui {
    /// <summary>
    /// Binds the statistics commands to the counts of its FunktionenStatistik instance. A count is
    /// enabled again once its query has finished.
    /// </summary>
    public class CommandStatistikFramework {
        public CommandStatistikFramework() {
            // Created before the bindings are registered, so a CanExecute query arriving right
            // after registration already finds the field set.
            statistik = new FunktionenStatistik();

            // Class-level registration on Window is global and cannot be undone, so each further
            // instance of this class adds another set of handlers to all windows.
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(CommandLibraryStatistik.StatistikSummeDatensaetze, DoStatistikSummeDatensaetze, CanStatistikSummeDatensaetze));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(CommandLibraryStatistik.StatistikSummeSchluessel, DoStatistikSummeSchluessel, CanStatistikSummeSchluessel));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(CommandLibraryStatistik.StatistikSummeZylinder, DoStatistikSummeZylinder, CanStatistikSummeZylinder));
        }

        private FunktionenStatistik statistik;

        /// <summary>
        /// WPF re-reads this whenever it requeries commands, so the button state follows the flag
        /// on the statistics object.
        /// </summary>
        private void CanStatistikSummeDatensaetze(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = statistik.CanSumAllDatasets;

        private void CanStatistikSummeSchluessel(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = statistik.CanSumKeys;

        private void CanStatistikSummeZylinder(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = statistik.CanSumCylinder;

        /// <summary>
        /// Only this count passes an argument; the other two take none.
        /// </summary>
        private void DoStatistikSummeDatensaetze(object sender, ExecutedRoutedEventArgs e) => statistik.CountAllDatasets(true);

        private void DoStatistikSummeSchluessel(object sender, ExecutedRoutedEventArgs e) => statistik.CountAllKeys();

        private void DoStatistikSummeZylinder(object sender, ExecutedRoutedEventArgs e) => statistik.CountAllCylinder();
    }
}
