/*
 * Tracks one Farmácia Popular request through authorization, confirmation, receipt and reversal,
 * and stores it in the "FarmaciasPopulares" collection. Each Adicionar* method stores a returned
 * response, replaces the search words of the old Situacao with those of the new message, and
 * copies the response's code into CodigoSituacao. Each Gerar* method builds the next outgoing
 * object from data saved by earlier steps, so the calls must follow that order. Medicamentos and
 * ValorSubsidioMs are recomputed on every read from the latest stage reached.
 */
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares
{
    [CollectionNameAttribute("FarmaciasPopulares")]
    public class FarmaciaPopular : EntityVersao, IEntityEmpresa
    {
        /// <summary>
        /// Indexes the patient CPF and prescriber CRM as search terms and starts Situacao at
        /// "Aguardando", so the first Split in an Adicionar* method has a string to work on.
        /// </summary>
        public FarmaciaPopular(Solicitacao solicitacao, ObjectId empresaReferencia, ObjectId usuarioReferencia, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(versao, id)
        {
            Solicitacao = solicitacao;
            EmpresaReferencia = empresaReferencia;
            UsuarioReferencia = usuarioReferencia;

            AdicionarInformacaoPesquisa(solicitacao.PacienteCpf);
            AdicionarInformacaoPesquisa(solicitacao.PrescritorCrm);

            Situacao = "Aguardando";
        }

        /// <summary>
        /// Leaves every property at its default; the Adicionar* methods call Split on Situacao, so
        /// it must be set before they run.
        /// </summary>
        public FarmaciaPopular()
        {
        }

        public virtual Solicitacao Solicitacao { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual ObjectId UsuarioReferencia { get; protected set; }
        public virtual Autorizacao Autorizacao { get; protected set; }

        public virtual Confirmacao Confirmacao { get; protected set; }
        public virtual ConfirmacaoAutorizacao ConfirmacaoAutorizacao { get; protected set; }

        public virtual Recebimento Recebimento { get; protected set; }
        public virtual ConfirmacaoRecebimento ConfirmacaoRecebimento { get; protected set; }
        public virtual Estorno Estorno { get; protected set; }
        public virtual ConfirmacaoEstorno ConfirmacaoEstorno { get; protected set; }
        public virtual string Situacao { get; protected set; }
        public virtual string CodigoSituacao { get; protected set; }
        public virtual IEnumerable<Medicamento> Medicamentos => ObterMedicamentos();

        /// <summary>
        /// Chooses the latest stage: a reversal confirmed with "00E" comes first, then any stored
        /// authorization, and otherwise the requested list, which becomes empty when null. Both
        /// filters receive the Solicitacao.
        /// </summary>
        private IEnumerable<Medicamento> ObterMedicamentos()
        {
            if (EstornoConfirmado)
                return ConfirmacaoEstorno.ObterMedicamentosEstornados(Solicitacao);

            if (HelperObject.IsNotNull(Autorizacao))
                return Autorizacao.ObterMedicamentosAutorizados(Solicitacao);

            return HelperIEnumerable.ToListEmptyWhenNull(Solicitacao.Medicamentos);
        }

        public virtual FarmaciaPopular AdicionarAutorizacao(Autorizacao autorizacao)
        {
            Autorizacao = autorizacao;

            // Split with no arguments splits on whitespace, so each word of the previous status
            // message is removed from the search terms before the new message's words are added.
            RemoverInformacaoPesquisa(Situacao.Split());

            Situacao = Autorizacao.DescricaoMensagem;
            AdicionarInformacaoPesquisa(Situacao.Split());

            CodigoSituacao = Autorizacao.AutorizacaoSolicitacao;

            // The person's name is indexed word by word; when there is no name, ?. passes null on.
            AdicionarInformacaoPesquisa(autorizacao.NomePessoa?.Split());
            AdicionarInformacaoPesquisa(autorizacao.NumeroAutorizacao);

            return this;
        }

        //AUTORIZACAO
        public virtual Confirmacao GerarConfirmacao(long numero)
        {
            // Dereferences Autorizacao, so AdicionarAutorizacao must run first; numero becomes a
            // string through ToStringOrEmpty.
            Confirmacao = new Confirmacao(Solicitacao.Codigo, Autorizacao.NumeroAutorizacao, numero.ToStringOrEmpty());
            return Confirmacao;
        }

        public virtual FarmaciaPopular AdicionarConfirmacaoAutorizacao(ConfirmacaoAutorizacao confirmacaoAutorizacao)
        {
            ConfirmacaoAutorizacao = confirmacaoAutorizacao;

            RemoverInformacaoPesquisa(Situacao.Split());

            Situacao = ConfirmacaoAutorizacao.DescricaoMensagemErro;
            AdicionarInformacaoPesquisa(Situacao.Split());

            CodigoSituacao = ConfirmacaoAutorizacao.AutorizacaoSolicitacao;

            return this;
        }

        /// <summary>
        /// Receipt is allowed only for the exact code "00A"; needs AdicionarConfirmacaoAutorizacao
        /// to have run.
        /// </summary>
        public virtual bool PodeConfirmarRecebimento()
        {
            return ConfirmacaoAutorizacao.AutorizacaoSolicitacao.Equals("00A");
        }

        //Recebimento
        public virtual Recebimento GerarRecebimento()
        {
            // Uses the medicines from the authorization confirmation, the authorization number and
            // the fiscal coupon from GerarConfirmacao, so all three earlier steps must have run.
            Recebimento = new Recebimento(ConfirmacaoAutorizacao.Medicamentos, Autorizacao.NumeroAutorizacao, Confirmacao.CupomFiscal);
            return Recebimento;
        }

        public virtual FarmaciaPopular AdicionarConfirmacaoRecebimento(ConfirmacaoRecebimento confirmacaoRecebimento)
        {
            ConfirmacaoRecebimento = confirmacaoRecebimento;

            RemoverInformacaoPesquisa(Situacao.Split());

            Situacao = ConfirmacaoRecebimento.MensagemRetorno;
            AdicionarInformacaoPesquisa(Situacao.Split());

            CodigoSituacao = ConfirmacaoRecebimento.CodigoRetorno;

            return this;
        }

        /// <summary>
        /// True only for the code "00R"; ConfirmacaoRecebimento must already be set.
        /// </summary>
        public virtual bool RecebimentoConfirmado => ConfirmacaoRecebimento.CodigoRetorno.Equals("00R");

        //Estorno
        public virtual Estorno GerarEstorno()
        {
            // Reverses the medicines and authorization returned in the receipt confirmation, with
            // the company CNPJ from the request.
            Estorno = new Estorno(ConfirmacaoRecebimento.Medicamentos, ConfirmacaoRecebimento.Autorizacao, Solicitacao.EmpresaCnpj);
            return Estorno;
        }

        public virtual FarmaciaPopular AdicionarConfirmacaoEstorno(ConfirmacaoEstorno confirmacaoEstorno)
        {
            ConfirmacaoEstorno = confirmacaoEstorno;

            RemoverInformacaoPesquisa(Situacao.Split());

            Situacao = confirmacaoEstorno.DescricaoMensagemErro;
            AdicionarInformacaoPesquisa(Situacao.Split());

            CodigoSituacao = confirmacaoEstorno.SituacaoEstorno;

            return this;
        }

        /// <summary>
        /// The null check lets ObterMedicamentos read this before any reversal has been recorded.
        /// </summary>
        public virtual bool EstornoConfirmado => ConfirmacaoEstorno != null && ConfirmacaoEstorno.SituacaoEstorno.Equals("00E");

        public virtual bool ParcelaGerada { get; protected set; }

        /// <summary>
        /// Follows the same stage choice as Medicamentos. For example, two authorized items at 3.50
        /// and 6.50 give 10.00, even if the request listed more items.
        /// </summary>
        public virtual decimal ValorSubsidioMs => Medicamentos.Sum(x => x.ValorPrecoSubsidiadoMs);

        /// <summary>
        /// Only sets the flag to true; nothing shown here clears it.
        /// </summary>
        public virtual FarmaciaPopular SetarParcelaGerada()
        {
            ParcelaGerada = true;
            return this;
        }
    }
}
