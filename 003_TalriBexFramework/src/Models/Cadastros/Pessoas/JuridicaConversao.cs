/*
 * Holds the legal-entity part of a person record: the trade name, the responsible person's name,
 * and the card-administrator and agreement data. The last two start as Null objects and are
 * replaced only by SetarAdministradoraDeCartao and SetarConvenio. PessoaConversao calls those
 * setters only when the matching flag of the TipoCadastroPessoaConversao given to this constructor
 * is true. ValidarPessoasJuridicas then asks whichever object is current to validate itself
 * against that same flag.
 */
using System.Collections.Generic;

using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class JuridicaConversao
    {
        private readonly TipoCadastroPessoaConversao _tipoCadastro;
        public string NomeFantasia { get; private set; } = string.Empty;
        public string NomeResponsavel { get; private set; } = string.Empty;
        public AdministradoraCartao AdministradoraCartao { get; private set; } = new AdministradoraCartaoNull();
        public Convenio Convenio { get; private set; } = new ConvenioNull();

        public JuridicaConversao(TipoCadastroPessoaConversao tipoCadastro)
        {
            _tipoCadastro = tipoCadastro;
        }

        /// <summary>
        /// Does nothing for a non-juridical person. Each validator can reassign tipoCadastro
        /// through ref, and the second one receives it as the first left it, while the Verifica
        /// getters keep reading the instance captured in the constructor.
        /// </summary>
        public void ValidarPessoasJuridicas(bool pessoaJuridica, ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (!pessoaJuridica)
                return;

            AdministradoraCartao.ValidarAdministradoraCartao(VerificaAdministradoraDeCartaoObrigatorio, ref tipoCadastro);

            Convenio.ValidarConvenio(VerificaConvenioObrigatorio, ref tipoCadastro);
        }

        public void SetarJuridica(string nomeFantasia, string nomeResponsavel)
        {
            SetarNomeFantasia(nomeFantasia);
            SetarNomeResponsavel(nomeResponsavel);
        }

        private void SetarNomeFantasia(string nomeFantasia)
        {
            // Passes "Não informado" as the default text for the trade name; the responsible name
            // below gets no such default.
            NomeFantasia = nomeFantasia.ToDefaultString("Não informado");
        }

        private void SetarNomeResponsavel(string nomeResponsavel)
        {
            NomeResponsavel = nomeResponsavel.ToStringEmpty();
        }

        //Verificações para mostrar os campos de Administradora de Cartão da Juridica
        #region Verificações para mostrar os campos de Administradora de Cartão da Juridica

        public bool VerificaAdministradoraDeCartaoObrigatorio
        {
            get { return _tipoCadastro.AdministradoraDeCartao; }
        }

        public void SetarAdministradoraDeCartao(IEnumerable<string> redesAdministradoraDeCartao)
        {
            AdministradoraCartao = new AdministradoraCartao(redes: redesAdministradoraDeCartao);
        }

        #endregion

        //Verificações para mostrar os campos de Convenio da Juridica
        #region Verificações para mostrar os campos de Convenio da Juridica

        public bool VerificaConvenioObrigatorio
        {
            get { return _tipoCadastro.Convenio; }
        }

        public void SetarConvenio(decimal? percentualDescontoConvenio)
        {
            Convenio = new Convenio(percentualDesconto: percentualDescontoConvenio);
        }

        #endregion
    }
}
