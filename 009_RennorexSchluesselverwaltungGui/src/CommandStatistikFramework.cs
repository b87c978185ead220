namespace Rennorex.Schluesselverwaltung.Gui {
    /// <summary>
    /// Only creates its FunktionenStatistik instance. No command bindings are registered here.
    /// </summary>
    public class CommandStatistikFramework {
        public CommandStatistikFramework() {
            statistik = new FunktionenStatistik();
        }

        private FunktionenStatistik statistik;
    }
}
