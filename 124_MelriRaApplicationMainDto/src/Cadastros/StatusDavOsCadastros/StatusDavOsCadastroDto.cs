/*
 * Holds a numeric Codigo, descriptive strings and flags, including WhatsApp message settings. Each
 * string starts empty and its setter throws ArgumentNullException on null, while the int and bool
 * members accept any value. ToText reports Descricao, and every member is virtual so
 * StatusDavOsCadastroDtoNull can replace the getters.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros
{
    using System;
    using System.Runtime.Serialization;
    using MelriRa.Application.Main.Dto;

    [KnownType(typeof(StatusDavOsCadastroDtoNull))]
    public class StatusDavOsCadastroDto : EntityDto
    {
        /// <summary>
        /// This auto-property has no range check and defaults to 0, the same value the Null
        /// subclass reports.
        /// </summary>
        public virtual int Codigo { get; set; }

        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get { return this.descricao; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this.descricao = value;
            }
        }

        private string cor = string.Empty;
        public virtual string Cor
        {
            get { return this.cor; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this.cor = value;
            }
        }

        public virtual bool Padrao { get; set; }

        private string modeloMensagemWhatsAppReferencia = string.Empty;
        public virtual string ModeloMensagemWhatsAppReferencia
        {
            get { return this.modeloMensagemWhatsAppReferencia; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this.modeloMensagemWhatsAppReferencia = value;
            }
        }

        private string descricaoModeloMensagemWhatsApp = string.Empty;
        public virtual string DescricaoModeloMensagemWhatsApp
        {
            get { return this.descricaoModeloMensagemWhatsApp; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this.descricaoModeloMensagemWhatsApp = value;
            }
        }

        /// <summary>
        /// Defaults to false. The Null subclass does not override this member or the two WhatsApp
        /// strings, so on that subclass they keep their settable base behavior.
        /// </summary>
        public virtual bool EnviarImpressoWhatsApp { get; set; }

        /// <summary>
        /// ToText reads the virtual Descricao, so on a StatusDavOsCadastroDtoNull it returns the
        /// overridden empty string rather than the stored field.
        /// </summary>
        public override string ToText
        {
            get { return this.Descricao; }
        }
    }
}
