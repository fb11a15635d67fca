/*
 * Bundles up to twenty tax-group objects into one ICMS instance and hands it out through a generic
 * accessor. The constructor pulls each group from its own facade by calling Obter with the
 * concrete group type, so each group is fetched once, at construction time. Every later call to
 * Obter here returns that same ICMS instance. ICMSFacadeFactory is the shown caller that supplies
 * the facades.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSBaseFacade : IICMSFacade
    {
        /// <summary>
        /// Built once in the constructor and never replaced. Callers receive this exact reference,
        /// so any change one caller makes to it is seen by later callers.
        /// </summary>
        private readonly DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS _iCMS;

        /// <summary>
        /// Any facade argument may be null. The null-conditional call then leaves the matching ICMS
        /// member null instead of throwing, which is how a factory with unset groups ends up with
        /// empty slots.
        /// </summary>
        public ICMSBaseFacade(IICMS00Facade iICMS00BaseFacade,
                              IICMS02Facade iICMS02BaseFacade,
                              IICMS10Facade iICMS10BaseFacade,
                              IICMS15Facade iICMS15BaseFacade,
                              IICMS20Facade iICMS20BaseFacade,
                              IICMS30Facade iICMS30BaseFacade,
                              IICMS40Facade iICMS40BaseFacade,
                              IICMS51Facade iICMS51BaseFacade,
                              IICMS53Facade iICMS53BaseFacade,
                              IICMS60Facade iICMS60BaseFacade,
                              IICMS61Facade iICMS61BaseFacade,
                              IICMS70Facade iICMS70BaseFacade,
                              IICMS90Facade iICMS90BaseFacade,
                              IICMSSTFacade iIcmsSTBaseFacade,
                              IICMSSN101Facade iICMSSN101BaseFacade,
                              IICMSSN102Facade iICMSSN102BaseFacade,
                              IICMSSN201Facade iICMSSN201BaseFacade,
                              IICMSSN202Facade iICMSSN202BaseFacade,
                              IICMSSN500Facade iICMSSN500BaseFacade,
                              IICMSSN900Facade iICMSSN900BaseFacade)
        {
            _iCMS = new DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS
            {
                Icms00 = iICMS00BaseFacade?.Obter<ICMS00>(),
                Icms02 = iICMS02BaseFacade?.Obter<ICMS02>(),
                Icms10 = iICMS10BaseFacade?.Obter<ICMS10>(),
                Icms15 = iICMS15BaseFacade?.Obter<ICMS15>(),
                Icms20 = iICMS20BaseFacade?.Obter<ICMS20>(),
                Icms30 = iICMS30BaseFacade?.Obter<ICMS30>(),
                Icms40 = iICMS40BaseFacade?.Obter<ICMS40>(),
                Icms51 = iICMS51BaseFacade?.Obter<ICMS51>(),
                Icms53 = iICMS53BaseFacade?.Obter<ICMS53>(),
                Icms60 = iICMS60BaseFacade?.Obter<ICMS60>(),
                Icms61 = iICMS61BaseFacade?.Obter<ICMS61>(),
                Icms70 = iICMS70BaseFacade?.Obter<ICMS70>(),
                Icms90 = iICMS90BaseFacade?.Obter<ICMS90>(),
                IcmsST = iIcmsSTBaseFacade?.Obter<ICMSST>(),
                IcmsSN101 = iICMSSN101BaseFacade?.Obter<ICMSSN101>(),
                IcmsSN102 = iICMSSN102BaseFacade?.Obter<ICMSSN102>(),
                IcmsSN201 = iICMSSN201BaseFacade?.Obter<ICMSSN201>(),
                IcmsSN202 = iICMSSN202BaseFacade?.Obter<ICMSSN202>(),
                IcmsSN500 = iICMSSN500BaseFacade?.Obter<ICMSSN500>(),
                IcmsSN900 = iICMSSN900BaseFacade?.Obter<ICMSSN900>()
            };
        }

        /// <summary>
        /// Returns the held ICMS through an as cast. Asking for a type the ICMS object cannot be
        /// converted to by reference yields null rather than an exception: Obter&lt;ICMS&gt;()
        /// returns the instance, while Obter&lt;string&gt;() returns null.
        /// </summary>
        public TICMS Obter<TICMS>() where TICMS : class => 
            _iCMS as TICMS;
    }
}
