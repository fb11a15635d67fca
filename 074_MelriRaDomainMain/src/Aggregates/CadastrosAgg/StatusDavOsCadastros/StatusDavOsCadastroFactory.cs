/*
 * Fluent builder for StatusDavOsCadastro. Each Setar method stores one value in a private field
 * and returns the same factory, so calls chain in any order and the last call for a field wins.
 * Criar hands all stored values, plus the inherited Ativo, Versao and Id, to the entity
 * constructor, which performs the validation.
 */
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.StatusDavOsCadastros
{
    public class StatusDavOsCadastroFactory : FactoryEntityBase<StatusDavOsCadastroFactory>
    {
        /// <summary>
        /// Fields that are never set keep C# defaults: codigo is 0, padrao and
        /// enviarImpressoWhatsApp are false, and the strings are null. An unset descricao or cor
        /// therefore reaches the constructor's length checks.
        /// </summary>
        private int codigo;
        private string descricao;
        private string cor;
        private bool padrao;
        private string modeloMensagemWhatsAppReferencia;
        private string descricaoModeloMensagemWhatsApp;
        private bool enviarImpressoWhatsApp;

        public virtual StatusDavOsCadastroFactory SetarCodigo(int codigo)
        {
            this.codigo = codigo;
            return this;
        }

        public virtual StatusDavOsCadastroFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        public virtual StatusDavOsCadastroFactory SetarCor(string cor)
        {
            this.cor = cor;
            return this;
        }

        public virtual StatusDavOsCadastroFactory SetarPadrao(bool padrao)
        {
            this.padrao = padrao;
            return this;
        }

        public virtual StatusDavOsCadastroFactory SetarModeloMensagemWhatsAppReferencia(string modeloMensagemWhatsAppReferencia)
        {
            this.modeloMensagemWhatsAppReferencia = modeloMensagemWhatsAppReferencia;
            return this;
        }

        public virtual StatusDavOsCadastroFactory SetarDescricaoModeloMensagemWhatsApp(string descricaoModeloMensagemWhatsApp)
        {
            this.descricaoModeloMensagemWhatsApp = descricaoModeloMensagemWhatsApp;
            return this;
        }

        public virtual StatusDavOsCadastroFactory SetarEnviarImpressoWhatsApp(bool enviarImpressoWhatsApp)
        {
            this.enviarImpressoWhatsApp = enviarImpressoWhatsApp;
            return this;
        }

        /// <summary>
        /// Arguments are positional. Ativo, Versao and Id sit between padrao and the WhatsApp
        /// values because that is where the constructor declares them. Each call builds a new
        /// entity from the current field values, so the factory can be reused.
        /// </summary>
        public virtual StatusDavOsCadastro Criar()
        {
            var statusDavOsCadastro = new StatusDavOsCadastro(this.codigo, this.descricao, this.cor,
                                          this.padrao, this.Ativo, this.Versao, this.Id,
                                          this.modeloMensagemWhatsAppReferencia,
                                          this.descricaoModeloMensagemWhatsApp,
                                          this.enviarImpressoWhatsApp);

            return statusDavOsCadastro;
        }
    }
}
