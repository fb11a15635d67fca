/*
 * Copies 29 decimal figures, passed to the constructor, into one ICMS totals group and hands that
 * group out through Obter. Nothing is validated or derived here: each total, including vNF, is
 * stored exactly as given, so the caller must already have computed the sums. Unlike the IBS/CBS
 * facades, this type has no matching builder among these types, so callers pass every value
 * positionally.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalIcmsFacade : ITotalICMSFacade
    {
        /// <summary>
        /// Built once in the constructor and never replaced afterwards.
        /// </summary>
        private readonly ICMSTot _icmsTot;

        /// <summary>
        /// All 29 arguments are decimals in a fixed order, so the compiler cannot catch two swapped
        /// arguments. Match each argument to its property in the initializer below. For example,
        /// the 13th argument becomes vNF and the 16th becomes vProd.
        /// </summary>
        public TotalIcmsFacade(decimal valorBaseCalculo, decimal valorBaseCalculoSt, decimal valorCofins, decimal valorDesconto, decimal valorFrete, decimal valorFundoCombatePobrezaUfDestinatario, decimal valorIcms, decimal valorIcmsDesonerado, decimal valorIcmsUfDestinatario, decimal valorImpostoImportacao, decimal valorIcmsUfRemetente, decimal valorIpi, decimal valorNotaFiscal, decimal valorOutrasDespesas, decimal valorPis, decimal valorProdutos, decimal valorSt, decimal valorSeguro, decimal valorTotalTributos, decimal valorFundoCombatePobreza, decimal valorFundoCombatePobrezaST, decimal valorFundoCombatePobrezaSTRetido, decimal valorIpiDevolvido, decimal valorMonofasico, decimal valorMonofasicoRetido, decimal valorMonofasicoRetidoAnteriormente, decimal quantidadeTributada, decimal quantidadeTributadaRetidaAnteriormente, decimal quantidadeTributadaRetida)
        {
            // The monophasic pairs follow the same pattern. vICMSMonoReten and qBCMonoReten take
            // the Retido values, while vICMSMonoRet and qBCMonoRet take the RetidoAnteriormente
            // values.
            _icmsTot = new ICMSTot
            {
                vBC = valorBaseCalculo,
                vBCST = valorBaseCalculoSt,
                vCOFINS = valorCofins,
                vDesc = valorDesconto,
                vFrete = valorFrete,
                vFCPUFDest = valorFundoCombatePobrezaUfDestinatario,
                vICMS = valorIcms,
                vICMSDeson = valorIcmsDesonerado,
                vICMSUFDest = valorIcmsUfDestinatario,
                vII = valorImpostoImportacao,
                vICMSUFRemet = valorIcmsUfRemetente,
                vIPI = valorIpi,
                vNF = valorNotaFiscal,
                vOutro = valorOutrasDespesas,
                vPIS = valorPis,
                vProd = valorProdutos,
                vST = valorSt,
                vSeg = valorSeguro,
                vTotTrib = valorTotalTributos,
                vFCP = valorFundoCombatePobreza,
                vFCPST = valorFundoCombatePobrezaST,
                vFCPSTRet = valorFundoCombatePobrezaSTRetido,
                vIPIDevol = valorIpiDevolvido,
                vICMSMono = valorMonofasico,
                vICMSMonoReten = valorMonofasicoRetido,
                vICMSMonoRet = valorMonofasicoRetidoAnteriormente,
                qBCMono = quantidadeTributada,
                qBCMonoRet = quantidadeTributadaRetidaAnteriormente,
                qBCMonoReten = quantidadeTributadaRetida
            };
        }

        /// <summary>
        /// Returns the stored group through an as cast, so a type that does not match yields null
        /// instead of an exception.
        /// </summary>
        public TICMSTot Obter<TICMSTot>() where TICMSTot : class
        {
            return _icmsTot as TICMSTot;
        }
    }
}
