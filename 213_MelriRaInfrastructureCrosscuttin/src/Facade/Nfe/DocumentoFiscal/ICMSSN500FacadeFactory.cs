/*
 * Accumulates the values of an ICMSSN500 group through fluent setters and turns them into an
 * ICMSSN500BaseFacade on Criar. Each Setar method stores one argument and returns this, so any
 * subset may be set, in any order; unset fields stay zero and are passed through as zero. No value
 * is derived from another. For example, calling only SetarValorBaseCalculoSTRetido(100m) and
 * SetarPercentualST(18m) yields vBCSTRet 100 and pST 18, while vICMSSTRet remains 0.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN500FacadeFactory
    {
        /// <summary>
        /// Each field is written only by its own setter and read only by Criar; being value types,
        /// the fields are copied into the facade.
        /// </summary>
        private int _origem;
        private int _codigoCSOSNCST;
        private decimal _valorBaseCalculoSTRetido;
        private decimal _valorSTRetido;
        private decimal _percentualST;
        private decimal _valorBaseCalculoFCPSTRetido;
        private decimal _percentualFCPSTRetido;
        private decimal _valorFCPSTRetido;
        private decimal _percentualReducaoBaseCalculoIcmsEfetivo;
        private decimal _valorBaseCalculoIcmsEfetivo;
        private decimal _percentualIcmsEfetivo;
        private decimal _valorIcmsEfetivo;
        /// <summary>
        /// Declared last but passed fourth to the facade constructor; declaration order has no
        /// bearing on the call in Criar.
        /// </summary>
        private decimal _valorIcmsSubstituto;

        public ICMSSN500FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMSSN500FacadeFactory SetarCodigoCSOSNCST(int codigoCSOSNCST)
        {
            _codigoCSOSNCST = codigoCSOSNCST;
            return this;
        }

        public ICMSSN500FacadeFactory SetarValorBaseCalculoSTRetido(decimal valorBaseCalculoSTRetido)
        {
            _valorBaseCalculoSTRetido = valorBaseCalculoSTRetido;
            return this;
        }

        /// <summary>
        /// The lowercase St in this setter's name still refers to _valorSTRetido, which ends up in
        /// vICMSSTRet.
        /// </summary>
        public ICMSSN500FacadeFactory SetarValorStRetido(decimal valorStRetido)
        {
            _valorSTRetido = valorStRetido;
            return this;
        }

        public ICMSSN500FacadeFactory SetarPercentualST(decimal percentualST)
        {
            _percentualST = percentualST;
            return this;
        }

        public ICMSSN500FacadeFactory SetarValorIcmsSubstituto(decimal valorIcmsSubstituto)
        {
            _valorIcmsSubstituto = valorIcmsSubstituto;
            return this;
        }

        public ICMSSN500FacadeFactory SetarValorBaseCalculoFCPSTRetido(decimal valorBaseCalculoFCPSTRetido)
        {
            _valorBaseCalculoFCPSTRetido = valorBaseCalculoFCPSTRetido;
            return this;
        }

        public ICMSSN500FacadeFactory SetarPercentualFCPSTRetido(decimal percentualFCPSTRetido)
        {
            _percentualFCPSTRetido = percentualFCPSTRetido;
            return this;
        }

        public ICMSSN500FacadeFactory SetarValorFCPSTRetido(decimal valorFCPSTRetido)
        {
            _valorFCPSTRetido = valorFCPSTRetido;
            return this;
        }

        public ICMSSN500FacadeFactory SetarPercentualReducaoBaseCalculoIcmsEfetivo(decimal percentualReducaoBaseCalculoIcmsEfetivo)
        {
            _percentualReducaoBaseCalculoIcmsEfetivo = percentualReducaoBaseCalculoIcmsEfetivo;
            return this;
        }

        public ICMSSN500FacadeFactory SetarValorBaseCalculoIcmsEfetivo(decimal valorBaseCalculoIcmsEfetivo)
        {
            _valorBaseCalculoIcmsEfetivo = valorBaseCalculoIcmsEfetivo;
            return this;
        }

        public ICMSSN500FacadeFactory SetarPercentualIcmsEfetivo(decimal percentualIcmsEfetivo)
        {
            _percentualIcmsEfetivo = percentualIcmsEfetivo;
            return this;
        }

        public ICMSSN500FacadeFactory SetarValorIcmsEfetivo(decimal valorIcmsEfetivo)
        {
            _valorIcmsEfetivo = valorIcmsEfetivo;
            return this;
        }

        /// <summary>
        /// Thirteen arguments are matched by position, and all but the first two are decimals, so a
        /// misordered argument would compile and land in the wrong tag; this order mirrors the
        /// ICMSSN500BaseFacade parameter list. The factory keeps its state after Criar, so it can
        /// produce further facades, each built from the field values current at that call.
        /// </summary>
        public IICMSSN500Facade Criar()
        {
            return new ICMSSN500BaseFacade(_origem, _codigoCSOSNCST, _valorBaseCalculoSTRetido, _valorSTRetido, _percentualST,
                _valorIcmsSubstituto, _valorBaseCalculoFCPSTRetido, _percentualFCPSTRetido, _valorFCPSTRetido,
                _percentualReducaoBaseCalculoIcmsEfetivo, _valorBaseCalculoIcmsEfetivo, _percentualIcmsEfetivo, _valorIcmsEfetivo);
        }
    }
}
