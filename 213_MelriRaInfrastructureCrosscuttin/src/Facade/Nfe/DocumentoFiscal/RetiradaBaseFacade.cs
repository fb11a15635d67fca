/*
 * Turns raw party and address data into a Retirada group, normalizing every field once in the
 * constructor; Obter then returns that object, or null when TRetirada does not match. Text fields
 * are bounded with CopiarTexto before special characters and accents are removed, so the bound
 * applies to the text as it was before filtering.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.F01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class RetiradaBaseFacade : IRetiradaFacade
    {
        private readonly Retirada _retirada;

        public RetiradaBaseFacade(
            string CPF,
            string CNPJ,
            string nome,
            string logradouro,
            string numero,
            string complemento,
            string bairro,
            int codigoIBGEMunicipio,
            string municipio,
            string UF,
            string cEP,
            int codigoBACEN,
            string pais,
            string telefone,
            string email,
            string iE)
        {
            _retirada = new Retirada
            {
                CPF = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.ApenasNumeros(CPF), 0, 11)),
                CNPJ = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(CNPJ), 0, 14)),
                xNome = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(nome), 0, 60))),
                xLgr = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(logradouro), 0, 60))),
                nro = HelperString.CopiarTexto(HelperString.LimparEspacos(numero), 0, 60),
                xCpl = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(complemento), 0, 60)))),
                xBairro = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(bairro), 0, 60))),
                cMun = codigoIBGEMunicipio,
                xMun = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(municipio), 0, 60))),
                UF = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(UF), 0, 2))),
                CEP = HelperString.ToInt(HelperString.ApenasNumeros(cEP)),
                cPais = codigoBACEN,
                xPais = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(pais), 0, 60)))),
                fone = HelperString.IsEmptyUseNull(HelperString.LimparEspacos(HelperString.CopiarTexto(HelperString.ApenasNumeros(telefone), 0, 14))),
                email = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(email), 0, 60)))),
                IE = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.ApenasNumeros(iE), 0, 14))
            };
        }

        public TRetirada Obter<TRetirada>() where TRetirada : class
        {
            return _retirada as TRetirada;
        }
    }
}
