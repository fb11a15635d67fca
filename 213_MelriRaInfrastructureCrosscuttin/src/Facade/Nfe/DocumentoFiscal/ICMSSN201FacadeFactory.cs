/*
 * Chained builder that gathers the twelve ICMSSN201 values one setter at a time and passes them to
 * ICMSSN201BaseFacade in Criar. Setters may be called in any order and any number of times, with
 * the last value winning, and a value never set stays at the field default of 0. Fields persist
 * after Criar, so the same factory can produce further facades, each reading the values current at
 * that call.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN201FacadeFactory
    {
        /// <summary>
        /// Field names mirror the constructor parameters rather than the ICMSSN201 property names.
        /// The mapping to properties such as pMVAST happens only in ICMSSN201BaseFacade.
        /// </summary>
        private int _origem;
        private int _codigoCSOSNCST;
        private decimal _percentualCreditoSimples;
        private decimal _valorCreditoSimples;
        private int _modalidadeBaseCalculoST;
        private decimal _percentualMVA;
        private decimal _valorBaseCalculoST;
        private decimal _percentualInterno;
        private decimal _valorST;
        private decimal _valorBaseCalculoFCPST;
        private decimal _percentualFCPST;
        private decimal _valorFCPST;

        public ICMSSN201FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMSSN201FacadeFactory SetarCodigoCSOSNCST(int codigoCSOSNCST)
        {
            _codigoCSOSNCST = codigoCSOSNCST;
            return this;
        }

        public ICMSSN201FacadeFactory SetarPercentualCreditoSimples(decimal percentualCreditoSimples)
        {
            _percentualCreditoSimples = percentualCreditoSimples;
            return this;
        }

        public ICMSSN201FacadeFactory SetarValorCreditoSimples(decimal valorCreditoSimples)
        {
            _valorCreditoSimples = valorCreditoSimples;
            return this;
        }

        public ICMSSN201FacadeFactory SetarModalidadeBaseCalculoST(int modalidadeBaseCalculoST)
        {
            _modalidadeBaseCalculoST = modalidadeBaseCalculoST;
            return this;
        }

        public ICMSSN201FacadeFactory SetarPercentualMVA(decimal percentualMVA)
        {
            _percentualMVA = percentualMVA;
            return this;
        }

        public ICMSSN201FacadeFactory SetarValorBaseCalculoST(decimal valorBaseCalculoST)
        {
            _valorBaseCalculoST = valorBaseCalculoST;
            return this;
        }

        public ICMSSN201FacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;
            return this;
        }

        /// <summary>
        /// Unlike the other setters, the parameter here is spelled valorSt while the field is
        /// _valorST. Both hold the value that ends up in vICMSST.
        /// </summary>
        public ICMSSN201FacadeFactory SetarValorSt(decimal valorSt)
        {
            _valorST = valorSt;
            return this;
        }

        public ICMSSN201FacadeFactory SetarValorBaseCalculoFCPST(decimal valorBaseCalculoFCPST)
        {
            _valorBaseCalculoFCPST = valorBaseCalculoFCPST;
            return this;
        }

        public ICMSSN201FacadeFactory SetarPercentualFCPST(decimal percentualFCPST)
        {
            _percentualFCPST = percentualFCPST;
            return this;
        }

        public ICMSSN201FacadeFactory SetarValorFCPST(decimal valorFCPST)
        {
            _valorFCPST = valorFCPST;
            return this;
        }

        /// <summary>
        /// Arguments must follow the constructor order exactly: the credit values third and fourth,
        /// then the ST values, then the three FCP-ST values. Swapping two decimals here would still
        /// compile and put a number in the wrong group property.
        /// </summary>
        public IICMSSN201Facade Criar() => 
            new ICMSSN201BaseFacade(
                _origem,
                _codigoCSOSNCST,
                _percentualCreditoSimples,
                _valorCreditoSimples,
                _modalidadeBaseCalculoST,
                _percentualMVA,
                _valorBaseCalculoST,
                _percentualInterno,
                _valorST,            
                _valorBaseCalculoFCPST,
                _percentualFCPST,
                _valorFCPST
            );
    }
}
