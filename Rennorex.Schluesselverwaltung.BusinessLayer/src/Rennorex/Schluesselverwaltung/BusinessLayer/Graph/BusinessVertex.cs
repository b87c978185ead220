using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.BusinessLayer.Graph
{
    /// <summary>
    /// Graph vertex for one entity, identified by the entity's Id.
    /// </summary>
    public class BusinessVertex
    {
        public BusinessVertex(KeyCompound element)
        {
            Id = element.Id;
            Element = element;
        }

        public string Id { get; }

        /// <summary>
        /// The entity itself, so the overview can show its name.
        /// </summary>
        public KeyCompound Element { get; }
    }
}
