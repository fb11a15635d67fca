/*
 * Wraps one ICMSUFDest tag object filled from nine decimal arguments in the constructor and
 * returned through the generic Obter accessor.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSUFDestBaseFacade : IICMSUFDestFacade
    {
        private readonly ICMSUFDest _iCMSUFDest;

        /// <summary>
        /// Names do not map one to one onto tags: percentualInterno fills pICMSUFDest,
        /// percentualPartilha fills pICMSInterPart, and valorIcmsDestinatario and
        /// valorIcmsRemetente fill vICMSUFDest and vICMSUFRemet.
        /// </summary>
        public ICMSUFDestBaseFacade(decimal valorBaseCalculo, decimal valorBaseCalculoFCPUfDest, decimal percentualCombatePobrezaUFDest, decimal percentualInterno, decimal percentualInterestadual, decimal percentualPartilha, decimal valorCombatePobrezaUFDest, decimal valorIcmsDestinatario, decimal valorIcmsRemetente)
        {
            _iCMSUFDest = new ICMSUFDest
            {
                vBCUFDest = valorBaseCalculo,
                vBCFCPUFDest = valorBaseCalculoFCPUfDest,
                pFCPUFDest = percentualCombatePobrezaUFDest,
                pICMSUFDest = percentualInterno,
                pICMSInter = percentualInterestadual,
                pICMSInterPart = percentualPartilha,
                vFCPUFDest = valorCombatePobrezaUFDest,
                vICMSUFDest = valorIcmsDestinatario,
                vICMSUFRemet = valorIcmsRemetente
            };
        }

        /// <summary>
        /// Returns null when TICMSUFDest does not match the stored object.
        /// </summary>
        public TICMSUFDest Obter<TICMSUFDest>() where TICMSUFDest : class
        {
            return _iCMSUFDest as TICMSUFDest;
        }
    }
}
