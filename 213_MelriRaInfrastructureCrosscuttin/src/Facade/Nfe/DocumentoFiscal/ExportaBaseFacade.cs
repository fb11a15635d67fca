/*
 * Builds one Exporta in the constructor from a UF and two place names, and exposes it through a
 * generic accessor that returns null via as for an incompatible type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZA01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ExportaBaseFacade : IExportaFacade
    {
        private readonly Exporta _exporta;

        /// <summary>
        /// UFSaidaPais is stored unchanged, while both place names go through the 60-length chain.
        /// Only xLocDespacho ends with IsEmptyUseNull.
        /// </summary>
        public ExportaBaseFacade(string ufSaidaPais, string localExportacao, string localDespacho)
        {
            _exporta = new Exporta
            {
                UFSaidaPais = ufSaidaPais,
                xLocDespacho= HelperString.LimparEspacos(localDespacho).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                xLocExporta = HelperString.LimparEspacos(localExportacao).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos()
            };
        }

        public TExporta Obter<TExporta>() where TExporta : class => _exporta as TExporta;
    }
}
