/*
 * Fluent builder for the PISAliq facade. Each Setar method stores one value and returns the same
 * factory, so calls chain in any order and a repeated call overwrites the earlier value. Criar
 * copies the current values into a new PISAliqBaseFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISAliqFacadeFactory
    {
        /// <summary>
        /// Fields never set keep their defaults, so Criar with no setter calls yields CST 0 and 0m
        /// for the base, the rate and the amount.
        /// </summary>
        private int _codigoCST;
        private decimal _valorBaseCalculo;
        private decimal _percentual;
        private decimal _valor;

        public PISAliqFacadeFactory SetarCodigoCST(int codigoCST)
        {
            _codigoCST = codigoCST;
            return this;
        }

        public PISAliqFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public PISAliqFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public PISAliqFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public IPISAliqFacade Criar()
        {
            return new PISAliqBaseFacade(_codigoCST, _valorBaseCalculo, _percentual, _valor);
        }
    }
}
