/*
 * Turns flat ICMS inputs into the single ICMSBasico variant that ICMS.ComTipoIcms takes. Callers
 * set values through the chained Setar methods in any order and then call Criar. Criar picks the
 * variant and copies only the fields that variant uses. The fields persist after Criar, so one
 * factory can build several objects, each reflecting the values set most recently.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos
{
    public class IcmsFactory
    {
        /// <summary>
        /// Defaults to 0, which Criar matches as CST 00. A factory with nothing set therefore
        /// yields an ICMS00 with zero values.
        /// </summary>
        private int _codigoSituacaoTributaria;
        private bool _isSimplesNacional;
        private bool _isOutraUf;
        private decimal _percentualIcms;
        private decimal _baseCalculoIcms;
        private decimal _valorIcms;
        private decimal _percentualReducaoBaseCalculo;
        private decimal _valorBaseCalculoSTRetido;
        private decimal _valorIcmsSTRetido;
        private decimal _percentualIcmsSTRetido;
        private decimal _valorCredito;

        public IcmsFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributario)
        {
            _codigoSituacaoTributaria = codigoSituacaoTributario;
            return this;
        }

        public IcmsFactory SetarIsSimplesNacional(bool isSimplesNacional)
        {
            _isSimplesNacional = isSimplesNacional;
            return this;
        }

        public IcmsFactory SetarIsOutraUf(bool isOutraUf)
        {
            _isOutraUf = isOutraUf;
            return this;
        }

        public IcmsFactory SetarPercentualIcms(decimal percentualIcms)
        {
            _percentualIcms = percentualIcms;
            return this;
        }

        public IcmsFactory SetarBaseCalculoIcms(decimal baseCalculoIcms)
        {
            _baseCalculoIcms = baseCalculoIcms;
            return this;
        }

        public IcmsFactory SetarValorIcms(decimal valorIcms)
        {
            _valorIcms = valorIcms;
            return this;
        }

        public IcmsFactory SetarPercentualReducaoBaseCalculo(decimal percentualReducaoBaseCalculo)
        {
            _percentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            return this;
        }

        public IcmsFactory SetarValorBaseCalculoSTRetido(decimal valorBaseCalculoSTRetido)
        {
            _valorBaseCalculoSTRetido = valorBaseCalculoSTRetido;
            return this;
        }

        public IcmsFactory SetarValorIcmsSTRetido(decimal valorIcmsSTRetido)
        {
            _valorIcmsSTRetido = valorIcmsSTRetido;
            return this;
        }

        public IcmsFactory SetarPercentualIcmsSTRetido(decimal percentualIcmsSTRetido)
        {
            _percentualIcmsSTRetido = percentualIcmsSTRetido;
            return this;
        }

        public IcmsFactory SetarValorCredito(decimal valorCredito)
        {
            _valorCredito = valorCredito;
            return this;
        }

        public ICMSBasico Criar()
        {
            // Precedence is _isOutraUf first, then _isSimplesNacional, and only then the situation
            // code. With both flags true, the result is ICMSOutraUF.
            if (_isOutraUf)
            {
                return ICMSOutraUF.Criar()
                    .ComPercentualReducaoBaseCalculoOutraUf(_percentualReducaoBaseCalculo)
                    .ComPercentualIcmsOutraUf(_percentualIcms)
                    .ComValorBaseCalculoOutraUf(_baseCalculoIcms)
                    .ComValorIcmsOutraUf(_valorIcms);
            }
            // The Simples Nacional variant receives none of the stored values.
            if (_isSimplesNacional) return ICMSSN.Criar();
            switch (_codigoSituacaoTributaria)
            {
                case 00: return ICMS00.Criar()
                    .ComPercentualIcms(_percentualIcms)
                    .ComValorBaseCalculo(_baseCalculoIcms)
                    .ComValorIcms(_valorIcms);

                case 20: return ICMS20.Criar()
                    .ComPercentualReducaoBaseCalculo(_percentualReducaoBaseCalculo)
                    .ComPercentualIcms(_percentualIcms)
                    .ComValorBaseCalculo(_baseCalculoIcms)
                    .ComValorIcms(_valorIcms);

                // CSTs 40, 41 and 51 share ICMS45, which keeps the code as two-digit text, so 41
                // becomes "41".
                case 40:
                case 41:
                case 51:
                    return ICMS45.Criar()
                        .ComCST(_codigoSituacaoTributaria.ToString("00"));

                // CST 60 copies only the retained-ST values and the credit. The plain rate, base
                // and ICMS value are ignored here.
                case 60: return ICMS60.Criar()
                    .ComPercentualIcmsSTRetido(_percentualIcmsSTRetido)
                    .ComValorBaseCalculoSTRetido(_valorBaseCalculoSTRetido)
                    .ComValorIcmsSTRetido(_valorIcmsSTRetido)
                    .ComValorCredito(_valorCredito);

                // CST 90 is the only switch case that takes both the base reduction rate and the
                // credit.
                case 90: return ICMS90.Criar()
                    .ComPercentualReducaoBaseCalculo(_percentualReducaoBaseCalculo)
                    .ComValorCredito(_valorCredito)
                    .ComPercentualIcms(_percentualIcms)
                    .ComValorBaseCalculo(_baseCalculoIcms)
                    .ComValorIcms(_valorIcms);
            }
            // Any other code, for example 10 or 70, throws NotSupportedException, unless one of
            // the flags returned a result earlier.
            throw new NotSupportedException();
        }
    }
}
