/*
 * Describes a user for the mobile side together with the profile-and-company pairs assigned to
 * that user. Both classes set every string to empty in their constructors, and the user starts
 * with an empty profile sequence. A new instance therefore returns no null from these properties
 * unless a caller assigns one. Unlike the other mobile DTOs here, none of these properties carries
 * a DataMember attribute.
 */
using System.Collections.Generic;
using Enumerable = System.Linq.Enumerable;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class UsuarioMobileDto2 : EntityMobileDto
    {
        #region Propertys

        public bool IsAdministrador { get; set; }

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public string Senha
        {
            get { return senha; }
            set { senha = value; }
        }

        public string AcessoAlternativo
        {
            get { return acesso_alternativo; }
            set { acesso_alternativo = value; }
        }

        public string PessoaRereferencia
        {
            get { return pessoa_referencia; }
            set { pessoa_referencia = value; }
        }

        /// <summary>
        /// LimiteDesconto and IsAdministrador are plain auto-properties that start at 0 and false,
        /// and nothing here bounds the limit.
        /// </summary>
        public decimal LimiteDesconto { get; set; }

        public IEnumerable<PerfilEmpresaMobileDto2> Perfis
        {
            get { return perfis; }
            set { perfis = value; }
        }

        #endregion

        #region Ctor

        public UsuarioMobileDto2()
        {
            nome = string.Empty;
            senha = string.Empty;
            acesso_alternativo = string.Empty;
            pessoa_referencia = string.Empty;
            // Enumerable.Empty gives a zero-length sequence, so enumerating Perfis on a new user
            // yields nothing rather than throwing.
            perfis = Enumerable.Empty<PerfilEmpresaMobileDto2>();
        }

        #endregion

        #region Private

        private string nome;

        private string senha;

        private string acesso_alternativo;

        private string pessoa_referencia;

        private IEnumerable<PerfilEmpresaMobileDto2> perfis;

        #endregion
    }

    /// <summary>
    /// Pairs one profile reference with one company reference, and each entry in a user's Perfis is
    /// one such pair.
    /// </summary>
    public class PerfilEmpresaMobileDto2
    {
        #region Propertys

        public string PerfilReferencia
        {
            get { return perfil_referencia; }
            set { perfil_referencia = value; }
        }

        public string EmpresaReferencia
        {
            get { return empresa_referencia; }
            set { empresa_referencia = value; }
        }

        #endregion

        #region Ctor

        public PerfilEmpresaMobileDto2()
        {
            perfil_referencia = string.Empty;
            empresa_referencia = string.Empty;
        }

        #endregion

        #region Private

        private string perfil_referencia;

        private string empresa_referencia;

        #endregion
    }
}
