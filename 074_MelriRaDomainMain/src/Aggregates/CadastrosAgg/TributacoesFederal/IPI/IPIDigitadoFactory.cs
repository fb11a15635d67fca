/*
 * Builds an IPI from hand-typed values, including an already computed base and amount, through a
 * fluent builder. Each Setar method stores one value in a field and returns the same instance.
 * Criar then reads those fields, picks the concrete type and builds it by reflection. The CST must
 * be set first, or Criar returns null. Fields are never reset, so a reused builder carries earlier
 * values forward, and any decimal left unset reaches the constructor as zero.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosEnquadramentoIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public class IPIDigitadoFactory
    {
        #region Variaveis

        private ICSTIPI _cstIpi;
        private CodigoEnquadramentoIPI _codigoEnquadramento;
        private decimal _valorUnidade, _percentualIPI, _percentualBaseCalculoIPI, _valorBaseCalculo, _valor;

        #endregion

        #region Metodos

        /// <summary>
        /// Método responsavél por setar o codigo do CSTIPI.
        /// </summary>
        public virtual IPIDigitadoFactory SetarCodigoCSTIPI(int codigoCstIPI)
        {
            // Setando o cstipi no ipi.
            _cstIpi = (ICSTIPI)CSTIPIValueObjectService.ObterCSTIPIPorCodigo(codigoCstIPI);
            return this;
        }

        public virtual IPIDigitadoFactory SetarCodigoEnquadramentoIPI(int codigoEnquadramentoIPI)
        {
            _codigoEnquadramento = (CodigoEnquadramentoIPI)CodigoEnquadramentoIPIValueObjectService.ObterPorCodigo(codigoEnquadramentoIPI);
            return this;
        }

        public virtual IPIDigitadoFactory SetarPercentualIPI(decimal percentualIPI)
        {
            _percentualIPI = percentualIPI;
            return this;
        }
        public virtual IPIDigitadoFactory SetarPercentualBaseCalculoIPI(decimal percentualBaseCalculoIPI)
        {
            _percentualBaseCalculoIPI = percentualBaseCalculoIPI;
            return this;
        }

        public virtual IPIDigitadoFactory SetarValorUnidadeIPI(decimal valorUnidadeIPI)
        {
            _valorUnidade = valorUnidadeIPI;
            return this;
        }
        public virtual IPIDigitadoFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public virtual IPIDigitadoFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public virtual IIPIDigitado Criar()
        {
            if (HelperObject.IsNull(_cstIpi))
            {
                return null;
            }
            else if (_cstIpi.IsCSTIPITributado)
            {
                // A unit amount above zero takes priority over the percentages. With _valorUnidade
                // at 0.5, the per-unit type is built and _percentualIPI and _valorBaseCalculo are
                // ignored. With 0 or a negative amount, the percentage type is built.
                if (_valorUnidade > decimal.Zero)
                    return CriarIPI(typeof(IPITributadoPorUnidadeDigitado), _cstIpi, _codigoEnquadramento, _valorUnidade, _valor);

                return CriarIPI(typeof(IPITributadoDigitado), _cstIpi, _codigoEnquadramento, _percentualBaseCalculoIPI, _percentualIPI, _valorBaseCalculo, _valor);
            }

            // This branch is reached for any CST that is not taxed. The constructor takes
            // ICSTIPINaoTributado, so the CST's runtime type must implement it for Activator to
            // find a match.
            return CriarIPI(typeof(IPINaoTributado), _cstIpi, _codigoEnquadramento);

        }

        private static IIPIDigitado CriarIPI(Type tipo, params object[] parametros)
        {
            try
            {
                return (IIPIDigitado)Activator.CreateInstance(tipo, parametros);
            }
            catch (Exception e)
            {
                // The error is rethrown as a plain Exception carrying only the message from
                // HelperException.RetornarUltimaMensagemDaException, so callers see Exception
                // rather than the reflection exception types.
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(e));
            }
        }

        #endregion
    }

}
