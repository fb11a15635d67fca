/*
 * Builds one EnderEmit from address strings and two integer codes in the constructor and exposes
 * it through a generic accessor. The text fields pass through HelperString chains with length
 * arguments of 60, 2 or 14. The municipal and country codes are copied unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper; 

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EnderEmitFacade : IEnderEmitFacade
    {
        private readonly EnderEmit _enderEmit;

        /// <summary>
        /// Unlike EnderDestFacade, xLgr, nro and xBairro get no IsEmptyUseNull step here, so they
        /// keep what their chain returns. Only xCpl, xPais and fone end with it. CEP is reduced
        /// with ApenasNumeros and then ToInt.
        /// </summary>
        public EnderEmitFacade(string logradouro, string numero, string complemento, string bairro, int codigoIBGEMunicipio, string municipio, string uF, string cEP, int codigoBACEN, string pais, string telefone)
        {
            _enderEmit = new EnderEmit
            {
                xLgr   = HelperString.LimparEspacos(logradouro).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                nro    = HelperString.LimparEspacos(numero).CopiarTexto(0, 60, true),
                xCpl   = HelperString.LimparEspacos(complemento).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                xBairro= HelperString.LimparEspacos(bairro).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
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
        /// The as cast yields null when the requested type is not compatible with EnderEmit.
        /// </summary>
        public TEnderEmit Obter<TEnderEmit>() where TEnderEmit : class => _enderEmit as TEnderEmit;
    }
}
