/*
 * Card payment item backed by InformacaoTransacaoTef records. It passes the fixed species code 2
 * to the base, and its override of InformacoesTransacao supplies the storage.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoCartao : ItemPagamentoCartaoBase<InformacaoTransacaoTef>
    {
        public ItemPagamentoCartao(decimal valor, decimal valorDigitado, IEnumerable<InformacaoTransacaoTef> informacoesTransacao) 
            : base(2, valor, valorDigitado, informacoesTransacao) { }

        public override IEnumerable<InformacaoTransacaoTef> InformacoesTransacao { get; protected set; }
    }
}
