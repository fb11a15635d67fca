/*
 * Wraps one medicine group set in the constructor from the product code, the exemption reason and
 * vPMC. Obter returns it, or null for an incompatible type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class MedFacade : IMedFacade
    {
        private readonly med _medicamento;

        public MedFacade(string cProdANVISA, string motivoIsencao, decimal vPMC)
        {
            // cProdANVISA is upper-cased with ToUpper, so a null code throws
            // NullReferenceException. The reason is space-cleaned, cut to 255 characters, then
            // stripped of special characters and accents. vPMC is kept as given.
            _medicamento = new med()
            {
                cProdANVISA = cProdANVISA.ToUpper(),
                xMotivoIsencao = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(motivoIsencao), 0, 255))),
                vPMC = vPMC
            };
        }
        
        public TMed Obter<TMed>() where TMed : class
        {
            return _medicamento as TMed;
        }
    }
}
