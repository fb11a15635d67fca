/*
 * Chained builder for IIBaseFacade. Unset values stay at 0m.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Each Setar stores one decimal and returns this, so the last call for a field wins.
    /// </summary>
    public class IIFacadeFactory
    {
        private decimal _valorBaseCalculo;
        private decimal _valorDespesaAduaneira;
        private decimal _valor;
        private decimal _valorIOF;

        public IIFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public IIFacadeFactory SetarValorDespesaAduaneira(decimal valorDespesaAduaneira)
        {
            _valorDespesaAduaneira = valorDespesaAduaneira;
            return this;
        }

        public IIFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public IIFacadeFactory SetarValorIof(decimal valorIof)
        {
            _valorIOF = valorIof;
            return this;
        }

        /// <summary>
        /// Constructs a new IIBaseFacade on each call from the current four values. Later setter
        /// calls do not change facades already created.
        /// </summary>
        public IIIFacade Criar()
        {
            return new IIBaseFacade(_valorBaseCalculo, _valorDespesaAduaneira, _valor, _valorIOF);
        }
    }
}
