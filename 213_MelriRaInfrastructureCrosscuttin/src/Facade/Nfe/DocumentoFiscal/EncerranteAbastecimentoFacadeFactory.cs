/*
 * Fluent builder that stores three integer numbers and two decimal readings through chained
 * setters, each returning this, and hands them unchanged to a new EncerranteBaseFacade in Criar.
 * Any value whose setter is never called reaches the facade as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EncerranteAbastecimentoFacadeFactory
    {
        private int _nBicoDoAbastecimento;

        private int _nBombaDoAbastecimento;

        private int _nTanqueDoAbastecimento;

        private decimal _encerranteInicial;

        private decimal _encerranteFinal;

        public EncerranteAbastecimentoFacadeFactory SetarNBicoDoAbastecimento(int nBicoDoAbastecimento)
        {

            _nBicoDoAbastecimento = nBicoDoAbastecimento;

            return this;

        }

        public EncerranteAbastecimentoFacadeFactory SetarNBombaDoAbastecimento(int nBombaAbastecimento)
        {

            _nBombaDoAbastecimento = nBombaAbastecimento;

            return this;

        }

        public EncerranteAbastecimentoFacadeFactory SetarNTanqueDoAbastecimento(int nTanqueDoAbastecimento)
        {

            _nTanqueDoAbastecimento = nTanqueDoAbastecimento;

            return this;

        }

        public EncerranteAbastecimentoFacadeFactory SetarEncerranteInicial(decimal encerranteInicial)
        {

            _encerranteInicial = encerranteInicial;

            return this;

        }

        public EncerranteAbastecimentoFacadeFactory SetarEncerranteFinal(decimal encerranteFinal)
        {

            _encerranteFinal = encerranteFinal;

            return this;

        }

        /// <summary>
        /// Each call builds a fresh EncerranteBaseFacade from the current field values, so the
        /// factory can be reused and later setter calls do not affect facades already created.
        /// </summary>
        public IEncerranteFacade Criar()
        {

            return new EncerranteBaseFacade(_nBicoDoAbastecimento, _nBombaDoAbastecimento, _nTanqueDoAbastecimento, _encerranteInicial, _encerranteFinal);

        }

    }
}
