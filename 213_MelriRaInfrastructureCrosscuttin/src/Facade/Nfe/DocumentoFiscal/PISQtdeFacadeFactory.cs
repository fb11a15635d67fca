/*
 * Fluent builder for PISQtdeBaseFacade. Its four setters store the CST, the quantity, the value
 * that goes to vAliqProd and the amount, and Criar passes them in that order to a new facade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISQtdeFacadeFactory
    {
        private int _codigoCST;
        private decimal _quantidade;
        private decimal _percentual;
        private decimal _valor;

        public PISQtdeFacadeFactory SetarCodigoCST(int codigoCST)
        {
            _codigoCST = codigoCST;
            return this;
        }

        public PISQtdeFacadeFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        /// <summary>
        /// This value reaches vAliqProd in PISQtdeBaseFacade, which is the per-unit field and not a
        /// rate field.
        /// </summary>
        public PISQtdeFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public PISQtdeFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public IPISQtdeFacade Criar()
        {
            return new PISQtdeBaseFacade(_codigoCST, _quantidade, _percentual, _valor);
        }
    }
}
