/*
 * Collects the three values of a medicine group through chained setters that each return the same
 * instance, and hands them to a new MedFacade when Criar is called. The two text values pass
 * through HelperString.LimparEspacos as they are set, and a value never set stays null, or zero
 * for the price.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class MedFacadeFactory
    {
        private string _codigoProdutoAnvisa;
        private string _motivoIsencaoAnvisa;
        private decimal _precoTabeladoOuMaximo;

        public MedFacadeFactory SetarCodigoProdutoAnvisa(string codigoProdutoAnvisa)
        {
            _codigoProdutoAnvisa = HelperString.LimparEspacos(codigoProdutoAnvisa);
            return this;
        }

        public MedFacadeFactory SetarMotivoIsencaoAnvisa(string motivoIsencaoAnvisa)
        {
            _motivoIsencaoAnvisa = HelperString.LimparEspacos(motivoIsencaoAnvisa);
            return this;
        }

        public MedFacadeFactory SetarPrecoTabeladoOuMaximo(decimal precoTabeladoOuMaximo)
        {
            _precoTabeladoOuMaximo = precoTabeladoOuMaximo;
            return this;
        }

        public IMedFacade Criar()
        {
            // Each call builds a fresh MedFacade from the current fields, so the factory can be
            // reused after further setter calls.
            return new MedFacade(_codigoProdutoAnvisa, _motivoIsencaoAnvisa, _precoTabeladoOuMaximo);
        }
    }
}
