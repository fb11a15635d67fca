using System;
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Services.CotacoesSer.Componentes
{
    /// <summary>
    /// Soma ao custo de aquisição o frete informado na resposta, rateado
    /// pela participação do preço unitário no valor total ofertado pelo
    /// participante. Só participa quando o frete é do tipo CIF.
    /// </summary>
    public class RateioFrete : IComponenteCustoAquisicao
    {
        /// <summary>
        /// Order 10 runs after the base price and before other costs (15) and the payment-term gain
        /// (20).
        /// </summary>
        public virtual int Ordem => 10;

        /// <summary>
        /// Participa do cálculo apenas se a configuração considera
        /// o frete na apuração de preços.
        /// </summary>
        public virtual bool Habilitado(ConfiguracaoApuracaoCotacao configuracao) => configuracao.ConsiderarFrete;

        /// <summary>
        /// Preço unitário vezes a proporção do frete sobre o valor total
        /// ofertado; sem frete a ratear, a parcela é zero.
        /// </summary>
        public virtual ParcelaCustoApuracao Aplicar(ContextoCustoAquisicao contexto)
        {
            var proporcaoFrete = ProporcaoFreteCif(contexto);

            if (proporcaoFrete <= 0)
                return new ParcelaCustoApuracao("Frete", 0);

            // For example, freight 50 on an offer totalling 1000 gives a proportion of 0.05, so a
            // unit price of 200 takes on 10 of freight.
            var freteFornecedor = contexto.PrecoUnitario * proporcaoFrete;

            // The label shows the percentage rounded to two places, while the amount keeps the
            // proportion unrounded.
            return new ParcelaCustoApuracao($"Frete rateado ({Math.Round(proporcaoFrete * 100, 2)}%)", freteFornecedor);
        }

        /// <summary>
        /// Proporção do frete da resposta sobre o valor total ofertado pelo
        /// participante, ou zero se o frete não for do tipo CIF, não tiver
        /// valor ou o valor total ofertado não for positivo.
        /// </summary>
        private static decimal ProporcaoFreteCif(ContextoCustoAquisicao contexto)
        {
            // The cast fails at runtime if the answer held by the context is not a
            // RespostaCotacao.
            var resposta = (RespostaCotacao)contexto.Resposta;

            if (resposta.TipoFrete != TipoFreteCotacao.CIF)
                return 0;

            if (resposta.ValorFrete <= 0)
                return 0;

            // This check comes before the division so that a zero or negative offer total never
            // becomes a divisor.
            if (contexto.ValorTotalOfertadoPeloParticipante <= 0)
                return 0;

            return resposta.ValorFrete / contexto.ValorTotalOfertadoPeloParticipante;
        }
    }
}
