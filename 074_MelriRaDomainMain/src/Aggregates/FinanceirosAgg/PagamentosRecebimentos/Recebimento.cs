/*
 * Builds a receipt from its installments and gives an order number to each installment whose order
 * is still zero.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class Recebimento : PagamentoRecebimento<ParcelaRecebimento>
    {
        public Recebimento(System.Collections.Generic.IEnumerable<ParcelaRecebimento> parcelas)
            : base(parcelas)
        {
            // If no installment has order zero, including when there are none, the given orders
            // are kept.
            if (base.Parcelas.All(x => x.Ordem != 0))
                return;

            var parcela = base.Parcelas.Where(x => x.Ordem == 0).ToArray();

            if (base.Parcelas.All(x => x.Ordem == 0))
            {
                var ordem = 1;
                // When every order is zero, numbers start at 1 in due-date order, so installments
                // due in March, January and February get 3, 1 and 2.
                foreach (var item in base.Parcelas.OrderBy(x => x.Vencimento))
                {
                    item.SetarOrdem(ordem);
                    ordem++;
                }
            }
            else
            {
                // Otherwise the zero-order installments are numbered after the highest existing
                // order, in their listed sequence, so orders 1, 2, 0, 0 become 1, 2, 3, 4.
                var maxordem = base.Parcelas.OrderBy(x => x.Ordem).LastOrDefault().Ordem;

                for (var i = 0; i < parcela.Length; i++)
                    parcela[i].SetarOrdem(maxordem + i + 1);
            }
        }

        public Recebimento() { }
    }
}
