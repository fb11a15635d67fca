using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;

namespace MelriRa.Domain.Main.Services.CotacoesSer.Componentes
{
    /// <summary>
    /// Reduz o custo de aquisição pelo prazo de pagamento ofertado:
    /// aplica a taxa de juros mensal configurada sobre o preço unitário,
    /// proporcionalmente aos meses de prazo (prazo em dias / 30).
    /// </summary>
    public class CustoFinanceiroPrazo : IComponenteCustoAquisicao
    {
        /// <summary>
        /// Quantidade de dias considerada um mês no cálculo do prazo.
        /// </summary>
        private static readonly decimal DiasPorMes = 30M;

        /// <summary>
        /// Runs after the base price and the freight and other-cost shares, which use orders 0, 10
        /// and 15, so this gain is applied last.
        /// </summary>
        public virtual int Ordem => 20;

        /// <summary>
        /// Participa do cálculo apenas se a configuração considera o prazo
        /// de pagamento e informa uma taxa de juros mensal maior que zero.
        /// </summary>
        public virtual bool Habilitado(ConfiguracaoApuracaoCotacao configuracao)
        {
            return configuracao.ConsiderarPrazoPagamento && configuracao.TaxaJurosMensal > 0;
        }

        /// <summary>
        /// Ganho pelo prazo de pagamento ofertado, como valor negativo:
        /// preço unitário vezes a taxa de juros mensal vezes os meses de
        /// prazo. Sem prazo de pagamento, a parcela é zero.
        /// </summary>
        public virtual ParcelaCustoApuracao Aplicar(ContextoCustoAquisicao contexto)
        {
            var prazoDias = contexto.Resposta.CondicaoPagamentoDias;

            if (prazoDias <= 0)
            {
                return new ParcelaCustoApuracao("Prazo de pagamento", 0);
            }

            // Decimal division keeps fractional months: 45 days gives 1.5, and at a rate of 0.01
            // on a price of 100 the gain is -1.5.
            var meses = prazoDias / DiasPorMes;
            // Negated so the gain lowers the summed acquisition cost, and it is based only on the
            // unit price, not on the freight or other-cost shares.
            var ganho = -(contexto.PrecoUnitario * contexto.Configuracao.TaxaJurosMensal * meses);

            return new ParcelaCustoApuracao($"Ganho pelo prazo de {prazoDias} dias", ganho);
        }
    }
}
