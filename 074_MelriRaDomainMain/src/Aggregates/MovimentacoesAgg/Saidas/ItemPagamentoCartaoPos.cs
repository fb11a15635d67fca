/*
 * Card payment item backed by InformacaoTransacaoPos records. It passes the fixed species code 7
 * to the base, and its override of InformacoesTransacao provides the storage that the base
 * constructor assigns.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoCartaoPos : ItemPagamentoCartaoBase<InformacaoTransacaoPos>
    {
        public ItemPagamentoCartaoPos(decimal valor, decimal valorDigitado, IEnumerable<InformacaoTransacaoPos> informacoesTransacao) 
            : base(7, valor, valorDigitado, informacoesTransacao) { }

        public ItemPagamentoCartaoPos() { }

        public override IEnumerable<InformacaoTransacaoPos> InformacoesTransacao { get; protected set; }
    }
}
