/*
 * Builds one EnderDest from address strings and two integer codes in the constructor and hands it
 * out through a generic accessor. Each text field goes through a chain of HelperString calls with
 * a length argument of 60, 2 or 14. The municipal and country codes are stored unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EnderDestFacade : IEnderDestFacade
    {
        private readonly EnderDest _enderDest;

        /// <summary>
        /// Most text fields end with IsEmptyUseNull, but xMun and UF do not, so they keep whatever
        /// their chain returns. CEP and fone are first reduced with ApenasNumeros, and CEP is then
        /// converted with ToInt.
        /// </summary>
        public EnderDestFacade(string logradouro, string numero, string complemento, string bairro, int codigoIBGEMunicipio, string municipio, string uF, string cEP, int codigoBACEN, string pais, string telefone)
        {
            _enderDest = new EnderDest
            {
                xLgr   = HelperString.LimparEspacos(logradouro).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                nro    = HelperString.LimparEspacos(numero).CopiarTexto(0, 60, true).IsEmptyUseNull(),
                xCpl   = HelperString.LimparEspacos(complemento).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                xBairro= HelperString.LimparEspacos(bairro).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                cMun   = codigoIBGEMunicipio,
                xMun   = HelperString.LimparEspacos(municipio).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                UF     = HelperString.LimparEspacos(uF).CopiarTexto(0, 2, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                CEP    = HelperString.ApenasNumeros(cEP).ToInt(),
                cPais  = codigoBACEN,
                xPais  = HelperString.LimparEspacos(pais).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                fone   = HelperString.ApenasNumeros(telefone).CopiarTexto(0, 14, true).LimparEspacos().IsEmptyUseNull(),
            };
        }

        /// <summary>
        /// Because of the as cast, asking for a type that EnderDest is not compatible with yields
        /// null rather than an exception.
        /// </summary>
        public TEnderDest Obter<TEnderDest>() where TEnderDest : class => _enderDest as TEnderDest;
    }
}
