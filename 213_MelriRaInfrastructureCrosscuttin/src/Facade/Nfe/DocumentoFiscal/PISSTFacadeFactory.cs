/*
 * Fluent builder for PISSTBaseFacade whose three setters store the base, the rate and the amount.
 * Unset values reach the facade as 0m, and Criar can be called repeatedly to build independent
 * facades.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISSTFacadeFactory
    {
        private decimal _valorBaseCalculoST;
        private decimal _percentualST;
        private decimal _valorST;

        public PISSTFacadeFactory SetarValorBaseCalculoSt(decimal valorBaseCalculoSt)
        {
            _valorBaseCalculoST = valorBaseCalculoSt;
            return this;
        }

        public PISSTFacadeFactory SetarPercentualST(decimal percentualST)
        {
            _percentualST = percentualST;
            return this;
        }

        public PISSTFacadeFactory SetarValorSt(decimal valorSt)
        {
            _valorST = valorSt;
            return this;
        }

        public IPISSTFacade Criar()
        {
            // The argument order matches the constructor: base, rate, then amount.
            return new PISSTBaseFacade(_valorBaseCalculoST, _percentualST, _valorST);
        }
    }
}
