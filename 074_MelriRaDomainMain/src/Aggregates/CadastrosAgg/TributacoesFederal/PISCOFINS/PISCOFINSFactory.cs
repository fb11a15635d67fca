/*
 * Collects PISCOFINS settings through chained setters and then builds one concrete IPISCOFINS
 * object whose type is chosen from the CST and a few flags. Each Setar method stores one field and
 * returns the same instance, so calls can be chained. Criar reads every field when it runs, so all
 * setters must be called before it; any field left unset keeps its default of 0, false or null.
 * Criar walks a fixed sequence of CST checks, resolves the revenue nature through
 * ObterNaturezaReceita where needed, and hands the type and arguments to ObterInstanciaPISCOFINS,
 * which builds the object by reflection.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NaturezasReceita;
using System;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    /// <summary>
    /// The builder is mutable and keeps its state after Criar, so calling Criar again, or after
    /// changing one setter, builds a new object from the same accumulated fields.
    /// </summary>
    public class PISCOFINSFactory
    {
        /// <summary>
        /// Stays null until SetarCodigoCSTPISCOFINS runs, and Criar then returns null. Its runtime
        /// type decides which CST interfaces it implements, which Criar tests to pick a branch.
        /// </summary>
        private CSTPISCOFINS _cstPISCOFINS;
        private decimal _aliquota;
        private decimal _percentualBaseCalculo;
        // PIS Por Unidade
        private decimal _valorUnidadePISCOFINS;

        /// <summary>
        /// Read only by ObterNaturezaReceita, for the two CST kinds that carry a revenue nature
        /// list.
        /// </summary>
        private int _codigoNaturezaReceita;
        /// <summary>
        /// The direction flags are read only for CST 99. For every other code, the direction comes
        /// from the CST's own type.
        /// </summary>
        private bool _isEntrada;
        private bool _isSaida;
        private bool _abaterValorPisCofinsDoTotalLiquido;
        private bool _abaterIcmsBaseCalculoPisCofins;
        private bool _abaterFreteBaseCalculoPisCofins;

        private TipoRetencaoPisCofins _tipoRetencaoPisCofins;
        private string _observacaoInteresseFisco;

        public virtual PISCOFINSFactory SetarCodigoCSTPISCOFINS(int cstPISCOFINS)
        {
            // Stores the lookup result cast to CSTPISCOFINS. A code with no match leaves nothing
            // for Criar to build from.
            this._cstPISCOFINS = (CSTPISCOFINS)CSTPISCOFINSValueObjectService.ObterCSTPISCOFINSPorCodigo(cstPISCOFINS);
            return this;
        }

        public virtual PISCOFINSFactory SetarPercentual(decimal percentual)
        {
            this._aliquota = percentual;
            return this;
        }

        public virtual PISCOFINSFactory SetarPercentualBaseCalculo(decimal percentualBaseCalculo)
        {
            this._percentualBaseCalculo = percentualBaseCalculo;
            return this;
        }

        public virtual PISCOFINSFactory SetarValorUnidade(decimal valorUnidadePISCOFINS)
        {
            this._valorUnidadePISCOFINS = valorUnidadePISCOFINS;
            return this;
        }

        public virtual PISCOFINSFactory SetarCodigoNaturezaReceita(int codigoNaturezaReceita)
        {
            this._codigoNaturezaReceita = codigoNaturezaReceita;
            return this;
        }

        public virtual PISCOFINSFactory SetarIsEntrada(bool isEntrada)
        {
            this._isEntrada = isEntrada;
            return this;
        }

        public virtual PISCOFINSFactory SetarIsSaida(bool isSaida)
        {
            this._isSaida = isSaida;
            return this;
        }

        public virtual PISCOFINSFactory SetarAbaterValorPisCofinsDoTotalLiquido(bool abaterValorPisCofinsDoTotalLiquido)
        {
            this._abaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            return this;
        }

        public virtual PISCOFINSFactory SetarAbaterIcmsBaseCalculoPisCofins(bool abaterIcmsBaseCalculoPisCofins)
        {
            this._abaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            return this;
        }

        public virtual PISCOFINSFactory SetarAbaterFreteBaseCalculoPisCofins(bool abaterFreteBaseCalculoPisCofins)
        {
            this._abaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            return this;
        }

        public virtual PISCOFINSFactory SetarTipoRetencaoPisCofins(TipoRetencaoPisCofins tipoRetencaoPisCofins)
        {
            this._tipoRetencaoPisCofins = tipoRetencaoPisCofins;
            return this;
        }

        public virtual PISCOFINSFactory SetarObservacaoInteresseFisco(string observacaoInteresseFisco)
        {
            this._observacaoInteresseFisco = observacaoInteresseFisco;
            return this;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match returns, so a CST that meets several
        /// conditions gets the earliest branch. Argument order in each call must match a
        /// constructor of the named type.
        /// </summary>
        public virtual IPISCOFINS Criar()
        {
            if (HelperObject.IsNull(this._cstPISCOFINS))
                return null;

            // Code 99 is handled before any of the CST's flags are looked at.
            var isCstOutrasOperacoes = this._cstPISCOFINS.Codigo == 99;
            if (isCstOutrasOperacoes)
            {
                // If both flags are true, entrada wins because it is tested first.
                if (this._isEntrada)
                {
                    return ObterInstanciaPISCOFINS(typeof(PISCOFINSOutrosEntrada), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins);
                }
                else if (this._isSaida)
                {
                    return ObterInstanciaPISCOFINS(typeof(PISCOFINSOutrosSaida), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterValorPisCofinsDoTotalLiquido, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins, this._tipoRetencaoPisCofins, this._observacaoInteresseFisco);
                }

                // With neither flag set, the generic type gets the observation but no net-total
                // deduction or retention type.
                return ObterInstanciaPISCOFINS(typeof(PISCOFINSOutros), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins, this._observacaoInteresseFisco);
            }

            if (this._cstPISCOFINS.IsCSTPISCOFINSNaoTributadoComNaturezaReceita)
            {
                // ObterNaturezaReceita may yield null when the stored code is not in the CST's
                // list, and that null is passed on as it is.
                return ObterInstanciaPISCOFINS(typeof(PISCOFINSNaoTributadoComNaturezaReceitaSaida), this._cstPISCOFINS, this.ObterNaturezaReceita(), this._observacaoInteresseFisco, this._abaterValorPisCofinsDoTotalLiquido, this._tipoRetencaoPisCofins);
            }

            if (this._cstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributaria)
            {
                // Builds the Entrada type whatever the direction, with rates and deduction flags
                // but no observation.
                return ObterInstanciaPISCOFINS(typeof(PISCOFINSSubstituicaoTributariaEntrada), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins);
            }

            if (this._cstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita)
            {
                return ObterInstanciaPISCOFINS(typeof(PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this.ObterNaturezaReceita(), this._abaterValorPisCofinsDoTotalLiquido, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins, this._tipoRetencaoPisCofins, this._observacaoInteresseFisco);
            }

            if (this._cstPISCOFINS.IsCSTPISCOFINSOutras)
            {
                // The direction is taken from whether the CST implements ICSTPISCOFINSSaida, not
                // from _isEntrada or _isSaida.
                if (HelperObject.Is<ICSTPISCOFINSSaida>(this._cstPISCOFINS))
                {
                    return ObterInstanciaPISCOFINS(typeof(PISCOFINSOutrasSaida), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterValorPisCofinsDoTotalLiquido, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins, this._tipoRetencaoPisCofins, this._observacaoInteresseFisco);
                }

                return ObterInstanciaPISCOFINS(typeof(PISCOFINSOutrasEntrada), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins);
            }

            if (this._cstPISCOFINS.IsCSTPISCOFINSTributado)
            {
                if (HelperObject.Is<ICSTPISCOFINSSaida>(this._cstPISCOFINS))
                {
                    // For example, a per-unit value of 0.05 builds PISCOFINSPorUnidadeSaida, and
                    // the rate and base percentage are ignored.
                    if (this._valorUnidadePISCOFINS > 0)
                    {
                        return ObterInstanciaPISCOFINS(typeof(PISCOFINSPorUnidadeSaida), this._cstPISCOFINS, this._valorUnidadePISCOFINS, this._abaterValorPisCofinsDoTotalLiquido, this._tipoRetencaoPisCofins, this._observacaoInteresseFisco);
                    }

                    return ObterInstanciaPISCOFINS(typeof(PISCOFINSTributadoSaida), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterValorPisCofinsDoTotalLiquido, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins, this._tipoRetencaoPisCofins, this._observacaoInteresseFisco);
                }

                if (this._valorUnidadePISCOFINS > 0)
                {
                    return ObterInstanciaPISCOFINS(typeof(PISCOFINSPorUnidadeEntrada), this._cstPISCOFINS, this._valorUnidadePISCOFINS);
                }

                return ObterInstanciaPISCOFINS(typeof(PISCOFINSTributadoEntrada), this._cstPISCOFINS, this._percentualBaseCalculo, this._aliquota, this._abaterIcmsBaseCalculoPisCofins, this._abaterFreteBaseCalculoPisCofins);
            }

            // Any CST that matched none of the checks above ends here, with only the CST passed
            // in.
            return ObterInstanciaPISCOFINS(typeof(PISCOFINSNaoTributadoEntrada), this._cstPISCOFINS);
        }

        /// <summary>
        /// Searches the CST's revenue nature list for _codigoNaturezaReceita and returns the first
        /// match, or null if none matches; for example, the code stays 0 when never set.
        /// </summary>
        private NaturezaReceita ObterNaturezaReceita()
        {
            if (this._cstPISCOFINS.IsCSTPISCOFINSNaoTributadoComNaturezaReceita)
                return ((ICSTPISCOFINSNaoTributadoComNaturezaReceita)this._cstPISCOFINS).NaturezasReceita.FirstOrDefault(a => a.Codigo == this._codigoNaturezaReceita);

            // This cast is reached only from the substitution-with-nature branch, because the
            // not-taxed-with-nature case returned above.
            return ((ICSTPISCOFINSSubstituicaoTributariaComNaturezaReceita)this._cstPISCOFINS).NaturezasReceita.FirstOrDefault(a => a.Codigo == this._codigoNaturezaReceita);
        }

        /// <summary>
        /// Activator.CreateInstance picks a public constructor whose parameters fit the arguments
        /// in order and type. The params array boxes the decimals, bools and enum, and a null
        /// argument fits any reference-type parameter.
        /// </summary>
        private static IPISCOFINS ObterInstanciaPISCOFINS(Type type, params object[] parametros)
        {
            try
            {
                return (IPISCOFINS)Activator.CreateInstance(type, parametros);
            }
            catch (Exception ex)
            {
                // Any failure, such as no matching constructor or an error thrown inside one, is
                // rethrown as a plain Exception. It carries only the text from
                // RetornarUltimaMensagemDaException, without the original exception as inner
                // exception.
                throw new Exception(ex.RetornarUltimaMensagemDaException());
            }
        }
    }
}
