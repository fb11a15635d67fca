using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;

namespace MelriRa.Domain.Main.Services.CotacoesSer
{
    /// <summary>
    /// Representa o contexto estrito necessário para a calculadora de custo de aquisição 
    /// calcular a valorização financeira do pacote total ofertado por um participante 
    /// para um itém de cotação específico.
    /// </summary>
    public class ContextoCustoAquisicao
    {
        public virtual ItemCotacao Item { get; protected set; }
        public virtual ParticipanteCotacao Participante { get; protected set; }
        public virtual RespostaCotacao Resposta { get; protected set; }
        public virtual PropostaItem Proposta { get; protected set; }
        /// <summary>
        /// The total is stored as given and is not checked against the proposal or the item.
        /// </summary>
        public virtual decimal ValorTotalOfertadoPeloParticipante { get; protected set; }
        public virtual ConfiguracaoApuracaoCotacao Configuracao { get; protected set; }
        
        /// <summary>
        /// Preço unitário da proposta base do item.
        /// </summary>
        public virtual decimal PrecoUnitario => Proposta.PrecoUnitario;

        public ContextoCustoAquisicao(
            ItemCotacao item,
            ParticipanteCotacao participante,
            RespostaCotacao resposta,
            PropostaItem proposta,
            decimal valorTotalOfertadoPeloParticipante,
            ConfiguracaoApuracaoCotacao configuracao)
        {
            this.Item = item;
            this.Participante = participante;
            this.Resposta = resposta;
            this.Proposta = proposta;
            this.ValorTotalOfertadoPeloParticipante = valorTotalOfertadoPeloParticipante;
            this.Configuracao = configuracao;
        }

        /// <summary>
        /// This leaves every reference null and the total at zero until the properties are
        /// populated.
        /// </summary>
        public ContextoCustoAquisicao()
        {
        }
    }
}
