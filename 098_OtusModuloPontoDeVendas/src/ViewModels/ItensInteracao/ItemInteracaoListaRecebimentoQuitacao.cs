/*
 * Interaction item for settling a list of Recebimento entries. It exposes sums over every entry:
 * parcel totals, interest, fines, and a flag that says whether the interest and fine totals should
 * be shown.
 */
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{

    public class ItemInteracaoListaRecebimentoQuitacao : ItemInteracaoBase<ItemInteracaoListaRecebimentoQuitacao, Lista<Recebimento>>
    {
        public ItemInteracaoListaRecebimentoQuitacao()
        {
        }

        public ItemInteracaoListaRecebimentoQuitacao(string descricao, Lista<Recebimento>  valor)
            : base(descricao, valor)
        {
        }


        public override void Limpar() => Valor.Limpar();


        /// <summary>
        /// Each RecebimentoDto is cast to PagamentoRecebimentoDto, so an entry of another type
        /// throws InvalidCastException here.
        /// </summary>
        public decimal TotalParcelas => Valor.Itens.Sum(a => ((PagamentoRecebimentoDto)a.RecebimentoDto).ValorTotal);

        public decimal TotalJuro => Valor.Itens.Sum(a => a.RecebimentoDto.Juro);

        public decimal TotalMulta => Valor.Itens.Sum(a => a.RecebimentoDto.Multa);

        public decimal TotalJurosMultas => TotalJuro + TotalMulta;

        /// <summary>
        /// For example, interest of 2 plus a fine of 3 gives 5, so the totals are shown. When both
        /// are zero they are hidden.
        /// </summary>
        public bool TotaisJurosMultasVisiveis => TotalJurosMultas > 0;


    }
}
