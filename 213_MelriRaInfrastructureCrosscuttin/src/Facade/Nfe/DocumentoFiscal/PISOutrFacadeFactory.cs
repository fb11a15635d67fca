/*
 * Fluent builder for the PISOutr facade. It holds six values that stay 0 until set, its setters
 * chain in any order, and the last call for a field wins. Criar hands the current values to a new
 * PISOutrBaseFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISOutrFacadeFactory
    {
        private int _codigoCST;
        private decimal _percentual;
        private decimal _quantidadeVendida;
        private decimal _valor;
        private decimal _valorBaseCalculo;
        private decimal _valorUnidade;

        public PISOutrFacadeFactory SetarCodigoCST(int codigoCST)
        {
            _codigoCST = codigoCST;
            return this;
        }

        public PISOutrFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public PISOutrFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public PISOutrFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        /// <summary>
        /// The sold quantity ends up in qBCProd and the value set through SetarValorUnidade ends up
        /// in vAliqProd.
        /// </summary>
        public PISOutrFacadeFactory SetarQuantidadeVendida(decimal quantidadeVendida)
        {
            _quantidadeVendida = quantidadeVendida;
            return this;
        }

        public PISOutrFacadeFactory SetarValorUnidade(decimal valorUnidade)
        {
            _valorUnidade = valorUnidade;
            return this;
        }

        /// <summary>
        /// The argument order differs from the field declaration order: the constructor takes CST,
        /// base, rate, quantity, unit value and then the amount. Because five of these are
        /// decimals, a swap here would still compile.
        /// </summary>
        public IPISOutrFacade Criar()
        {
            return new PISOutrBaseFacade(_codigoCST, _valorBaseCalculo, _percentual, _quantidadeVendida, _valorUnidade, _valor);
        }
    }
}
