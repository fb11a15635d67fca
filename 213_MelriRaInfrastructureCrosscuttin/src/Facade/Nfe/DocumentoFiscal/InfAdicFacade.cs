/*
 * Builds the additional-information group once: it cleans both free-text fields and takes the
 * taxpayer observation list from an optional facade. Obter returns the group.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class InfAdicFacade : IInfAdicFacade
    {
        private readonly InfAdic _infAdic;

        public InfAdicFacade(string informacoesComplementares, string informacoesInteresseFisco, IObsContFacade obsContFacade)
        {
            // Each text goes through the same chain. Spaces are cleaned, the text is cut to its
            // limit (5000 for infCpl, 2000 for infAdFisco), special characters and accents are
            // removed, it is trimmed, and an empty result becomes null through IsEmptyUseNull. The
            // cut comes before the removals, so it applies to the space-cleaned text. A null
            // obsContFacade leaves obsCont null.
            _infAdic = new InfAdic()
            {
                infCpl = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(informacoesComplementares), 0, 5000))).Trim()),
                infAdFisco = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(informacoesInteresseFisco), 0, 2000))).Trim()),
                obsCont = obsContFacade?.Obter<System.Collections.Generic.List<ObsCont>>()
            };
        }

        public TInfAdic Obter<TInfAdic>() where TInfAdic : class
        {
            return _infAdic as TInfAdic;
        }
    }
}
