using System.Collections.Generic;

namespace MojeFunkcjeUniwersalneNameSpace.Files
{
    /// <summary>
    /// Element drzewa katalogów: katalog albo plik
    /// </summary>
    public interface IPathElement
    {
        /// <summary>
        /// Identyfikator elementu w bazie danych
        /// </summary>
        int Indeks { get; set; }

        /// <summary>
        /// Nazwa elementu (w korzeniu pełna ścieżka katalogu)
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Elementy podrzędne
        /// </summary>
        List<IPathElement> Children { get; }

        /// <summary>
        /// Pełna ścieżka elementu przez jego rodziców
        /// </summary>
        string GetPathFromParent();
    }
}
