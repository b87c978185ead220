/*
 * Holds a result flag and one graph object stored by SetGraphs and read back through OwnGraph,
 * which stays null until SetGraphs runs.
 */
using System.Windows;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class UebersichtTask
    {
        private object myGraph;
        private bool myResult;

        public UebersichtTask()
        {

        }
        public object OwnGraph => myGraph;
        public bool Result
        {
            get => myResult;
            set => myResult = value;
        }
        public void SetGraphs(object graph)
        {

            myGraph = graph;
        }


    }
}
