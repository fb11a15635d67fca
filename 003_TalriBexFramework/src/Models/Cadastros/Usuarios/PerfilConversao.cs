/*
 * Collects a profile for conversion. SetarPerfil fills the id, description and owning user id.
 * Each SetarRestricao call turns a module code and its named right flags into a Restricao, which
 * is appended to Restricoes.
 */
using TalriBex.Framework.Models.Cadastros.Usuarios.Objects;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.Usuarios
{
    public class PerfilConversao
    {
        public int Id { private set; get; }
        public string Descricao { private set; get; }
        public int IdUsuario { private set; get; }
        public IList<Restricao> Restricoes { private set; get; }

        public PerfilConversao()
        {
            Restricoes = new List<Restricao>();
        }

        public void SetarPerfil(int id, string descricao, int idUsuario)
        {
            Id = id;
            Descricao = descricao;
            IdUsuario = idUsuario;
        }

        /// <summary>
        /// Calls are not merged by module, so calling twice with the same codigoModulo adds a
        /// second Restricao instead of replacing the first.
        /// </summary>
        public void SetarRestricao(int codigoModulo, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            var restricao = new Restricao(codigoModulo);
            restricao.CriarDireitos(direitos);
            AdicionarRestricao(restricao);
        }

        void AdicionarRestricao(Restricao restricao)
        {
            Restricoes.Add(restricao);
        }
    }
}
