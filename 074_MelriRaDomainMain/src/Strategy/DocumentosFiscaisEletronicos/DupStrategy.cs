/*
 * Turns one Parcela and its sequence number into an IDupItemFacade. The constructor sets number,
 * due date and value on a factory, and the item is built when Obter is called.
 */
namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

    public class DupStrategy : Strategy<Parcela, IDupItemFacade>
    {
        protected readonly DupItemFacadeFactory DupItemFacadeFactory = FluentFactory<DupItemFacadeFactory>.Init();

        public DupStrategy(object @class, int numero) : base(@class)
        {
            // The number is stored as its decimal string, so 2 becomes "2". Class is read here, so
            // the base constructor must already have set it from @class.
            DupItemFacadeFactory
                .SetarNumero(numero.ToString())
                .SetarDataVencimento(Class.Vencimento)
                .SetarValor(Class.Valor);
        }

        /// <summary>
        /// Obter calls Criar each time, so two calls ask the factory for two items.
        /// </summary>
        public override IDupItemFacade Obter()
        {
            return DupItemFacadeFactory.Criar();
        }
    }
}
