/*
 * Named restriction profile with a list of RestricaoPerfil entries; the list is not created here,
 * so it starts null.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class PerfilRestricao
    {
        public int Id { get; set; }

        public string Descricao { get; set; }

        public IList<RestricaoPerfil> Permissoes { get; set; }

    }
}
