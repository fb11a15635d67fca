/*
 * Gathers the fields of an ICMS60 group through chained setters: origin, retained ST base and
 * amount, ST rate, substitute ICMS, retained FCP ST values, and the effective-ICMS reduction,
 * base, rate and amount. Criar forwards them to ICMS60BaseFacade, which copies them into an ICMS60
 * object. Each setter only overwrites one field and returns this, so calls may be made in any
 * order and omitted values arrive as zero.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// A factory instance can be reused: every Criar call builds a fresh facade from the current
    /// field values, and setters called afterwards affect only later facades.
    /// </summary>
    public class ICMS60FacadeFactory
    {
        private int _origem;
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
        /// Declared last but passed fifth in Criar, right after _percentualST, because that is
        /// where valorIcmsSubstituto sits in the ICMS60BaseFacade constructor. From there it ends
        /// up in vICMSSubstituto.
        /// </summary>
        private decimal _valorIcmsSubstituto;

        public ICMS60FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;

            return this;
        }

        public ICMS60FacadeFactory SetarValorBaseCalculoSTRetido(decimal valorBaseCalculoSTRetido)
        {
            _valorBaseCalculoSTRetido = valorBaseCalculoSTRetido;

            return this;
        }

        public ICMS60FacadeFactory SetarValorSTRetido(decimal valorSTRetido)
        {
            _valorSTRetido = valorSTRetido;

            return this;
        }

        public ICMS60FacadeFactory SetarValorIcmsSubstituto(decimal valorIcmsSubstituto)
        {
            _valorIcmsSubstituto = valorIcmsSubstituto;

            return this;
        }

        public ICMS60FacadeFactory SetarPercentualST(decimal percentualST)
        {
            _percentualST = percentualST;

            return this;
        }

        public ICMS60FacadeFactory SetarValorBaseCalculoFCPSTRetido(decimal valorBaseCalculoFCPSTRetido)
        {
            _valorBaseCalculoFCPSTRetido = valorBaseCalculoFCPSTRetido;

            return this;
        }

        public ICMS60FacadeFactory SetarPercentualFCPSTRetido(decimal percentualFCPSTRetido)
        {
            _percentualFCPSTRetido = percentualFCPSTRetido;

            return this;
        }

        public ICMS60FacadeFactory SetarValorFCPSTRetido(decimal valorFCPSTRetido)
        {
            _valorFCPSTRetido = valorFCPSTRetido;

            return this;
        }

        public ICMS60FacadeFactory SetarPercentualReducaoBaseCalculoIcmsEfetivo(decimal percentualReducaoBaseCalculoIcmsEfetivo)
        {
            _percentualReducaoBaseCalculoIcmsEfetivo = percentualReducaoBaseCalculoIcmsEfetivo;

            return this;
        }

        public ICMS60FacadeFactory SetarValorBaseCalculoIcmsEfetivo(decimal valorBaseCalculoIcmsEfetivo)
        {
            _valorBaseCalculoIcmsEfetivo = valorBaseCalculoIcmsEfetivo;

            return this;
        }

        public ICMS60FacadeFactory SetarPercentualIcmsEfetivo(decimal percentualIcmsEfetivo)
        {
            _percentualIcmsEfetivo = percentualIcmsEfetivo;

            return this;
        }

        public ICMS60FacadeFactory SetarValorIcmsEfetivo(decimal valorIcmsEfetivo)
        {
            _valorIcmsEfetivo = valorIcmsEfetivo;

            return this;
        }

        public IICMS60Facade Criar()
        {
            // The argument order must match the constructor. For example, the second and third
            // arguments become vBCSTRet and vICMSSTRet, so swapping them would put the retained
            // base in the amount field without any compile error.
            return new ICMS60BaseFacade(_origem, _valorBaseCalculoSTRetido, _valorSTRetido, _percentualST, _valorIcmsSubstituto, _valorBaseCalculoFCPSTRetido, _percentualFCPSTRetido, _valorFCPSTRetido, _percentualReducaoBaseCalculoIcmsEfetivo, _valorBaseCalculoIcmsEfetivo, _percentualIcmsEfetivo, _valorIcmsEfetivo);
        }
    }
}
