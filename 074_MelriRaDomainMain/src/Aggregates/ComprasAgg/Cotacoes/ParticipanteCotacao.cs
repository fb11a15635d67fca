/*
 * Models one supplier's part in a price quotation: its supplier, access token, status, send time
 * and the history of its responses. RegistrarResposta appends to the response list and sets the
 * status from that response. RespostaCorrente, the latest response by timestamp, backs Respondeu,
 * DataHoraResposta and ObterPropostaCorrente.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    public class ParticipanteCotacao
    {
        /// <summary>
        /// Holds every response received, in arrival order; all but the current one count as
        /// replaced.
        /// </summary>
        private IList<RespostaCotacao> _respostas;

        public virtual ObjectId Id { get; protected set; }
        public virtual FornecedorCotacao Fornecedor { get; protected set; }
        public virtual TokenAcessoCotacao TokenAcesso { get; protected set; }
        public virtual SituacaoParticipanteCotacao Situacao { get; protected set; }
        public virtual DateTime DataHoraEnvio { get; protected set; }

        public virtual IReadOnlyCollection<RespostaCotacao> Respostas
        {
            get { return _respostas.ToListEmptyWhenNull(); }
            protected set
            {
                // A null value keeps the current list instead of clearing it.
                if (value.IsNull())
                    return;

                _respostas = value.ToListEmptyWhenNull();
            }
        }

        public virtual RespostaCotacao RespostaCorrente
        {
            // Latest response by DataHoraResposta. OrderBy is stable, so among equal timestamps
            // the one added last wins. Null when there are no responses.
            get { return _respostas.OrderBy(x => x.DataHoraResposta).LastOrDefault(); }
        }

        public virtual Boolean Respondeu
        {
            // Needs both the Respondido status and an actual response.
            get { return Situacao == SituacaoParticipanteCotacao.Respondido && RespostaCorrente.IsNotNull(); }
        }

        public virtual DateTime DataHoraResposta
        {
            get { return RespostaCorrente.IsNull() ? default(DateTime) : RespostaCorrente.DataHoraResposta; }
        }

        public virtual Int32 QuantidadeRespostasSubstituidas
        {
            // All responses but the current one: three responses give 2, and an empty list gives
            // 0.
            get { return _respostas.Count <= 0 ? 0 : _respostas.Count - 1; }
        }

        public ParticipanteCotacao()
        {
        }

        public ParticipanteCotacao(FornecedorCotacao fornecedor,
                                   TokenAcessoCotacao tokenAcesso,
                                   SituacaoParticipanteCotacao situacao = SituacaoParticipanteCotacao.Pendente,
                                   DateTime dataHoraEnvio = default(DateTime),
                                   IEnumerable<RespostaCotacao> respostas = null,
                                   ObjectId id = default(ObjectId))
        {
            _respostas = new List<RespostaCotacao>();

            AssertionConcern.AssertArgumentNotNull(fornecedor, "O fornecedor do participante da cotação não foi informado.");
            AssertionConcern.AssertArgumentNotNull(tokenAcesso, "O token de acesso do participante da cotação não foi informado.");

            // A default or empty id gets a fresh ObjectId.
            Id = id.IsDefaultOrEmpty() ? ObjectId.GenerateNewId() : id;
            Fornecedor = fornecedor;
            TokenAcesso = tokenAcesso;
            Situacao = situacao;
            DataHoraEnvio = dataHoraEnvio;
            Respostas = respostas.ToListEmptyWhenNull();
        }

        public virtual void RegistrarEnvio()
        {
            DataHoraEnvio = DateTime.Now;
        }

        public virtual void RegistrarResposta(RespostaCotacao resposta)
        {
            AssertionConcern.AssertArgumentNotNull(resposta, "A resposta do participante não foi informada.");

            // Rejects responses once the access token has expired. Both checks come before the
            // list or status changes.
            AssertionConcern.AssertArgumentFalse(TokenAcesso.EstaExpirado, string.Format("O prazo de resposta de '{0}' está encerrado.", Fornecedor.Nome));

            _respostas.Add(resposta);

            // A response with no available item is recorded as a refusal but still kept in the
            // history.
            Situacao = resposta.PossuiItemDisponivel ? SituacaoParticipanteCotacao.Respondido : SituacaoParticipanteCotacao.RecusaComresposta;
        }

        public virtual void Recusar()
        {
            Situacao = SituacaoParticipanteCotacao.RecusaComresposta;
        }

        public virtual void MarcarSemResposta()
        {
            // Only a participant that has answered keeps its status. Any other, including one that
            // refused, becomes SemResposta.
            if (Respondeu)
                return;

            Situacao = SituacaoParticipanteCotacao.SemResposta;
        }

        public virtual PropostaItem ObterPropostaCorrente(ObjectId itemCotacaoReferencia)
        {
            // Null when there is no response. Otherwise the proposal for the given item comes from
            // the latest response.
            return RespostaCorrente.IsNull() ? null : RespostaCorrente.ObterProposta(itemCotacaoReferencia);
        }
    }
}
