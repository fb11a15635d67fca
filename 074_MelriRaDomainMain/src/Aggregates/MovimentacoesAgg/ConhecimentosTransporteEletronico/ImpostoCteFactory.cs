/*
 * Collects the ICMS fields of a transport document through chained setters and turns them into one
 * tax object in Criar. The concrete type of that object depends on two flags and the tax situation
 * code. Each setter stores one value and returns the same factory, so calls can be chained in any
 * order before Criar. Fields never set keep their defaults, zero or false. Nothing is reset after
 * Criar, so a reused factory carries its earlier values into the next call.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoCteFactory
    {
        /// <summary>
        /// Selects the branch in Criar's switch; if never set it stays 0, which yields the plain
        /// taxed variant.
        /// </summary>
        private int _codigoSituacaoTributaria;
        private decimal _valorBaseCalculoIcms;
        private decimal _valorIcms;
        private decimal _percentualIcms;
        private decimal _percentualReducaoBaseCalculoIcms;
        private decimal _valorCredito;
        private decimal _valorIcmsSTRetido;
        private decimal _percentualIcmsSTRetido;
        private decimal _valorBaseCalculoIcmsSTRetido;
        /// <summary>
        /// When true, Criar returns the Simples Nacional variant and ignores every other field,
        /// including _isOutraUf.
        /// </summary>
        private bool _isSimplesNacional;
        private bool _isOutraUf;

        public virtual ImpostoCteFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            _codigoSituacaoTributaria = codigoSituacaoTributaria;
            return this;
        }

        public virtual ImpostoCteFactory SetarValorBaseCalculoIcms(decimal valorBaseCalculoIcms)
        {
            _valorBaseCalculoIcms = valorBaseCalculoIcms;
            return this;
        }

        public virtual ImpostoCteFactory SetarValorIcms(decimal valorIcms)
        {
            _valorIcms = valorIcms;
            return this;
        }

        public virtual ImpostoCteFactory SetarPercentualIcms(decimal percentualIcms)
        {
            _percentualIcms = percentualIcms;
            return this;
        }

        public virtual ImpostoCteFactory SetarPercentualReducaoBaseCalculoIcms(
            decimal percentualReducaoBaseCalculoIcms)
        {
            _percentualReducaoBaseCalculoIcms = percentualReducaoBaseCalculoIcms;
            return this;
        }

        public virtual ImpostoCteFactory SetarValorCredito(decimal valorCredito)
        {
            _valorCredito = valorCredito;
            return this;
        }

        public virtual ImpostoCteFactory SetarIsSimplesNacional(bool isSimplesNacional)
        {
            _isSimplesNacional = isSimplesNacional;
            return this;
        }

        public virtual ImpostoCteFactory SetarIsOutraUf(bool isOutraUf)
        {
            _isOutraUf = isOutraUf;
            return this;
        }

        public virtual ImpostoCteFactory SetarValorIcmsSTRetido(decimal valorIcmsSTRetido)
        {
            _valorIcmsSTRetido = valorIcmsSTRetido;
            return this;
        }

        public virtual ImpostoCteFactory SetarPercentualIcmsSTRetido(decimal percentualIcmsSTRetido)
        {
            _percentualIcmsSTRetido = percentualIcmsSTRetido;
            return this;
        }

        public virtual ImpostoCteFactory SetarValorBaseCalculoIcmsSTRetido(decimal valorBaseCalculoIcmsSTRetido)
        {
            _valorBaseCalculoIcmsSTRetido = valorBaseCalculoIcmsSTRetido;
            return this;
        }

        /// <summary>
        /// Checks run in a fixed order: the Simples Nacional flag first, then the other-state flag,
        /// and only then the code, so the code decides the type only when both flags are false.
        /// </summary>
        public virtual ImpostoCte Criar()
        {
            if (_isSimplesNacional)
            {
                return new ImpostoSimplesNacional();
            }

            // The code is passed through unchecked here, so any code value is accepted on this
            // branch and never reaches the switch's default.
            if (_isOutraUf)
            {
                return new ImpostoOutraUf(_codigoSituacaoTributaria, _valorBaseCalculoIcms, _valorIcms, _percentualIcms,
                    _percentualReducaoBaseCalculoIcms);
            }

            switch (_codigoSituacaoTributaria)
            {
                case 0:
                    return new ImpostoTributado(_codigoSituacaoTributaria, _valorBaseCalculoIcms, _valorIcms,
                        _percentualIcms);
                case 20:
                    return new ImpostoTributadoComReducaoBaseCalculo(_codigoSituacaoTributaria, _valorBaseCalculoIcms,
                        _valorIcms, _percentualIcms, _percentualReducaoBaseCalculoIcms);
                // Codes 40, 41 and 51 share one variant that receives only the code; any value
                // fields set on the factory are dropped.
                case 40:
                case 41:
                case 51:
                    return new ImpostoNaoTributado(_codigoSituacaoTributaria);
                // Code 60 uses the credit and retained substitution fields instead of the ordinary
                // ICMS base, value and rate.
                case 60:
                    return new ImpostoSubstituicaoTributaria(_codigoSituacaoTributaria, _valorCredito,
                        _valorIcmsSTRetido, _percentualIcmsSTRetido, _valorBaseCalculoIcmsSTRetido);
                case 90:
                    return new ImpostoOutros(_codigoSituacaoTributaria, _valorBaseCalculoIcms, _valorIcms, _percentualIcms,
                        _percentualReducaoBaseCalculoIcms, _valorCredito);
                // Any code not listed, for example 10, throws NotImplementedException when both
                // flags are false.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
