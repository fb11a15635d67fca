/*
 * Collects ICMS inputs through chained Setar methods and turns them into one concrete ICMSBasico
 * subtype in Criar. The setters only store values in private fields, so they can be called in any
 * order. Any setter not called leaves its field at the default of zero or false. Criar picks the
 * subtype from the flags first and the tax situation code second, and copies only the fields that
 * subtype uses. The fields stay set after Criar, so a reused factory carries the previous values
 * into the next call.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos
{
    public class IcmsFactory
    {
        private int _codigoSituacaoTributaria;
        private bool _isSimplesNacional;
        private bool _isOutraUf;
        private decimal _percentualIcms;
        private decimal _baseCalculoIcms;
        private decimal _valorIcms;
        private decimal _percentualReducaoBaseCalculo;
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

        public IcmsFactory SetarValorCredito(decimal valorCredito)
        {
            _valorCredito = valorCredito;

            return this;
        }

        /// <summary>
        /// Precedence matters: the other-UF flag wins over the Simples Nacional flag, and both win
        /// over the code. With _isOutraUf true, the code is never examined.
        /// </summary>
        public ICMSBasico Criar()
        {
            if (_isOutraUf)
                return ICMSOutraUF.Criar()
                    .ComPercentualReducaoBaseCalculoOutraUf(_percentualReducaoBaseCalculo)
                    .ComPercentualIcmsOutraUf(_percentualIcms)
                    .ComValorBaseCalculoOutraUf(_baseCalculoIcms)
                    .ComValorIcmsOutraUf(_valorIcms);

            // The Simples Nacional result gets none of the stored rates or values.
            if (_isSimplesNacional)
                return ICMSSN.Criar();

            switch (_codigoSituacaoTributaria)
            {
                // The literal 00 is just zero, so an unset code also lands here.
                case 00:
                    return ICMS00.Criar()
                        .ComPercentualIcms(_percentualIcms)
                        .ComValorBaseCalculo(_baseCalculoIcms)
                        .ComValorIcms(_valorIcms);

                case 20:
                    return ICMS20.Criar()
                        .ComPercentualReducaoBaseCalculo(_percentualReducaoBaseCalculo)
                        .ComPercentualIcms(_percentualIcms)
                        .ComValorBaseCalculo(_baseCalculoIcms)
                        .ComValorIcms(_valorIcms);

                // These three codes share one type. The code is written back with format "00", so
                // 40 yields "40", and the subtype's description picks its text from that string.
                case 40:
                case 41:
                case 51:
                    return ICMS45.Criar()
                        .ComCST(_codigoSituacaoTributaria.ToString("00"));

                case 90:
                    return ICMS90.Criar()
                        .ComPercentualReducaoBaseCalculo(_percentualReducaoBaseCalculo)
                        .ComValorCredito(_valorCredito)
                        .ComPercentualIcms(_percentualIcms)
                        .ComValorBaseCalculo(_baseCalculoIcms)
                        .ComValorIcms(_valorIcms);

                // Any other code, such as 60, throws NotSupportedException instead of returning a
                // default.
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
