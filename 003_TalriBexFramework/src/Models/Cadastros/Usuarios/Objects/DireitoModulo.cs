/*
 * Turns a sequence of right-and-flag pairs into the list of rights a module grants.
 */
using TalriBex.Framework.Models.Enums.Usuarios;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    public class DireitoModulo
    {
        public List<Direito> Direitos { get; }

        public DireitoModulo(IEnumerable<KeyValuePair<TipoDireito, bool>> direitos)
        {
            Direitos = new List<Direito>();
            SetarDireitos(direitos);
        }

        void SetarDireitos(IEnumerable<KeyValuePair<TipoDireito, bool>> direitos)
        {
            foreach (var direito in direitos)
            {
                // Key is a TipoDireito, which the Direito operator converts implicitly. Pairs
                // whose Value is false are dropped, so Direitos keeps only granted rights, in
                // input order and with duplicates kept.
                AdicionarDireito(direito.Key, direito.Value);
            }
        }

        void AdicionarDireito(Direito direito, bool permite = true)
        {
            if (permite)
                Direitos.Add(direito);
        }
    }
}
