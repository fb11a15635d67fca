/*
 * Builds a PIS/COFINS object from values typed in by hand, choosing the concrete class from the
 * CST looked up by code. The Setar methods each store one value in a private field and return the
 * same instance, so calls can be chained in any order before Criar. Criar then tests the CST in a
 * fixed order and passes only the fields that the chosen class takes to Ativator, which constructs
 * it by reflection. The fields keep their values after Criar, so one instance can be set again and
 * reused.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NaturezasReceita;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSDigitadoFactory
    {
        /// <summary>
        /// Remains null until SetarCodigoCSTPISCOFINS runs, and Criar returns null in that case.
        /// Every other field starts at its type default (0, false, null or the enum default) when
        /// its setter is not called.
        /// </summary>
        private CSTPISCOFINS _cstPISCOFINS;
        private decimal _percentual;
        private decimal _percentualBaseCalculo;
        private decimal _valorUnidadePISCOFINS;
        /// <summary>
        /// Used only by the _naturezaReceita lookup. Its default of 0 is compared like any other
        /// code.
        /// </summary>
        private int _codigoNaturezaReceita;
        private decimal _valorBaseCalculoPisCofins;
        private decimal _valorPisCofins;
        private bool _abaterValorPisCofinsDoTotalLiquido;
        private TipoRetencaoPisCofins _tipoRetencaoPisCofins;
        private string _observacaoInteresseFisco;

        public virtual PISCOFINSDigitadoFactory SetarCodigoCSTPISCOFINS(int cstPISCOFINS)
        {
            // The lookup result is cast explicitly, so a null result leaves the field null. A
            // result of another type makes the cast throw here, not in Criar.
            _cstPISCOFINS = (CSTPISCOFINS)CSTPISCOFINSValueObjectService.ObterCSTPISCOFINSPorCodigo(cstPISCOFINS);

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarPercentualBaseCalculo(decimal percentualBaseCalculo)
        {
            _percentualBaseCalculo = percentualBaseCalculo;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarValorUnidade(decimal valorUnidadePISCOFINS)
        {
            _valorUnidadePISCOFINS = valorUnidadePISCOFINS;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarCodigoNaturezaReceita(int codigoNaturezaReceita)
        {
            _codigoNaturezaReceita = codigoNaturezaReceita;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarValorBaseCalculoPisCofins(decimal valorBaseCalculoPisCofins)
        {
            _valorBaseCalculoPisCofins = valorBaseCalculoPisCofins;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarValorPisCofins(decimal valorPisCofins)
        {
            _valorPisCofins = valorPisCofins;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarAbaterValorPisCofinsDoTotalLiquido(bool abaterValorPisCofinsDoTotalLiquido)
        {
            _abaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarTipoRetencaoPisCofins(TipoRetencaoPisCofins tipoRetencaoPisCofins)
        {
            _tipoRetencaoPisCofins = tipoRetencaoPisCofins;

            return this;
        }

        public virtual PISCOFINSDigitadoFactory SetarObservacaoInteresseFisco(string observacaoInteresseFisco)
        {
            _observacaoInteresseFisco = observacaoInteresseFisco;

            return this;
        }

        public virtual IPISCOFINS Criar()
        {
            // With no CST there is nothing to choose a class from, so null is returned instead of
            // throwing.
            if (_cstPISCOFINS == null)
            {
                return null;
            }
            
            // Code 99 is tested before any of the flags below, so it wins even if the CST also
            // sets one of them.
            if (_cstPISCOFINS.Codigo == 99)
            {
                return Ativator(typeof(PISCOFINSOutrosDigitado),
                    _cstPISCOFINS,
                    _percentualBaseCalculo,
                    _percentual,
                    _valorBaseCalculoPisCofins,
                    _valorPisCofins,
                    _abaterValorPisCofinsDoTotalLiquido,
                    _tipoRetencaoPisCofins,
                    _observacaoInteresseFisco);
            }

            // Branches are checked in order and the first match returns, so moving one changes
            // which class a CST that sets several flags produces.
            if (_cstPISCOFINS.IsCSTPISCOFINSNaoTributadoComNaturezaReceita)
            {
                // _naturezaReceita is read only in this branch and the one for substitution with
                // natureza, because its cast is valid only for those two CST kinds.
                return Ativator(typeof(PISCOFINSNaoTributadoComNaturezaReceitaSaida), _cstPISCOFINS,
                    _naturezaReceita,
                    _observacaoInteresseFisco,
                    _abaterValorPisCofinsDoTotalLiquido,
                    _tipoRetencaoPisCofins);
            }

            if (_cstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributaria)
            {
                return Ativator(typeof(PISCOFINSSubstituicaoTributariaEntradaDigitado), _cstPISCOFINS,
                    _percentualBaseCalculo,
                    _percentual,
                    _valorBaseCalculoPisCofins,
                    _valorPisCofins,
                    _abaterValorPisCofinsDoTotalLiquido,
                    _tipoRetencaoPisCofins);
            }

            if (_cstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita)
            {
                return Ativator(typeof(PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaidaDigitado), _cstPISCOFINS,
                    _percentualBaseCalculo,
                    _percentual,
                    _valorBaseCalculoPisCofins,
                    _valorPisCofins,
                    _naturezaReceita,
                    _abaterValorPisCofinsDoTotalLiquido,
                    _tipoRetencaoPisCofins,
                    _observacaoInteresseFisco);
            }

            if (_cstPISCOFINS.IsCSTPISCOFINSOutras)
            {
                // The same flag can hold for both directions. A CST whose runtime type is
                // CSTPISCOFINSSaida gets the output class, which also takes the deduction flag,
                // retention type and note. Any other CST gets the input class, which takes the
                // values alone.
                if (HelperObject.Is<CSTPISCOFINSSaida>(_cstPISCOFINS))
                {
                    return Ativator(typeof(PISCOFINSOutrasSaidaDigitado), _cstPISCOFINS, _percentualBaseCalculo,
                        _percentual, _valorBaseCalculoPisCofins, _valorPisCofins, _abaterValorPisCofinsDoTotalLiquido,
                        _tipoRetencaoPisCofins, _observacaoInteresseFisco);
                }

                return Ativator(typeof(PISCOFINSOutrasEntradaDigitado), _cstPISCOFINS, _percentualBaseCalculo,
                    _percentual, _valorBaseCalculoPisCofins, _valorPisCofins);
            }

            if (_cstPISCOFINS.IsCSTPISCOFINSTributado)
            {
                // A unit value of zero or less selects the percentage-based classes. For example,
                // 0 leads to PISCOFINSTributadoSaidaDigitado for an output CST, while 0.5 leads to
                // PISCOFINSPorUnidadeSaidaDigitado.
                if (_valorUnidadePISCOFINS <= 0)
                {
                    if (HelperObject.Is<CSTPISCOFINSSaida>(_cstPISCOFINS))
                    {
                        return Ativator(typeof(PISCOFINSTributadoSaidaDigitado), _cstPISCOFINS,
                            _percentualBaseCalculo,
                            _percentual,
                            _valorBaseCalculoPisCofins,
                            _valorPisCofins,
                            _abaterValorPisCofinsDoTotalLiquido,
                            _tipoRetencaoPisCofins,
                            _observacaoInteresseFisco);
                    }

                    return Ativator(typeof(PISCOFINSTributadoEntradaDigitado), _cstPISCOFINS,
                        _percentualBaseCalculo,
                        _percentual,
                        _valorBaseCalculoPisCofins,
                        _valorPisCofins);
                }
                else
                {
                    if (HelperObject.Is<CSTPISCOFINSSaida>(_cstPISCOFINS))
                    {
                        return Ativator(typeof(PISCOFINSPorUnidadeSaidaDigitado), _cstPISCOFINS,
                            _valorUnidadePISCOFINS,
                            _valorPisCofins,
                            _abaterValorPisCofinsDoTotalLiquido,
                            _tipoRetencaoPisCofins,
                            _observacaoInteresseFisco);
                    }

                    // The input per-unit class gets a literal 0m as its last argument instead of a
                    // stored field.
                    return Ativator(typeof(PISCOFINSPorUnidadeEntradaDigitado), _cstPISCOFINS,
                        _valorUnidadePISCOFINS,
                        _valorPisCofins,
                        0m);
                }
            }

            // Any CST that matches none of the tests above falls through to this class, with the
            // CST as its only argument.
            return Ativator(typeof(PISCOFINSNaoTributadoEntrada), _cstPISCOFINS);
        }

        /// <summary>
        /// Finds the first natureza in the CST's list whose Codigo equals _codigoNaturezaReceita,
        /// and yields null if none matches. If the CST is not the non-taxed-with-natureza kind, the
        /// code assumes it is the substitution-with-natureza kind and casts to that interface.
        /// </summary>
        private NaturezaReceita _naturezaReceita
        {
            get
            {
                return _cstPISCOFINS.IsCSTPISCOFINSNaoTributadoComNaturezaReceita
                    ? ((ICSTPISCOFINSNaoTributadoComNaturezaReceita)_cstPISCOFINS).NaturezasReceita.FirstOrDefault(a => a.Codigo == _codigoNaturezaReceita)
                    : ((ICSTPISCOFINSSubstituicaoTributariaComNaturezaReceita)_cstPISCOFINS).NaturezasReceita.FirstOrDefault(a => a.Codigo == _codigoNaturezaReceita);
            }
        }

        /// <summary>
        /// Activator.CreateInstance picks the constructor by the count and runtime types of the
        /// arguments, so each argument list in Criar must match a constructor of the named type. A
        /// null argument, such as a missing natureza, matches any reference-type parameter.
        /// </summary>
        private static IPISCOFINSDigitado Ativator(Type tipo, params object[] parametros)
        {
            try
            {
                return (IPISCOFINSDigitado)Activator.CreateInstance(tipo, parametros);
            }
            catch (Exception ex)
            {
                // The original exception is not attached. The new Exception carries only the
                // message string returned by HelperException.RetornarUltimaMensagemDaException,
                // which covers a missing constructor, a failed cast and a constructor that throws.
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(ex));
            }
        }
    }
}
