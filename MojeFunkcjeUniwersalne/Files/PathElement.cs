using System.Collections.Generic;

namespace MojeFunkcjeUniwersalneNameSpace.Files
{
    /// <summary>
    /// Katalog drzewa (i podstawa elementu pliku)
    /// </summary>
    public class PathElement : IPathElement
    {
        public int Indeks { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Katalog nadrzędny, null w korzeniu
        /// </summary>
        public IPathElement Parent { get; set; }

        public List<IPathElement> Children { get; } = new List<IPathElement>();

        public string GetPathFromParent()
        {
            return Parent == null ? Name : System.IO.Path.Combine(Parent.GetPathFromParent(), Name);
        }
    }
}
