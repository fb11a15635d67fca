/*
 * Defines a status record with a code, a description, a colour, a default flag and optional
 * WhatsApp message settings. The constructor checks that the description and colour are not empty
 * and assigns every field. It then passes the description's whitespace-separated words to
 * AdicionarInformacaoPesquisa. The code is not checked and can be replaced later through
 * SetarCodigo.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.StatusDavOsCadastros
{
    [CollectionName("StatusDavOsCadastros")]
    public class StatusDavOsCadastro : Entity
    {
        public StatusDavOsCadastro(int codigo, string descricao, string cor,
                                   bool padrao, bool ativo = true,
                                   TimeSpan versao = new TimeSpan(),
                                   ObjectId id = new ObjectId(),
                                   string modeloMensagemWhatsAppReferencia = null,
                                   string descricaoModeloMensagemWhatsApp = null,
                                   bool enviarImpressoWhatsApp = false)
                                   : base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido,
                "Descricao",
                GetType().Name));

            // Cor gets the same non-empty check as Descricao. The three WhatsApp arguments are
            // optional, are stored as given, and default to null, null and false.
            AssertionConcern.AssertArgumentLength(cor, 1, int.MaxValue,
                string.Format(Messages.exception_Invalido, "Cor",
                GetType().Name));

            Codigo = codigo;
            Descricao = descricao;
            Cor = cor;
            Padrao = padrao;
            ModeloMensagemWhatsAppReferencia = modeloMensagemWhatsAppReferencia;
            DescricaoModeloMensagemWhatsApp = descricaoModeloMensagemWhatsApp;
            EnviarImpressoWhatsApp = enviarImpressoWhatsApp;

            // Only the description supplies the search words; Cor and Codigo are not added.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        /// <summary>
        /// Codigo is the one property in this entity tagged with UniqueProperty.
        /// </summary>
        [UniqueProperty(nameof(Codigo))]
        public virtual int Codigo { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual string Cor { get; protected set; }

        public virtual bool Padrao { get; protected set; }

        public virtual string ModeloMensagemWhatsAppReferencia { get; protected set; }

        public virtual string DescricaoModeloMensagemWhatsApp { get; protected set; }

        public virtual bool EnviarImpressoWhatsApp { get; protected set; }

        /// <summary>
        /// Replaces the code after construction; no argument check runs here.
        /// </summary>
        public virtual void SetarCodigo(int codigo)
        {
            Codigo = codigo;
        }

        /// <summary>
        /// Sets nothing and runs no validation, so the text properties stay null and Codigo stays
        /// zero.
        /// </summary>
        public StatusDavOsCadastro() { }
    }
}
