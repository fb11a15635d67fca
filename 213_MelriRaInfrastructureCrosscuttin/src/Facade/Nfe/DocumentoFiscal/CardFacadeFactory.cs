/*
 * Fluent builder for CardFacade: each Setar call stores one value and returns this, and Criar
 * passes the current values to the constructor. The CNPJ is kept raw because CardFacade cleans it.
 * The two integer codes default to 0 when they are not set.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class CardFacadeFactory
    {
        private string _codigoAutorizacao;
        private int _tipoIntegracao;
        private int _tipoBandeira;
        private string _cnpj;

        public CardFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public CardFacadeFactory SetarTipoBandeira(int tipoBandeira)
        {
            _tipoBandeira = tipoBandeira;
            return this;
        }

        public CardFacadeFactory SetarTipoIntegracao(int tipoIntegracao)
        {
            _tipoIntegracao = tipoIntegracao;
            return this;
        }

        public CardFacadeFactory SetarCodigoAutorizacao(string codigoAutorizacao)
        {
            // This is the only place where the authorization code is cleaned, and the cleaning
            // runs when the value is set, not when Criar is called.
            _codigoAutorizacao = HelperString.LimparEspacos(codigoAutorizacao);
            return this;
        }

        public ICardFacade Criar()
        {
            return new CardFacade(_cnpj, _tipoBandeira, _tipoIntegracao, _codigoAutorizacao);
        }
    }
}
