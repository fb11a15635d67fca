/*
 * Groups one participant, its response and its item proposal with a comparable cost and the cost
 * parcels behind it, so candidates can be compared during quotation scoring. Values are set
 * through the constructor and can afterwards change only from derived types. The delivery term
 * comes from the proposal, falling back to the response.
 */
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.CotacoesSer
{
    /// <summary>
    /// Candidato da apuração de cotação.
    /// Carrega as parcelas de custo já materializadas.
    /// </summary>
    public class CandidatoApuracao
    {
        public virtual ParticipanteCotacao Participante { get; protected set; }
        public virtual RespostaCotacao Resposta { get; protected set; }
        public virtual PropostaItem Proposta { get; protected set; }
        public virtual decimal CustoComparavel { get; protected set; }
        public virtual IEnumerable<ParcelaCustoApuracao> Parcelas { get; protected set; }

        /// <summary>
        /// A positive proposal term wins, and zero or negative falls back to the response term:
        /// proposal 0 and response 10 give 10, while proposal 5 gives 5. Reading this requires
        /// Proposta to be set, and Resposta too when the fallback applies.
        /// </summary>
        public virtual int PrazoEntregaDias => 
            this.Proposta.PrazoEntregaDias > 0 ? this.Proposta.PrazoEntregaDias : Resposta.PrazoEntregaDias;

        public CandidatoApuracao(ParticipanteCotacao participante, RespostaCotacao resposta, PropostaItem proposta, decimal custoComparavel, IEnumerable<ParcelaCustoApuracao> parcelas)
        {
            this.Participante = participante;
            this.Resposta = resposta;
            this.Proposta = proposta;
            this.CustoComparavel = custoComparavel;
            this.Parcelas = parcelas;
        }

        /// <summary>
        /// Leaves every property at its default, so PrazoEntregaDias cannot be read until Proposta
        /// is assigned.
        /// </summary>
        public CandidatoApuracao()
        {
        }
    }
}
