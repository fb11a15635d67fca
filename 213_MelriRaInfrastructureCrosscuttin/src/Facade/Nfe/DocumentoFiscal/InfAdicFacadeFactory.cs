/*
 * Chained builder for InfAdicFacade. Complementary information builds up over several calls, while
 * the fisco text and the observations are replaced on each call.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class InfAdicFacadeFactory
    {
        private string _informacoesComplementares;
        private string _informacoesInteresseFisco;
        private IObsContFacade _observacoesContribuinte;

        /// <summary>
        /// Null, empty or whitespace input is ignored. Otherwise the text is appended after a
        /// single space, so calls with A then B store A B, and the first non-blank call stores its
        /// text alone.
        /// </summary>
        public InfAdicFacadeFactory SetarInformacoesComplementares(string informacoes)
        {
            if (string.IsNullOrWhiteSpace(informacoes))
            {
                return this;
            }

            _informacoesComplementares = string.IsNullOrWhiteSpace(_informacoesComplementares) ? informacoes : string.Join(" ", _informacoesComplementares, informacoes);

            return this;
        }

        /// <summary>
        /// Unlike the complementary information, each call replaces the previous text after
        /// cleaning its spaces.
        /// </summary>
        public InfAdicFacadeFactory SetarInformacoesInteresseFisco(string informacao)
        {
            _informacoesInteresseFisco = HelperString.LimparEspacos(informacao);
            return this;
        }

        public InfAdicFacadeFactory SetarObservacoesContribuinte(IObsContFacade observacoesContribuinte)
        {
            _observacoesContribuinte = observacoesContribuinte;
            return this;
        }

        public IInfAdicFacade Criar()
        {
            return new InfAdicFacade(_informacoesComplementares, _informacoesInteresseFisco, _observacoesContribuinte);
        }
    }
}
