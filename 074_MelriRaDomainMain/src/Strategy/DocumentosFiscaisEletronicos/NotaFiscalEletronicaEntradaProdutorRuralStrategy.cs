/*
 * Prepares a rural-producer entry electronic invoice: it checks the object's exact type, applies
 * the common base setup, then fills the identification facade in one setter chain.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalEletronicaEntradaProdutorRuralStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaEntradaProdutorRural>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            // The exact-type test rejects null and derived types alike, so the caller receives
            // null.
            if (HelperObject.IsNull(Class) || !HelperObject.IsExactlyObject<NotaFiscalEletronicaEntradaProdutorRural>(Class))
            {
                return null;
            }

            base.Instanciar();
            
            // The timestamp comes from ObterDataHoraSaidaEntrada and the delivery date from the
            // entry itself.
            IdeFacadeFactory.SetarDataHoraSaidaEntrada(ObterDataHoraSaidaEntrada())
                            .SetarTipoNfe(true)
                            .SetarTipoNotaFiscal(0)
                            .SetarDataPrevisaoEntrega(Class.DataPrevisaoEntrega);

            return this;
        }
    }
}
