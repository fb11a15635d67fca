/*
 * Permissao ties one Modulo and an int restriction value to a user id, and PermissaoModulo groups
 * a Modulo with its per-user restriction list.
 */
using System.Collections.Generic;
using TalriBex.ServiceG5.Types;
using TalriBex.ServiceG5.Objects.Pessoas;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Permissao
    {
        public int Id { get; set; }

        public Modulo Modulo { get; set; }

        public int Restricao { get; set; }

        public int UsuarioId { get; set; }
    }

    public class PermissaoModulo
    {
        /// <summary>
        /// Both values are fixed here, and the private setters keep them read-only to callers; the
        /// list passed in is stored as given, not copied.
        /// </summary>
        public PermissaoModulo(Modulo modulo, IList<RestricoesPorUsuario> restricoes)
        {
            this.Modulo = modulo;
            this.Restricoes = restricoes;
        }
        public Modulo Modulo { get; private set; }

        public IList<RestricoesPorUsuario> Restricoes { get; private set; }
    }
}
