/*
 * This is the same fluent builder as the hand-typed variant, but it keeps no base or tax amount
 * and returns the IPI base type. The Setar methods fill fields and return the instance. Criar then
 * chooses per-unit, percentage-based or untaxed IPI from the CST and the unit amount. A null CST
 * makes Criar return null.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosEnquadramentoIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public class IPIFactory
    {
        #region Variaveis

        private ICSTIPI _cstIpi;
        private CodigoEnquadramentoIPI _codigoEnquadramento;
        private decimal _valorUnidade, _percentualIPI, _percentualBaseCalculoIPI;

        #endregion

        #region Metodos

        /// <summary>
        /// Método responsavél por setar o codigo do CSTIPI.
        /// </summary>
        public virtual IPIFactory SetarCodigoCSTIPI(int codigoCstIPI)
        {
            // Setando o cstipi no ipi.
            _cstIpi = (ICSTIPI)CSTIPIValueObjectService.ObterCSTIPIPorCodigo(codigoCstIPI);
            return this;
        }

        public virtual IPIFactory SetarCodigoEnquadramentoIPI(int codigoEnquadramentoIPI)
        {
            // Criar does not require this value. If it is never set, null is passed to each
            // constructor in its place.
            _codigoEnquadramento = (CodigoEnquadramentoIPI)CodigoEnquadramentoIPIValueObjectService.ObterPorCodigo(codigoEnquadramentoIPI);
            return this;
        }

        public virtual IPIFactory SetarPercentualIPI(decimal percentualIPI)
        {
            _percentualIPI = percentualIPI;
            return this;
        }
        public virtual IPIFactory SetarPercentualBaseCalculoIPI(decimal percentualBaseCalculoIPI)
        {
            _percentualBaseCalculoIPI = percentualBaseCalculoIPI;
            return this;
        }

        public virtual IPIFactory SetarValorUnidadeIPI(decimal valorUnidadeIPI)
        {
            _valorUnidade = valorUnidadeIPI;
            return this;
        }

        public virtual IPI Criar()
        {
            if (HelperObject.IsNull(_cstIpi))
            {
                return null;
            }
            else if (_cstIpi.IsCSTIPITributado)
            {
                // Only a unit amount above zero selects the per-unit type. Because decimals
                // default to zero, a builder that never called SetarValorUnidadeIPI always gets
                // the percentage type for a taxed CST.
                if (_valorUnidade > decimal.Zero)
                    return CriarIPI(typeof(IPITributadoPorUnidade), _cstIpi, _codigoEnquadramento, _valorUnidade);

                return CriarIPI(typeof(IPITributado), _cstIpi, _codigoEnquadramento, _percentualBaseCalculoIPI, _percentualIPI);
            }

            return CriarIPI(typeof(IPINaoTributado), _cstIpi, _codigoEnquadramento);

        }

        private static IPI CriarIPI(Type tipo, params object[] parametros)
        {
            try
            {
                // Arguments are matched to a constructor by runtime type and count, in the order
                // Criar passes them. The result is cast to IPI, so every type chosen in Criar must
                // derive from it.
                return (IPI)Activator.CreateInstance(tipo, parametros);
            }
            catch (Exception e)
            {
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(e));
            }
        }

        #endregion
    }

}
