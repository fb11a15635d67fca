using System;
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;

namespace MelriRa.Domain.Main.Services.CotacoesSer.Componentes
{
    /// <summary>
    /// Soma ao custo de aquisição o valor de outros custos informado na
    /// resposta, rateado pela participação do preço unitário no valor
    /// total ofertado pelo participante.
    /// </summary>
    public class RateioOutrosCustos : IComponenteCustoAquisicao
    {
        /// <summary>
        /// Order 15 runs between the freight share (10) and the payment-term gain (20).
        /// </summary>
        public virtual int Ordem => 15;

        /// <summary>
        /// Participa do cálculo apenas se a configuração considera
        /// outros custos na apuração de preços.
        /// </summary>
        public virtual bool Habilitado(ConfiguracaoApuracaoCotacao configuracao) => configuracao.ConsiderarOutrosCustos;

        /// <summary>
        /// Valor de outros custos rateado pela participação do
        /// fornecedor no lote.
        /// </summary>
        public virtual ParcelaCustoApuracao Aplicar(ContextoCustoAquisicao contexto)
        {
            var proporcaoOutrosCustos = ProporcaoOutrosCustos(contexto);

            if (proporcaoOutrosCustos <= 0)
            {
                return new ParcelaCustoApuracao("Outros custos", 0);
            }

            // For example, other costs of 30 on an offer totalling 600 gives a proportion of 0.05,
            // so a unit price of 40 takes on 2.
            var outrosCustosFornecedor = contexto.PrecoUnitario * proporcaoOutrosCustos;

            return new ParcelaCustoApuracao($"Outros custos rateados ({Math.Round(proporcaoOutrosCustos * 100, 2)}%)", outrosCustosFornecedor);
        }

        /// <summary>
        /// Proporção dos outros custos da resposta sobre o valor total
        /// ofertado pelo participante, ou zero se não houver outros custos
        /// ou o valor total ofertado não for positivo.
        /// </summary>
        private static decimal ProporcaoOutrosCustos(ContextoCustoAquisicao contexto)
        {
            // The cast fails at runtime if the answer held by the context is not a
            // RespostaCotacao.
            var resposta = (RespostaCotacao)contexto.Resposta;

            if (resposta.ValorOutrosCustos <= 0)
                return 0;

            // This check guards the division against a zero or negative offer total.
            if (contexto.ValorTotalOfertadoPeloParticipante <= 0)
                return 0;

            return resposta.ValorOutrosCustos / contexto.ValorTotalOfertadoPeloParticipante;
        }
    }
}
