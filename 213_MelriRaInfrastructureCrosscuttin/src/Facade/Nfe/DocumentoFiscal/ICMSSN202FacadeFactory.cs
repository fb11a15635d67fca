/*
 * Collects the values of one ICMS group through chained setters and passes them, in a fixed
 * positional order, to a new ICMSSN202BaseFacade when Criar is called. Each Setar method only
 * stores its argument in a private field and returns the same factory. Calls can therefore be
 * chained in any order and repeated, and the last value set wins. Nothing is validated or
 * computed, and a setter that is never called leaves its field at the type default of zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN202FacadeFactory
    {
        /// <summary>
        /// Every field is a value type, so Criar passes copies; setters called after Criar do not
        /// change a facade that was already built.
        /// </summary>
        private int _origem;
        private int _codigoCSOSNCST;
        private int _modalidadeBaseCalculoST;
        private decimal _percentualMVA;
        private decimal _valorBaseCalculoST;
        private decimal _percentualInterno;
        private decimal _valorST;
        private decimal _valorBaseCalculoFCPST;
        private decimal _percentualFCPST;
        private decimal _valorFCPST;

        public ICMSSN202FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMSSN202FacadeFactory SetarCodigoCSOSNCST(int codigoCSOSNCST)
        {
            _codigoCSOSNCST = codigoCSOSNCST;
            return this;
        }

        public ICMSSN202FacadeFactory SetarModalidadeBaseCalculoST(int modalidadeBaseCalculoST)
        {
            _modalidadeBaseCalculoST = modalidadeBaseCalculoST;
            return this;
        }

        public ICMSSN202FacadeFactory SetarPercentualMVA(decimal percentualMVA)
        {
            _percentualMVA = percentualMVA;
            return this;
        }


        public ICMSSN202FacadeFactory SetarValorBaseCalculoST(decimal valorBaseCalculoST)
        {
            _valorBaseCalculoST = valorBaseCalculoST;
            return this;
        }

        public ICMSSN202FacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;
            return this;
        }

        public ICMSSN202FacadeFactory SetarValorSt(decimal valorSt)
        {
            _valorST = valorSt;
            return this;
        }

        public ICMSSN202FacadeFactory SetarValorBaseCalculoFCPST(decimal valorBaseCalculoFCPST)
        {
            _valorBaseCalculoFCPST = valorBaseCalculoFCPST;
            return this;
        }

        public ICMSSN202FacadeFactory SetarPercentualFCPST(decimal percentualFCPST)
        {
            _percentualFCPST = percentualFCPST;
            return this;
        }

        public ICMSSN202FacadeFactory SetarValorFCPST(decimal valorFCPST)
        {
            _valorFCPST = valorFCPST;
            return this;
        }

        /// <summary>
        /// Arguments are matched by position, not by name, so this order must follow the
        /// ICMSSN202BaseFacade constructor; swapping two decimals would compile and silently move a
        /// value into the wrong tag. Each call builds a new facade, and the factory keeps its state
        /// for further calls.
        /// </summary>
        public IICMSSN202Facade Criar()
        {
            return new ICMSSN202BaseFacade(_origem, _codigoCSOSNCST, _modalidadeBaseCalculoST, _percentualMVA, _valorBaseCalculoST, _percentualInterno, _valorST, _valorBaseCalculoFCPST, _percentualFCPST, _valorFCPST);
        }
    }
}
