/*
 * Builds an IDupFacade from an IPagamentoRecebimento. It makes one DupStrategy per entry in
 * Parcelas, numbered in due-date order, collects their items through the base class's Lista, and
 * combines them in ObterResultado.
 */
namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

    public class DupProcessor : Processor<IPagamentoRecebimento, IDupFacade, IDupItemFacade>
    {
        public DupProcessor(IPagamentoRecebimento pagamentoRecebimento) : base(pagamentoRecebimento)
        {
        }

        protected override void AdicionarEstrategias(IPagamentoRecebimento pagamentoRecebimento)
        {
            int i = 0;

            // Sorting by Vencimento before numbering gives the earliest-due parcel number 1.
            // Because ++i is a pre-increment, three parcels get 1, 2 and 3, and an empty Parcelas
            // adds nothing.
            foreach (var parcela in pagamentoRecebimento.Parcelas.OrderBy(x => x.Vencimento))
            {
                Adicionar(new DupStrategy(parcela, ++i).Instanciar());
            }
        }

        protected override IDupFacade ObterResultado()
        {
            return DupFacadeFactory.Init().AdicionarDuplicatas(Lista.Select(x => x.Obter())).Criar();
        }
    }
}
