/*
 * Fluent builder that collects the three COFINS ST values through chained Setar calls and turns
 * them into a COFINSSTBaseFacade in Criar. Each setter returns the same instance.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class COFINSSTFacadeFactory
    {
        /// <summary>
        /// These fields start at 0m, so any value whose setter is never called reaches the facade
        /// as zero.
        /// </summary>
        private decimal _valorBaseCalculoSt;
        private decimal _percentualST;
        private decimal _valorST;

        public COFINSSTFacadeFactory SetarValorBaseCalculoSt(decimal valorBaseCalculoSt)
        {
            _valorBaseCalculoSt = valorBaseCalculoSt;
            return this;
        }

        public COFINSSTFacadeFactory SetarPercentualSt(decimal percentualSt)
        {
            _percentualST = percentualSt;
            return this;
        }

        public COFINSSTFacadeFactory SetarValorSt(decimal valorSt)
        {
            _valorST = valorSt;
            return this;
        }

        public ICOFINSSTFacade Criar()
        {
            // Passes the current field values to a new facade on every call, so one factory can be
            // reused and each Criar builds a separate object.
            return new COFINSSTBaseFacade(_valorBaseCalculoSt, _percentualST, _valorST);
        }
    }
}
