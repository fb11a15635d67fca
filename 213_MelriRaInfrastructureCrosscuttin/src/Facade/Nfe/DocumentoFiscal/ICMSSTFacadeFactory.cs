/*
 * Builds an ICMSSTBaseFacade from values collected through chained setters. Each Setar method
 * writes one private field and returns the same factory, so callers can set values in any order
 * and overwrite them. Any value left unset reaches the ICMSST tag as zero. Alongside the retained
 * ST values, the factory carries destination ST values and effective ICMS values. It passes all of
 * them through unchanged, since neither the setters nor Criar compute or validate anything.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSTFacadeFactory
    {
        /// <summary>
        /// Only Criar reads these fields, and their declaration order does not match the
        /// constructor's parameter order.
        /// </summary>
        private int _origem;
        private int _cst;
        private decimal _valorBaseCalculoSTRetido;
        private decimal _valorSTRetido;
        private decimal _valorBaseCalculoSTDestino;
        private decimal _valorSTDestino;
        private decimal _percentualST;
        private decimal _valorIcmsSubstituto;
        private decimal _valorBaseCalculoFCPSTRetido;
        private decimal _percentualFCPSTRetido;
        private decimal _valorFCPSTRetido;
        private decimal _percentualReducaoBaseCalculoIcmsEfetivo;
        private decimal _valorBaseCalculoIcmsEfetivo;
        private decimal _percentualIcmsEfetivo;
        private decimal _valorIcmsEfetivo;

        public ICMSSTFacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMSSTFacadeFactory SetarCst(int cst)
        {
            _cst = cst;
            return this;
        }

        public ICMSSTFacadeFactory SetarPercentualST(decimal percentualST)
        {
            _percentualST = percentualST;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorBaseCalculoSTRetido(decimal valorBaseCalculoSTRetido)
        {
            _valorBaseCalculoSTRetido = valorBaseCalculoSTRetido;
            return this;
        }

        /// <summary>
        /// Stored here, but passed to the constructor after the ST percentage and the substitute
        /// ICMS value, not next to the retained base.
        /// </summary>
        public ICMSSTFacadeFactory SetarValorSTRetido(decimal valorSTRetido)
        {
            _valorSTRetido = valorSTRetido;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorBaseCalculoSTDestino(decimal valorBaseCalculoSTDestino)
        {
            _valorBaseCalculoSTDestino = valorBaseCalculoSTDestino;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorSTDestino(decimal valorSTDestino)
        {
            _valorSTDestino = valorSTDestino;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorIcmsSubstituto(decimal valorIcmsSubstituto)
        {
            _valorIcmsSubstituto = valorIcmsSubstituto;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorBaseCalculoFCPSTRetido(decimal valorBaseCalculoFCPSTRetido)
        {
            _valorBaseCalculoFCPSTRetido = valorBaseCalculoFCPSTRetido;
            return this;
        }

        public ICMSSTFacadeFactory SetarPercentualFCPSTRetido(decimal percentualFCPSTRetido)
        {
            _percentualFCPSTRetido = percentualFCPSTRetido;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorFCPSTRetido(decimal valorFCPSTRetido)
        {
            _valorFCPSTRetido = valorFCPSTRetido;
            return this;
        }

        /// <summary>
        /// The four effective ICMS values are independent: setting a reduction of 10 on a base of
        /// 100 does not fill the effective base with 90, which must be set with
        /// SetarValorBaseCalculoIcmsEfetivo.
        /// </summary>
        public ICMSSTFacadeFactory SetarPercentualReducaoBaseCalculoIcmsEfetivo(decimal percentualReducaoBaseCalculoIcmsEfetivo)
        {
            _percentualReducaoBaseCalculoIcmsEfetivo = percentualReducaoBaseCalculoIcmsEfetivo;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorBaseCalculoIcmsEfetivo(decimal valorBaseCalculoIcmsEfetivo)
        {
            _valorBaseCalculoIcmsEfetivo = valorBaseCalculoIcmsEfetivo;
            return this;
        }

        public ICMSSTFacadeFactory SetarPercentualIcmsEfetivo(decimal percentualIcmsEfetivo)
        {
            _percentualIcmsEfetivo = percentualIcmsEfetivo;
            return this;
        }

        public ICMSSTFacadeFactory SetarValorIcmsEfetivo(decimal valorIcmsEfetivo)
        {
            _valorIcmsEfetivo = valorIcmsEfetivo;
            return this;
        }

        /// <summary>
        /// Arguments are bound by position, and all after the first two are decimals. This list
        /// must therefore keep the constructor's sequence: retained base, ST percentage, substitute
        /// value, retained ST, destination base and value, the FCP ST triple, then the effective
        /// ICMS quartet. A swap would compile silently. Each call yields a new facade from the
        /// current field values.
        /// </summary>
        public IICMSSTFacade Criar()
        {
            return new ICMSSTBaseFacade(_origem, _cst, _valorBaseCalculoSTRetido, _percentualST, _valorIcmsSubstituto,
            _valorSTRetido, _valorBaseCalculoSTDestino, _valorSTDestino, _valorBaseCalculoFCPSTRetido,
                _percentualFCPSTRetido, _valorFCPSTRetido, _percentualReducaoBaseCalculoIcmsEfetivo, _valorBaseCalculoIcmsEfetivo, _percentualIcmsEfetivo, _valorIcmsEfetivo);
        }
    }
}
