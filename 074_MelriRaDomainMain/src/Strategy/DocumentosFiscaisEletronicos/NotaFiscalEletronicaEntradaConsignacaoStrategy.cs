/*
 * Prepares a consignment entry electronic invoice: after confirming the target object's exact
 * type, it runs the shared base setup and then sets identification fields through chained setters.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalEletronicaEntradaConsignacaoStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaEntradaConsignacao>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            // A null object or any other type, subclasses included, makes this strategy decline by
            // returning null.
            if (HelperObject.IsNull(Class) || !HelperObject.IsExactlyObject<NotaFiscalEletronicaEntradaConsignacao>(Class))
            {
                return null;
            }

            base.Instanciar();
  
            // Runs after base.Instanciar() and writes the entry/exit time, expected delivery date
            // and fixed type flags.
            IdeFacadeFactory.SetarDataHoraSaidaEntrada(ObterDataHoraSaidaEntrada())
                            .SetarTipoNfe(true)
                            .SetarTipoNotaFiscal(0)
                            .SetarDataPrevisaoEntrega(Class.DataPrevisaoEntrega);

            return this;
        }
    }
}
