/*
 * Accumulates the twelve ICMS30 values through chained setters and turns them into an
 * ICMS30BaseFacade when Criar is called. Each setter overwrites one field and returns this, so
 * calls may come in any order and the last value set for a field wins. Every Criar call builds a
 * new facade from the current fields, and any field never set is passed as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS30FacadeFactory
    {
        private int _origem;
        /// <summary>
        /// This factory has no plain modality or base; the ST modality is its only modality field.
        /// </summary>
        private int _modalidadeBaseCalculoST;
        private decimal _valorBaseCalculoST;
        /// <summary>
        /// Stored as given; no ST base is computed from it, so _valorBaseCalculoST stays 0 until
        /// SetarValorBaseCalculoSt runs.
        /// </summary>
        private decimal _percentualMVA;
        private decimal _percentualInterno;
        private decimal _ValorST;
        private decimal _valorBaseCalculoFCPST;
        private decimal _percentualFCPST;
        private decimal _valorFCPST;
        /// <summary>
        /// The Deson value, reason and indicator are set independently and each defaults to 0.
        /// </summary>
        private decimal _valorIcmsDesonerado;
        private int _motivoDesoneracaoIcms;
        private int _indicadorDesoneracao;

        public ICMS30FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }
        public ICMS30FacadeFactory SetarModalidadeBaseCalculoSt(int modalidadeBaseCalculoSt)
        {
            _modalidadeBaseCalculoST = modalidadeBaseCalculoSt;
            return this;
        }
        public ICMS30FacadeFactory SetarValorBaseCalculoSt(decimal valorBaseCalculoSt)
        {
            _valorBaseCalculoST = valorBaseCalculoSt;
            return this;
        }
        public ICMS30FacadeFactory SetarPercentualMVA(decimal percentualMVA)
        {
            _percentualMVA = percentualMVA;
            return this;
        }
        public ICMS30FacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;
            return this;
        }
        /// <summary>
        /// Fills _ValorST, which the facade writes to vICMSST.
        /// </summary>
        public ICMS30FacadeFactory SetarValorSt(decimal valorSt)
        {
            _ValorST = valorSt;
            return this;
        }
        /// <summary>
        /// The FCP ST base, percent and value are separate. For example, setting a base of 200 and
        /// a percent of 2 leaves the value at 0 unless SetarValorFCPST is called.
        /// </summary>
        public ICMS30FacadeFactory SetarValorBaseCalculoFCPST(decimal valorBaseCalculoFCPST)
        {
            _valorBaseCalculoFCPST = valorBaseCalculoFCPST;
            return this;
        }
        public ICMS30FacadeFactory SetarPercentualFCPST(decimal percentualFCPST)
        {
            _percentualFCPST = percentualFCPST;
            return this;
        }
        public ICMS30FacadeFactory SetarValorFCPST(decimal valorFCPST)
        {
            _valorFCPST = valorFCPST;
            return this;
        }
        public ICMS30FacadeFactory SetarValorIcmsDesonerado(decimal valorIcmsDesonerado)
        {
            _valorIcmsDesonerado = valorIcmsDesonerado;
            return this;
        }
        public ICMS30FacadeFactory SetarMotivoDesoneracaoIcms(int motivoDesoneracaoIcms)
        {
            _motivoDesoneracaoIcms = motivoDesoneracaoIcms;
            return this;
        }
        public ICMS30FacadeFactory SetarIndicadorDesoneracao(int indicadorDesoneracao)
        {
            _indicadorDesoneracao = indicadorDesoneracao;
            return this;
        }

        public IICMS30Facade Criar()
        {
            // There are twelve positional arguments, eight decimals and four ints. The order must
            // track the ICMS30BaseFacade constructor, because two swapped values of the same type
            // still compile.
            return new ICMS30BaseFacade(
                _origem,
                _modalidadeBaseCalculoST,
                _valorBaseCalculoST,
                _percentualMVA,
                _percentualInterno,
                _ValorST,
                _valorBaseCalculoFCPST,
                _percentualFCPST,
                _valorFCPST,
                _valorIcmsDesonerado,
                _motivoDesoneracaoIcms,
                _indicadorDesoneracao
                );
        }
    }
}
