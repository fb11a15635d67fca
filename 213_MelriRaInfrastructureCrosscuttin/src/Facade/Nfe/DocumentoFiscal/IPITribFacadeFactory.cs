/*
 * Chained builder that gathers the seven taxed IPI values in any order and hands them to
 * IPITribFacade on Criar. Each setter overwrites its field and returns the same factory, so
 * calling a setter twice keeps only the last value.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPITribFacadeFactory
    {
        /// <summary>
        /// Fields keep the C# defaults, false and 0, until their setters run. An unset rate, base
        /// or amount therefore reaches the group as zero instead of being rejected.
        /// </summary>
        private bool _ipiPorUnidade;
        private decimal _valorUnitario;
        private decimal _quantidade;
        private decimal _valor;
        private decimal _percentual;
        private decimal _valorBaseCalculo;
        private int _codigoCst;

        public IPITribFacadeFactory SetarIpiPorUnidade(bool ipiPorUnidade)
        {
            _ipiPorUnidade = ipiPorUnidade;
            return this;
        }

        public IPITribFacadeFactory SetarCodigoCst(int codigoCst)
        {
            _codigoCst = codigoCst;
            return this;
        }

        public IPITribFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public IPITribFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public IPITribFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public IPITribFacadeFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public IPITribFacadeFactory SetarValorUnitario(decimal valorUnitario)
        {
            _valorUnitario = valorUnitario;
            return this;
        }

        /// <summary>
        /// The IPITribFacade constructor takes the values in an order different from the field
        /// declarations here. When adding a field, match the constructor's parameter order, not the
        /// field order.
        /// </summary>
        public IIPITribFacade Criar()
        {
            return new IPITribFacade(_codigoCst, _valorBaseCalculo, _percentual, _valor, _quantidade, _valorUnitario, _ipiPorUnidade);
        }
    }
}
