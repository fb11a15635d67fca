/*
 * Prepares a standard entry electronic invoice: exact-type check, base setup, then identification
 * fields set in one chained call.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalEletronicaEntradaStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaEntrada>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            // Only an exact match passes; a null object or derived type yields null.
            if (HelperObject.IsNull(Class) || !HelperObject.IsExactlyObject<NotaFiscalEletronicaEntrada>(Class))
            {
                return null;
            }

            base.Instanciar();
            
            // The delivery date is copied from the entry after the base setup.
            IdeFacadeFactory.SetarDataHoraSaidaEntrada(ObterDataHoraSaidaEntrada())
                            .SetarTipoNfe(true)
                            .SetarTipoNotaFiscal(0)
                            .SetarDataPrevisaoEntrega(Class.DataPrevisaoEntrega);

            // Returning the instance rather than null signals this strategy accepted the object.
            return this;
        }
    }
}
