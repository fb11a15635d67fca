/*
 * Wraps one Card object built from a CNPJ, two integer codes and an authorization code, and
 * returns it through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class CardFacade : ICardFacade
    {
        private readonly NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01.Card _card;
        public CardFacade(string cnpj, int tipoBandeira, int tipoIntegracao, string codigoAutorizacao)
        {
            _card = new NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01.Card
            {
                CNPJ = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(cnpj), 0, 14, true)),
                tBand = tipoBandeira,
                tpIntegra = tipoIntegracao,
                cAut = codigoAutorizacao
            };
        }

        public TCard Obter<TCard>() where TCard : class
        {
            // Returns the same Card instance when TCard is compatible, and null otherwise.
            return _card as TCard;
        }
    }
}
