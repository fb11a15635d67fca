/*
 * Builds a user for conversion. SetarUsuario stores the id, name, alternate access and password,
 * then fills Perfil and Pessoa from the InformacaoPropriedade lookups. The defaults of empty
 * strings, PerfilNull and PessoaNull stay in place whenever a step finds nothing to set.
 * UsuarioValido then checks whether Perfil is still a PerfilNull.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Cadastros.Usuarios.Objects;
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.Usuarios
{
    public class UsuarioConversao
    {
        public int Id { get; set; }
        public string Nome { private set; get; } = string.Empty;
        public string AcessoAlternativo { private set; get; } = string.Empty;
        public string Senha { private set; get; } = string.Empty;
        public Perfil Perfil { set; get; } = new PerfilNull();
        public Pessoa Pessoa { private set; get; } = new PessoaNull();

        public void SetarUsuario(int id, string nome, string acessoAlternativo, string senha, int idPessoa)
        {
            Id = id;
            SetarNome(nome);
            SetarAcessoAlternativo(acessoAlternativo);
            SetarSenha(senha);
            // The profile lookup is keyed by the user id passed in, not by a profile id.
            SetarPerfil(id);
            SetarPessoa(idPessoa);
        }

        void SetarNome(string nome)
        {
            Nome = nome;
        }

        void SetarAcessoAlternativo(string acessoAlternativo)
        {
            // When IsNullOrEmpty reports the input as empty, the current value is kept instead of
            // being overwritten. On a fresh instance that value is the empty-string default.
            if (acessoAlternativo.IsNullOrEmpty()) return;

            AcessoAlternativo = acessoAlternativo;
        }

        void SetarSenha(string senha)
        {
            Senha = senha;
        }

        void SetarPerfil(int idUsuario)
        {
            // Only the first profile found under this user id is used. If FirstOrDefault yields
            // null, Perfil keeps its earlier value, which is PerfilNull by default.
            var perfilDb = InformacaoPropriedade.Perfis[idUsuario].FirstOrDefault();
            if (perfilDb.IsNull())
                return;

            Perfil = new Perfil(perfilDb);
        }

        void SetarPessoa(int idPessoa)
        {
            // An id of zero or below skips the lookup, leaving Pessoa as it was. For a positive
            // id, the first entry under that id is wrapped in a new Pessoa.
            if (idPessoa > 0)
                Pessoa = new Pessoa(InformacaoPropriedade.Pessoas[idPessoa].FirstOrDefault());
        }

        public bool UsuarioValido
        {
            // Perfil has a public setter, so this result also reflects any profile assigned from
            // outside SetarUsuario.
            get { return !Perfil.Is<PerfilNull>(); }
        }
    }
}
