/*
 * Wraps one TipoDireito value. The implicit conversion creates a new Direito each time a
 * TipoDireito is used where a Direito is expected.
 */
using TalriBex.Framework.Models.Enums.Usuarios;

namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    public class Direito
    {
        public TipoDireito TipoDireito { get; private set; }

        public Direito(TipoDireito tipoDireito)
        {
            TipoDireito = tipoDireito;
        }

        public static implicit operator Direito(TipoDireito direito)
        {
            return new Direito(direito);
        }
    }
}
