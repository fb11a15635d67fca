using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Model
{
    /// <summary>
    /// Colour of a screen or tile, given by its code such as "#222222".
    /// </summary>
    public class Cor : ICor
    {
        public Cor(string codigo)
        {
            Codigo = codigo;
        }

        public string Codigo { get; }
    }
}
