/*
 * Builds one AutXml entry from a CNPJ and a CPF, running each through HelperString steps before
 * storing it. The factory passes both values raw, so all the cleaning happens here.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G50;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AutXmlItemFacade : IAutXmlItemFacade
    {
        private readonly AutXml _autXml;

        public AutXmlItemFacade(string cnpj, string cpf)
        {
            _autXml = new AutXml
            {
                CNPJ = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(cnpj), 0, 14, true)),
                CPF = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.ApenasNumeros(cpf), 0, 11, true))
            };
        }

        public TAutXml Obter<TAutXml>() where TAutXml : class
        {
            return _autXml as TAutXml;
        }
    }
}
