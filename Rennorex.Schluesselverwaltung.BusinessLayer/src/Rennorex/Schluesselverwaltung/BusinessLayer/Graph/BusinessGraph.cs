/*
 * QuikGraph bidirectional graph of BusinessVertex and BusinessEdge with an extra Title string,
 * which starts empty rather than null. The bool constructor passes on whether parallel edges are
 * allowed.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using QuikGraph;

namespace Rennorex.Schluesselverwaltung.BusinessLayer.Graph
{
    public class BusinessGraph : BidirectionalGraph<BusinessVertex, BusinessEdge>
    {
        private string myTitle;

        public BusinessGraph() : base()
        {
            myTitle = string.Empty;
        }
        public BusinessGraph(bool allowParallelEdges) : base(allowParallelEdges)
        {
            myTitle = string.Empty;
        }

        public string Title
        {
            get
            {
                return myTitle;
            }
            set
            {
                myTitle = value;
            }
        }
    }
}
