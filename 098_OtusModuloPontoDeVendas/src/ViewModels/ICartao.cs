/*
 * Payment item that adds an AdicionarCartaoResposta method and a Cartoes list, both typed with
 * InformacaoTransacaoTef.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public interface ICartao : IItemPagamento
    {
        void AdicionarCartaoResposta(InformacaoTransacaoTef informacaoTransacaoTef);
        IList<InformacaoTransacaoTef> Cartoes { get; }
    }
}
