namespace MojeFunkcjeUniwersalneNameSpace
{
    /// <summary>
    /// Funkcje pomocnicze
    /// </summary>
    public class FunkcjeUniwersalne
    {
        public static FunkcjeUniwersalne Instance { get; } = new FunkcjeUniwersalne();

        /// <summary>
        /// Licznik i dopełniony zerami do liczby cyfr total
        /// </summary>
        public string FormatIntCounter(int i, int total)
        {
            return i.ToString().PadLeft(total.ToString().Length, '0');
        }
    }
}
