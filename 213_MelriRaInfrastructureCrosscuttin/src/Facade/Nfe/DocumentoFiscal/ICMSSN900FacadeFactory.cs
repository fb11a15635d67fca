/*
 * Gathers the values of an ICMSSN900 group through fluent setters and builds an
 * ICMSSN900BaseFacade from them in Criar. Every Setar method only assigns one field and returns
 * the same factory. The caller chooses which values to set and in which order, and a repeated call
 * overwrites the earlier value. Fields that are never set reach the facade as zero, and nothing
 * here computes a tax amount from a base and a rate.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN900FacadeFactory
    {
        /// <summary>
        /// Each field is written only by its own setter and read only by Criar.
        /// </summary>
        private int _origem;
        private int _codigoCSOSNCST;
        private int _modalidadeBaseCalculo;
        private decimal _valorBaseCalculo;
        private decimal _percentualReducao;
        private decimal _percentual;
        private decimal _valor;
        private int _modalidadeBaseCalculoST;
        private decimal _percentualMVA;
        private decimal _valorBaseCalculoST;
        private decimal _percentualInterno;
        private decimal _valorST;
        private decimal _percentualCreditoSimples;
        private decimal _valorCreditoSimples;
        private decimal _valorBaseCalculoFCPST;
        private decimal _percentualFCPST;
        private decimal _valorFCPST;

        public ICMSSN900FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMSSN900FacadeFactory SetarCodigoCSOSNCST(int codigoCSOSNCST)
        {
            _codigoCSOSNCST = codigoCSOSNCST;
            return this;
        }

        public ICMSSN900FacadeFactory SetarModalidadeBaseCalculo(int modalidadeBaseCalculo)
        {
            _modalidadeBaseCalculo = modalidadeBaseCalculo;
            return this;
        }

        public ICMSSN900FacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public ICMSSN900FacadeFactory SetarPercentualReducao(decimal percentualReducao)
        {
            _percentualReducao = percentualReducao;
            return this;
        }

        /// <summary>
        /// Worked example: SetarValorBaseCalculo(100m) with SetarPercentual(18m) leaves _valor at 0
        /// unless SetarValor(18m) is also called; the caller supplies the result as well as its
        /// inputs.
        /// </summary>
        public ICMSSN900FacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public ICMSSN900FacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public ICMSSN900FacadeFactory SetarModalidadeBaseCalculoSt(int modalidadeBaseCalculoSt)
        {
            _modalidadeBaseCalculoST = modalidadeBaseCalculoSt;
            return this;
        }

        public ICMSSN900FacadeFactory SetarPercentualMVA(decimal percentualMVA)
        {
            _percentualMVA = percentualMVA;
            return this;
        }

        public ICMSSN900FacadeFactory SetarValorBaseCalculoSt(decimal valorBaseCalculoSt)
        {
            _valorBaseCalculoST = valorBaseCalculoSt;
            return this;
        }

        /// <summary>
        /// This value reaches the facade through its percentualInterno parameter, which the facade
        /// stores in pICMSST.
        /// </summary>
        public ICMSSN900FacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;
            return this;
        }

        public ICMSSN900FacadeFactory SetarValorSt(decimal valorSt)
        {
            _valorST = valorSt;
            return this;
        }

        /// <summary>
        /// The Simples credit rate and amount are kept in separate fields and never checked against
        /// each other.
        /// </summary>
        public ICMSSN900FacadeFactory SetarPercentualCreditoSimples(decimal percentualCreditoSimples)
        {
            _percentualCreditoSimples = percentualCreditoSimples;
            return this;
        }

        public ICMSSN900FacadeFactory SetarValorCreditoSimples(decimal valorCreditoSimples)
        {
            _valorCreditoSimples = valorCreditoSimples;
            return this;
        }

        public ICMSSN900FacadeFactory SetarValorBaseCalculoFCPST(decimal valorBaseCalculoFCPST)
        {
            _valorBaseCalculoFCPST = valorBaseCalculoFCPST;
            return this;
        }

        public ICMSSN900FacadeFactory SetarPercentualFCPST(decimal percentualFCPST)
        {
            _percentualFCPST = percentualFCPST;
            return this;
        }

        public ICMSSN900FacadeFactory SetarValorFCPST(decimal valorFCPST)
        {
            _valorFCPST = valorFCPST;
            return this;
        }

        /// <summary>
        /// Seventeen arguments are matched by position; three are ints and the rest decimals, so
        /// placing two decimals out of order would compile and write a value into the wrong tag.
        /// This order mirrors the ICMSSN900BaseFacade constructor. Each call returns a new facade
        /// holding copies of the current field values, and the factory remains usable afterwards.
        /// </summary>
        public IICMSSN900Facade Criar()
        {
            return new ICMSSN900BaseFacade(_origem, _codigoCSOSNCST, _modalidadeBaseCalculo, _valorBaseCalculo, _percentualReducao, _percentual, _valor, _modalidadeBaseCalculoST, _percentualMVA, _valorBaseCalculoST, _percentualInterno, _valorST, _percentualCreditoSimples, _valorCreditoSimples, _valorBaseCalculoFCPST, _percentualFCPST, _valorFCPST);
        }
    }
}
