/*
 * Wraps a referenced produtor rural note as a refNFP built in the constructor, naming the issuer
 * by either CNPJ or CPF, and returns it inside a new NFref from Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NFrefProdutoRuralFacade : INFrefItemFacade
    {
        private readonly refNFP _notaFiscalProdutorRural;

        public NFrefProdutoRuralFacade(string cnpj, string cpf, string ie, int numero, string modelo, string serie, int codigoUf, int anoMes)
        {
            _notaFiscalProdutorRural = new refNFP
            {
                IE = ie,
                nNF = numero,
                mod = modelo,
                serie = serie,
                cUF = codigoUf,
                AAMM = anoMes
            };

            // CNPJ takes precedence: if non-empty only CNPJ is filled; if null or empty the CPF
            // path runs, through ApenasNumeros and CopiarTexto with 0 and 11, even when cpf is
            // empty too.
            if (!string.IsNullOrEmpty(cnpj))
                _notaFiscalProdutorRural.CNPJ = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(cnpj), 0, 14);
            else
                _notaFiscalProdutorRural.CPF = HelperString.CopiarTexto(HelperString.ApenasNumeros(cpf), 0, 11);
        }

        public TNFref Obter<TNFref>() where TNFref : class
        {
            return new NFref { refNFP = _notaFiscalProdutorRural } as TNFref;
        }
    }
}
