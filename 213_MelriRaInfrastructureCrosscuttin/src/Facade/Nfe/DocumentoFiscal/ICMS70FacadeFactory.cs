/*
 * Builds an ICMS70 facade step by step, with one Setar method per value of the group. These run
 * from origin and own ICMS base, through the ST, FCP and FCP ST values, to the ICMS and ICMS ST
 * relief amounts, reasons and deduction indicator. Each returns the same factory so calls can be
 * chained, and Criar then hands every stored value to ICMS70BaseFacade in one positional call. No
 * setter checks or derives anything, the order of calls does not matter, and unset ints and
 * decimals stay zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Reusable: Criar reads the fields without clearing them, so a second Criar with no further
    /// setter calls yields a facade with the same values.
    /// </summary>
    public class ICMS70FacadeFactory
    {
        private int _origem;
        private int _modalidadeBaseCalculo;
        private decimal _percentualReducao;
        private decimal _valorBaseCalculo;
        private decimal _percentual;
        private decimal _valor;
        private int _modalidadeBaseCalculoST;
        private decimal _valorBaseCalculoST;
        private decimal _percentualMVA;
        private decimal _percentualInterno;
        /// <summary>
        /// The capitalized name is kept as is. It receives SetarValorSt and is passed in the
        /// constructor's ValorST slot, which becomes vICMSST.
        /// </summary>
        private decimal _ValorST;
        private decimal _valorBaseCalculoFCP;
        private decimal _percentualFCP;
        private decimal _valorFCP;
        private decimal _valorBaseCalculoFCPST;
        private decimal _percentualFCPST;
        private decimal _valorFCPST;
        private decimal _percentualReducaoBaseCalculoST;
        private decimal _valorIcmsDesonerado;
        /// <summary>
        /// The relief fields are declared in a different order than they are passed: Criar sends
        /// the two reason codes before this amount, matching the constructor.
        /// </summary>
        private decimal _valorIcmsDesoneradoSubstituicaoTributaria;
        private int _codigoMotivoIcmsDesonerado;
        private int _codigoMotivoIcmsStDesonerado;
        private int _indicadorDesoneracao;

        public ICMS70FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;

            return this;
        }

        public ICMS70FacadeFactory SetarModalidadeBaseCalculo(int modalidadeBaseCalculo)
        {
            _modalidadeBaseCalculo = modalidadeBaseCalculo;

            return this;
        }

        public ICMS70FacadeFactory SetarPercentualReducao(decimal percentualReducao)
        {
            _percentualReducao = percentualReducao;

            return this;
        }

        public ICMS70FacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;

            return this;
        }

        public ICMS70FacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;

            return this;
        }

        public ICMS70FacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;

            return this;
        }

        public ICMS70FacadeFactory SetarModalidadeBaseCalculoST(int modalidadeBaseCalculoST)
        {
            _modalidadeBaseCalculoST = modalidadeBaseCalculoST;

            return this;
        }

        /// <summary>
        /// The method name uses lowercase St while the field is _valorBaseCalculoST; the value goes
        /// to vBCST.
        /// </summary>
        public ICMS70FacadeFactory SetarValorBaseCalculoSt(decimal valorBaseCalculoSt)
        {
            _valorBaseCalculoST = valorBaseCalculoSt;

            return this;
        }

        public ICMS70FacadeFactory SetarPercentualMVA(decimal percentualMVA)
        {
            _percentualMVA = percentualMVA;

            return this;
        }

        public ICMS70FacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;

            return this;
        }

        public ICMS70FacadeFactory SetarValorSt(decimal valorSt)
        {
            _ValorST = valorSt;

            return this;
        }

        public ICMS70FacadeFactory SetarValorBaseCalculoFCP(decimal valorBaseCalculoFCP)
        {
            _valorBaseCalculoFCP = valorBaseCalculoFCP;

            return this;
        }

        public ICMS70FacadeFactory SetarPercentualFCP(decimal percentualFCP)
        {
            _percentualFCP = percentualFCP;

            return this;
        }

        public ICMS70FacadeFactory SetarValorFCP(decimal valorFCP)
        {
            _valorFCP = valorFCP;

            return this;
        }

        public ICMS70FacadeFactory SetarValorBaseCalculoFCPST(decimal valorBaseCalculoFCPST)
        {
            _valorBaseCalculoFCPST = valorBaseCalculoFCPST;

            return this;
        }

        public ICMS70FacadeFactory SetarPercentualFCPST(decimal percentualFCPST)
        {
            _percentualFCPST = percentualFCPST;

            return this;
        }

        public ICMS70FacadeFactory SetarValorFCPST(decimal valorFCPST)
        {
            _valorFCPST = valorFCPST;

            return this;
        }

        /// <summary>
        /// Despite its parameter name percentualReducao, this setter writes only the ST reduction
        /// (pRedBCST). The own-ICMS reduction is set by SetarPercentualReducao.
        /// </summary>
        public ICMS70FacadeFactory SetarPercentualReducaoBaseCalculoST(decimal percentualReducao)
        {
            _percentualReducaoBaseCalculoST = percentualReducao;

            return this;
        }

        public ICMS70FacadeFactory SetarValorIcmsDesonerado(decimal valorIcmsDesonerado)
        {
            _valorIcmsDesonerado = valorIcmsDesonerado;

            return this;
        }

        /// <summary>
        /// Stores the reason code for relieved ICMS, which ends up in motDesICMS; the ST
        /// counterpart below goes to motDesICMSST.
        /// </summary>
        public ICMS70FacadeFactory SetarMotivoDesoneracaoIcms(int motivoDesoneracaoIcms)
        {
            _codigoMotivoIcmsDesonerado = motivoDesoneracaoIcms;

            return this;
        }

        public ICMS70FacadeFactory SetarMotivoDesoneracaoIcmsSt(int motivoDesoneracaoIcmsSt)
        {
            _codigoMotivoIcmsStDesonerado = motivoDesoneracaoIcmsSt;

            return this;
        }

        public ICMS70FacadeFactory SetarValorIcmsDesoneradoSubstituicaoTributaria(decimal valorIcmsDesoneradoSubstituicaoTributaria)
        {
            _valorIcmsDesoneradoSubstituicaoTributaria = valorIcmsDesoneradoSubstituicaoTributaria;

            return this;
        }

        /// <summary>
        /// Ends up in indDeduzDeson; like the other ints it is sent as 0 when never set.
        /// </summary>
        public ICMS70FacadeFactory SetarIndicadorDesoneracao(int indicadorDesoneracao)
        {
            _indicadorDesoneracao = indicadorDesoneracao;

            return this;
        }

        public IICMS70Facade Criar()
        {
            // The order must match ICMS70BaseFacade's parameter list. For example,
            // _valorBaseCalculoST is eighth and _percentualMVA ninth, mirroring the constructor,
            // even though the object initializer there assigns pMVAST first. A swapped pair of
            // decimals or ints would compile and silently misfill the group.
            return new ICMS70BaseFacade(_origem, _modalidadeBaseCalculo, _percentualReducao, _valorBaseCalculo, _percentual, _valor, _modalidadeBaseCalculoST, _valorBaseCalculoST, _percentualMVA, _percentualInterno, _ValorST, _valorBaseCalculoFCP, _percentualFCP, _valorFCP, _valorBaseCalculoFCPST, _percentualFCPST, _valorFCPST, _percentualReducaoBaseCalculoST, _valorIcmsDesonerado, _codigoMotivoIcmsDesonerado, _codigoMotivoIcmsStDesonerado, _valorIcmsDesoneradoSubstituicaoTributaria, _indicadorDesoneracao);
        }
    }
}
