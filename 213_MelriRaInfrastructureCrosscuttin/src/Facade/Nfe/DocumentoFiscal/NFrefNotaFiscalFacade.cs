/*
 * Wraps a referenced paper nota fiscal as a refNF, built once in the constructor and returned
 * inside a new NFref on every Obter call.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NFrefNotaFiscalFacade : INFrefItemFacade
    {
        private readonly refNF _notaFiscal;

        public NFrefNotaFiscalFacade(string cnpj, string serie, int numero, string modelo, int codigoUf, int anoMes)
        {
            _notaFiscal = new refNF
            {
                CNPJ = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(cnpj), 0, 14),
                serie = serie,
                nNF = numero,
                mod = modelo,
                cUF = codigoUf,
                AAMM = anoMes
            };
        }

        public TNFref Obter<TNFref>() where TNFref : class
        {
            return new NFref { refNF = _notaFiscal } as TNFref;
        }
    }
}
