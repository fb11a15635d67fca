/*
 * Builds an ICMSSN101BaseFacade: each setter records one value and returns the factory for
 * chaining, and Criar passes the four values to the constructor. Any value never set reaches the
 * group as zero, since int and decimal fields default to 0. Criar can be called repeatedly, and
 * each call makes a new facade from the current values.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN101FacadeFactory
    {
        private int _origem;
        private int _codigoCSOSNCST;
        private decimal _percentualCreditoSimples;
        private decimal _valorCreditoSimples;

        public ICMSSN101FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMSSN101FacadeFactory SetarCodigoCSOSNCST(int codigoCSOSNCST)
        {
            _codigoCSOSNCST = codigoCSOSNCST;
            return this;
        }

        public ICMSSN101FacadeFactory SetarPercentualCreditoSimples(decimal percentualCreditoSimples)
        {
            _percentualCreditoSimples = percentualCreditoSimples;
            return this;
        }

        public ICMSSN101FacadeFactory SetarValorCreditoSimples(decimal valorCreditoSimples)
        {
            _valorCreditoSimples = valorCreditoSimples;
            return this;
        }

        public IICMSSN101Facade Criar() => 
            new ICMSSN101BaseFacade(
                _origem, 
                _codigoCSOSNCST, 
                _percentualCreditoSimples, 
                _valorCreditoSimples);
    }
}
