/*
 * Holds an e-mail template (description, subject, body and reply-to address) as an entity DTO. The
 * null variant returns empty text for each of these, and for the entity fields it returns
 * inactive, an empty id, the minimum date and a zero version. KnownType lets a data-contract
 * serializer accept the null variant wherever EmailModeloDto is declared.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using NullGuard;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo
{
    [KnownType(typeof(EmailModeloDtoNull))]
    public class EmailModeloDto : EntityDto
    {
        /// <summary>
        /// The backing fields start empty rather than null, so reading a fresh instance gives ""
        /// for each text.
        /// </summary>
        private string descricao = string.Empty;
        private string assunto = string.Empty;
        private string corpo = string.Empty;
        private string emailParaResposta = string.Empty;

        public virtual string Descricao
        {
            get => this.descricao;
            set => this.descricao = value;
        }

        public virtual string Assunto
        {
            get => this.assunto;
            set => this.assunto = value;
        }

        public virtual string Corpo
        {
            get => this.corpo;
            set => this.corpo = value;
        }

        public virtual string EmailParaResposta
        {
            get => this.emailParaResposta;
            set => this.emailParaResposta = value;
        }      

        #region Overrides of EntityDto

        /// <summary>
        /// ToText shows only the description, so a template without one displays as an empty
        /// string.
        /// </summary>
        public override string ToText => Descricao;

        #endregion
    }

    public class EmailModeloDtoNull : EmailModeloDto
    {
        #region Overrides of EmailModeloDto

        /// <summary>
        /// Only getters are overridden. A set still runs the base setter and stores into the
        /// backing field, but reads here keep returning empty.
        /// </summary>
        public override string Descricao => string.Empty;

        public override string Assunto => string.Empty;

        public override string Corpo => string.Empty;

        public override string EmailParaResposta => string.Empty;

        #endregion

        #region Overrides of EntityDto

        public override bool Ativo => false;
        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;
        #endregion
    }
}
