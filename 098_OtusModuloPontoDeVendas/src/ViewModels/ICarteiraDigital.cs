using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Interface que refere-se a necessidade do pagamento em Carteira Digital.
    /// </summary>
    public interface ICarteiraDigital : IItemPagamento
    {
        /// <summary>
        /// Adds the details of one digital wallet transaction.
        /// </summary>
        void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoTef);

        /// <summary>
        /// Digital wallet transactions, one per transaction made within this payment.
        /// </summary>
        IList<InformacaoTransacaoCarteiraDigital> InformacoesTransacoes { get; }
    }
}
