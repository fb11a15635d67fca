/*
 * Maps framework payment models into domain ItemPagamento values. For each payment, the payment
 * kind and value are set on an ItemPagamentoFactory. Four type checks then add the TEF, POS,
 * deferred or Vale details matching the runtime subtype, and Criar builds the item. The deferred
 * branch relies on PagamentoPrazoProjection to turn installments into parcels.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Parcelas;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class PagamentoProjection
    {
        public static IEnumerable<ItemPagamento> MorfarCollection(this IList<Pagamento> pagamentos)
        {
            // ToList builds all items right away; an empty list gives an empty result.
            return pagamentos.Select(Morfar).ToList();
        }

        private static ItemPagamento Morfar(Pagamento pagamento)
        {
            var itemPagamentoFactory = FluentFactory<ItemPagamentoFactory>.Init();

            itemPagamentoFactory
                .SetarEspeciePagamento(InformacaoPadrao.EspeciesPagamento[pagamento.EspeciePagamentoEcf].FirstOrDefault())
                .SetarValor(pagamento.Valor);

            // Each helper returns at once unless the payment has its type. A payment matching none
            // of the four types gets only its kind and value.
            SetarPagamentoTef(itemPagamentoFactory, pagamento);
            SetarPagamentoPos(itemPagamentoFactory, pagamento);
            SetarPagamentoPrazo(itemPagamentoFactory, pagamento);
            SetarPagamentoVale(itemPagamentoFactory, pagamento);

            return itemPagamentoFactory.Criar();
        }

        private static void SetarPagamentoTef(ItemPagamentoFactory itemPagamentoFactory, Pagamento pagamento)
        {
            // The pattern both tests the type and binds tef, so InformacoesTransacoes is read only
            // for TEF payments; the POS, deferred and Vale helpers follow the same shape.
            if (!(pagamento is PagamentoTef tef)) return;

            itemPagamentoFactory.SetarInformacoesTransacoesTef(tef.InformacoesTransacoes.MorfarCollectionInformacoesTransacoesTef());
        }

        private static void SetarPagamentoPos(ItemPagamentoFactory itemPagamentoFactory, Pagamento pagamento)
        {
            if (!(pagamento is PagamentoPos pos)) return;

            itemPagamentoFactory.SetarInformacoesTransacoesPos(pos.InformacoesTransacoes.MorfarCollectionInformacoesTransacoesPos());
        }

        private static void SetarPagamentoPrazo(ItemPagamentoFactory itemPagamentoFactory, Pagamento pagamento)
        {
            if (!(pagamento is PagamentoPrazo prazo)) return;

            itemPagamentoFactory.SetarInformacoesPrazo(prazo.Parcelas.MorfarCollection());
        }

        private static void SetarPagamentoVale(ItemPagamentoFactory itemPagamentoFactory, Pagamento pagamento)
        {
            if (!(pagamento is PagamentoVale vale)) return;

            itemPagamentoFactory.SetarInformacoesVales(vale.InformacoesTransacoes.MorfarCollectionInformacoesVale());
        }
    }
}
