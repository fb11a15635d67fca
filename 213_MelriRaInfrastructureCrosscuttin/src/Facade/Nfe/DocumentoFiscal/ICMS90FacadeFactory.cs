/*
 * Accumulates the values of an ICMS90 group through chained setters, each storing one field and
 * returning the factory. Criar passes all of them to ICMS90BaseFacade, which copies them into an
 * ICMS90 object. The group covers origin, own ICMS, ST, FCP and FCP ST values, one relief amount
 * with its reason and deduction indicator, a benefit code, and operation, deferral and effective
 * FCP amounts. Calls may come in any order, the last call for a field wins, and anything never set
 * reaches the facade as zero or null.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Reusable: each Criar builds a new facade from the field values at that moment and leaves the
    /// fields as they are for later calls.
    /// </summary>
    public class ICMS90FacadeFactory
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
        private decimal _ValorST;
        private decimal _valorBaseCalculoFCP;
        private decimal _percentualFCP;
        private decimal _valorFCP;
        private decimal _valorBaseCalculoFCPST;
        private decimal _percentualFCPST;
        private decimal _valorFCPST;
        private decimal _percentualReducaoBaseCalculoST;
        private decimal _valorIcmsDesonerado;
        private int _codigoMotivoIcmsDesonerado;
        private int _indicadorDesoneracao;
        /// <summary>
        /// Kept raw here; the only cleanup of this code happens when ICMS90BaseFacade builds
        /// cBenefRBC. It stays null if SetarCodigoBeneficioFiscal is never called.
        /// </summary>
        private string _codigoBeneficioFiscal;
        /// <summary>
        /// These operation, deferral and effective FCP fields have no counterpart in the ICMS70
        /// factory. They map to vICMSOp, pDif, vICMSDif, pFCPDif, vFCPDif and vFCPEfet.
        /// </summary>
        private decimal _valorOperacao;
        private decimal _percentualDIF;
        private decimal _valorDIF;
        private decimal _percentualFCPDiferimento;
        private decimal _valorFCPDiferimento;
        private decimal _valorFCPEfetivo;

        public ICMS90FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;

            return this;
        }

        public ICMS90FacadeFactory SetarModalidadeBaseCalculo(int modalidadeBaseCalculo)
        {
            _modalidadeBaseCalculo = modalidadeBaseCalculo;

            return this;
        }

        public ICMS90FacadeFactory SetarPercentualReducao(decimal percentualReducao)
        {
            _percentualReducao = percentualReducao;

            return this;
        }

        public ICMS90FacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;

            return this;
        }

        public ICMS90FacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;

            return this;
        }

        public ICMS90FacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;

            return this;
        }

        public ICMS90FacadeFactory SetarModalidadeBaseCalculoST(int modalidadeBaseCalculoST)
        {
            _modalidadeBaseCalculoST = modalidadeBaseCalculoST;

            return this;
        }

        /// <summary>
        /// Unlike the ICMS70 factory, this setter is spelled with uppercase ST; the value still
        /// reaches vBCST.
        /// </summary>
        public ICMS90FacadeFactory SetarValorBaseCalculoST(decimal valorBaseCalculoST)
        {
            _valorBaseCalculoST = valorBaseCalculoST;

            return this;
        }

        public ICMS90FacadeFactory SetarPercentualMVA(decimal percentualMVA)
        {
            _percentualMVA = percentualMVA;

            return this;
        }

        public ICMS90FacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;

            return this;
        }

        /// <summary>
        /// Sets _ValorST, which becomes vICMSST.
        /// </summary>
        public ICMS90FacadeFactory SetarValorSt(decimal valorSt)
        {
            _ValorST = valorSt;

            return this;
        }

        public ICMS90FacadeFactory SetarValorBaseCalculoFCP(decimal valorBaseCalculoFCP)
        {
            _valorBaseCalculoFCP = valorBaseCalculoFCP;

            return this;
        }

        public ICMS90FacadeFactory SetarPercentualFCP(decimal percentualFCP)
        {
            _percentualFCP = percentualFCP;

            return this;
        }

        public ICMS90FacadeFactory SetarValorFCP(decimal valorFCP)
        {
            _valorFCP = valorFCP;

            return this;
        }

        public ICMS90FacadeFactory SetarValorBaseCalculoFCPST(decimal valorBaseCalculoFCPST)
        {
            _valorBaseCalculoFCPST = valorBaseCalculoFCPST;

            return this;
        }

        public ICMS90FacadeFactory SetarPercentualFCPST(decimal percentualFCPST)
        {
            _percentualFCPST = percentualFCPST;

            return this;
        }

        public ICMS90FacadeFactory SetarValorFCPST(decimal valorFCPST)
        {
            _valorFCPST = valorFCPST;

            return this;
        }

        /// <summary>
        /// Despite the parameter name percentualReducao, this writes only the ST reduction that
        /// becomes pRedBCST. The own-ICMS reduction comes from SetarPercentualReducao.
        /// </summary>
        public ICMS90FacadeFactory SetarPercentualReducaoBaseCalculoST(decimal percentualReducao)
        {
            _percentualReducaoBaseCalculoST = percentualReducao;

            return this;
        }

        public ICMS90FacadeFactory SetarValorIcmsDesonerado(decimal valorIcmsDesonerado)
        {
            _valorIcmsDesonerado = valorIcmsDesonerado;

            return this;
        }

        /// <summary>
        /// This group has a single relief reason, which reaches motDesICMS; there is no ST relief
        /// reason or ST relief amount here.
        /// </summary>
        public ICMS90FacadeFactory SetarMotivoDesoneracaoIcms(int motivoDesoneracaoIcms)
        {
            _codigoMotivoIcmsDesonerado = motivoDesoneracaoIcms;

            return this;
        }

        public ICMS90FacadeFactory SetarIndicadorDesoneracao(int indicadorDesoneracao)
        {
            _indicadorDesoneracao = indicadorDesoneracao;

            return this;
        }

        /// <summary>
        /// Accepts any string, including null or blank; no trimming is done at this point.
        /// </summary>
        public ICMS90FacadeFactory SetarCodigoBeneficioFiscal(string codigoBeneficioFiscal)
        {
            _codigoBeneficioFiscal = codigoBeneficioFiscal;

            return this;
        }

        public ICMS90FacadeFactory SetarValorOperacao(decimal valorOperacao)
        {
            _valorOperacao = valorOperacao;

            return this;
        }

        public ICMS90FacadeFactory SetarPercentualDIF(decimal percentualDIF)
        {
            _percentualDIF = percentualDIF;

            return this;
        }

        public ICMS90FacadeFactory SetarValorDIF(decimal valorDIF)
        {
            _valorDIF = valorDIF;

            return this;
        }

        /// <summary>
        /// The deferral FCP rate and amount go to pFCPDif and vFCPDif, separate from the ICMS
        /// deferral set by SetarPercentualDIF and SetarValorDIF.
        /// </summary>
        public ICMS90FacadeFactory SetarPercentualFCPDiferimento(decimal percentualFCPDiferimento)
        {
            _percentualFCPDiferimento = percentualFCPDiferimento;

            return this;
        }

        public ICMS90FacadeFactory SetarValorFCPDiferimento(decimal valorFCPDiferimento)
        {
            _valorFCPDiferimento = valorFCPDiferimento;

            return this;
        }

        /// <summary>
        /// Feeds vFCPEfet, the last constructor argument.
        /// </summary>
        public ICMS90FacadeFactory SetarValorFCPEfetivo(decimal valorFCPEfetivo)
        {
            _valorFCPEfetivo = valorFCPEfetivo;

            return this;
        }

        public IICMS90Facade Criar()
        {
            // This positional call must mirror the ICMS90BaseFacade constructor.
            // _codigoBeneficioFiscal sits between _indicadorDesoneracao and _valorOperacao and is
            // the only string among the arguments, so moving it would fail to compile. Two
            // adjacent decimals such as _percentualDIF and _valorDIF, however, could be swapped
            // unnoticed.
            return new ICMS90BaseFacade(_origem, _modalidadeBaseCalculo, _percentualReducao, _valorBaseCalculo, _percentual, _valor, _modalidadeBaseCalculoST, _valorBaseCalculoST, _percentualMVA, _percentualInterno, _ValorST, _valorBaseCalculoFCP, _percentualFCP, _valorFCP, _valorBaseCalculoFCPST, _percentualFCPST, _valorFCPST, _percentualReducaoBaseCalculoST, _valorIcmsDesonerado, _codigoMotivoIcmsDesonerado, _indicadorDesoneracao, _codigoBeneficioFiscal, _valorOperacao, _percentualDIF, _valorDIF, _percentualFCPDiferimento, _valorFCPDiferimento, _valorFCPEfetivo);
        }
    }
}
