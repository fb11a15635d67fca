/*
 * Wraps a Suframa number as a Documento. Any string converts implicitly into a new Suframa, and
 * SuframaNull is built from an empty string.
 */
namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class SuframaNull : Suframa
    {
        public SuframaNull() : base(string.Empty) { }
    }

    public class Suframa : Documento
    {
        public Suframa(string numero) : base(numero) { }

        public static implicit operator Suframa(string suframa)
        {
            return new Suframa(suframa);
        }
    }
}
