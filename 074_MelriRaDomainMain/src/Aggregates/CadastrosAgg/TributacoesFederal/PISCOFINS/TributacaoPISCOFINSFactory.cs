/*
 * Collects the PIS and COFINS tax settings for inbound (Entrada) and outbound (Saida) operations
 * and assembles them into one TributacaoPISCOFINS. Each Setar method stores its argument in a
 * private field and returns the same factory instance, so calls can be chained in any order
 * without any validation. Criar then reads those fields at call time and builds four child
 * objects, one per tax and direction, each through a fresh PISCOFINSFactory. It passes those
 * children, the description, the shared observation and the base-class Ativo, Versao and Id to the
 * aggregate's constructor. Fields never set keep their defaults (0, false, null or the enum's
 * default value).
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    /// <summary>
    /// Ativo, Versao and Id, which Criar passes to the aggregate, are not declared here and are
    /// read from the FactoryEntityBase base type.
    /// </summary>
    public class TributacaoPISCOFINSFactory : FactoryEntityBase<TributacaoPISCOFINSFactory>
    {
        /// <summary>
        /// Used only as the first argument of the TributacaoPISCOFINS constructor, not by any child
        /// object.
        /// </summary>
        private string _descricao;
        /// <summary>
        /// Shared by three consumers: both outbound children receive it through
        /// SetarObservacaoInteresseFisco, and the aggregate receives it as its own constructor
        /// argument. The inbound children never get it.
        /// </summary>
        private string _observacaosInteresseFisco;

        /// <summary>
        /// Inbound PIS settings; these six fields feed only the first child built in Criar.
        /// </summary>
        private int _cstPISEntrada;
        private decimal _percentualPISEntrada;
        private decimal _percentualBaseCalculoPISEntrada;
        private decimal _valorUnidadePISEntrada;
        private bool _abaterIcmsBaseCalculoPisCofinsPISEntrada;
        private bool _abaterFreteBaseCalculoPisCofinsPISEntrada;

        /// <summary>
        /// Inbound COFINS settings, mirroring the PIS block; they feed the second child built in
        /// Criar.
        /// </summary>
        private int _cstCOFINSEntrada;
        private decimal _percentualCOFINSEntrada;
        private decimal _percentualBaseCalculoCOFINSEntrada;
        private decimal _valorUnidadeCOFINSEntrada;
        private bool _abaterIcmsBaseCalculoPisCofinsCOFINSEntrada;
        private bool _abaterFreteBaseCalculoPisCofinsCOFINSEntrada;

        /// <summary>
        /// Outbound PIS settings carry three values the inbound blocks lack: revenue nature code,
        /// net-total deduction flag and retention type.
        /// </summary>
        private int _cstPISSaida;
        private decimal _percentualPISSaida;
        private decimal _percentualBaseCalculoPISSaida;
        private decimal _valorUnidadePISSaida;
        private int _naturezaReceitaPISSaida;
        private bool _abaterValorDoTotalLiquidoPISSaida;
        private bool _abaterIcmsBaseCalculoPisCofinsPISSaida;
        private bool _abaterFreteBaseCalculoPisCofinsPISSaida;
        private Infrastructure.Crosscutting.Enum.TipoRetencaoPisCofins _tipoRetencaoPisCofinsPisSaida;

        /// <summary>
        /// Outbound COFINS settings, mirroring the outbound PIS block; they feed the fourth child
        /// built in Criar.
        /// </summary>
        private int _cstCOFINSSaida;
        private decimal _percentualCOFINSSaida;
        private decimal _percentualBaseCalculoCOFINSSaida;
        private decimal _valorUnidadeCOFINSSaida;
        private int _naturezaReceitaCOFINSSaida;
        private bool _abaterValorDoTotalLiquidoCOFINSSaida;
        private bool _abaterIcmsBaseCalculoPisCofinsCOFINSSaida;
        private bool _abaterFreteBaseCalculoPisCofinsCOFINSSaida;
        private Infrastructure.Crosscutting.Enum.TipoRetencaoPisCofins _tipoRetencaoPisCofinsCOFINSSaida;
        
        /// <summary>
        /// Every setter follows this pattern: it assigns the field and returns this. A second call
        /// overwrites the first value, and null is stored as given.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        /// <summary>
        /// One value serves both outbound children and the aggregate, so there is no separate PIS
        /// or COFINS observation.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarObservacaoInteresseFisco(string observacao)
        {
            _observacaosInteresseFisco = observacao;
            return this;
        }

        /// <summary>
        /// The CST code is kept as a plain int with no range check and is forwarded unchanged to
        /// SetarCodigoCSTPISCOFINS in Criar.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarCodigoCSTPISEntrada(int cstPISEntrada)
        {
            _cstPISEntrada = cstPISEntrada;
            return this;
        }

        /// <summary>
        /// The rate is stored as given and forwarded unchanged to SetarPercentual. For example,
        /// 1.65 reaches the child as 1.65, with no scaling or rounding here.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarPercentualPISEntrada(decimal percentualPISEntrada)
        {
            _percentualPISEntrada = percentualPISEntrada;
            return this;
        }

        /// <summary>
        /// The base-percentage value goes to SetarPercentualBaseCalculo of the inbound PIS child.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarPercentualBaseCalculoPISEntrada(decimal percentualBaseCalculoPISEntrada)
        {
            _percentualBaseCalculoPISEntrada = percentualBaseCalculoPISEntrada;
            return this;
        }

        /// <summary>
        /// The per-unit amount goes to SetarValorUnidade, alongside the percentage; this factory
        /// does not choose between the two.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarValorUnidadePISEntrada(decimal valorUnidadePISEntrada)
        {
            _valorUnidadePISEntrada = valorUnidadePISEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterIcmsBaseCalculoPisCofinsPISEntrada(bool abaterIcmsBaseCalculoPisCofinsPISEntrada)
        {
            _abaterIcmsBaseCalculoPisCofinsPISEntrada = abaterIcmsBaseCalculoPisCofinsPISEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterFreteBaseCalculoPisCofinsPISEntrada(bool abaterFreteBaseCalculoPisCofinsPISEntrada)
        {
            _abaterFreteBaseCalculoPisCofinsPISEntrada = abaterFreteBaseCalculoPisCofinsPISEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarCodigoCSTCOFINSEntrada(int cstCOFINSEntrada)
        {
            _cstCOFINSEntrada = cstCOFINSEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarPercentualCOFINSEntrada(decimal percentualCOFINSEntrada)
        {
            _percentualCOFINSEntrada = percentualCOFINSEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarPercentualBaseCalculoCOFINSEntrada(decimal percentualBaseCalculoCOFINSEntrada)
        {
            _percentualBaseCalculoCOFINSEntrada = percentualBaseCalculoCOFINSEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarValorUnidadeCOFINSEntrada(decimal valorUnidadeCOFINSEntrada)
        {
            _valorUnidadeCOFINSEntrada = valorUnidadeCOFINSEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterIcmsBaseCalculoPisCofinsCOFINSEntrada(bool abaterIcmsBaseCalculoPisCofinsCOFINSEntrada)
        {
            _abaterIcmsBaseCalculoPisCofinsCOFINSEntrada = abaterIcmsBaseCalculoPisCofinsCOFINSEntrada;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterFreteBaseCalculoPisCofinsCOFINSEntrada(bool abaterFreteBaseCalculoPisCofinsCOFINSEntrada)
        {
            _abaterFreteBaseCalculoPisCofinsCOFINSEntrada = abaterFreteBaseCalculoPisCofinsCOFINSEntrada;
            return this;
        }

        /// <summary>
        /// The outbound setters below fill only the Saida fields and have no effect on the inbound
        /// children.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarCodigoCSTPISSaida(int cstPisSaida)
        {
            _cstPISSaida = cstPisSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarPercentualPISSaida(decimal percentualPISSaida)
        {
            _percentualPISSaida = percentualPISSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarPercentualBaseCalculoPISSaida(decimal percentualBaseCalculoPISSaida)
        {
            _percentualBaseCalculoPISSaida = percentualBaseCalculoPISSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarValorUnidadePISSaida(decimal valorUnidadePISSaida)
        {
            _valorUnidadePISSaida = valorUnidadePISSaida;
            return this;
        }

        /// <summary>
        /// The revenue nature code is forwarded only to outbound children, through
        /// SetarCodigoNaturezaReceita.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarCodigoNaturezaReceitaPISSaida(int naturezaReceitaPISSaida)
        {
            _naturezaReceitaPISSaida = naturezaReceitaPISSaida;
            return this;
        }

        /// <summary>
        /// Forwarded to SetarAbaterValorPisCofinsDoTotalLiquido, a call made only for outbound
        /// children.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarAbaterValorDoTotalLiquidoPISSaida(bool abaterValorDoTotalLiquidoPISSaida)
        {
            _abaterValorDoTotalLiquidoPISSaida = abaterValorDoTotalLiquidoPISSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(bool abaterIcmsBaseCalculoPisCofinsPISSaida)
        {
            _abaterIcmsBaseCalculoPisCofinsPISSaida = abaterIcmsBaseCalculoPisCofinsPISSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterFreteBaseCalculoPisCofinsPISSaida(bool abaterFreteBaseCalculoPisCofinsPISSaida)
        {
            _abaterFreteBaseCalculoPisCofinsPISSaida = abaterFreteBaseCalculoPisCofinsPISSaida;
            return this;
        }

        /// <summary>
        /// If this is never called, the field keeps the enum's default value, and that default is
        /// what reaches the outbound PIS child.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarTipoRetencaoPisCofinsPISSaida(Infrastructure.Crosscutting.Enum.TipoRetencaoPisCofins tipoRetencaoPisCofinsPisSaida)
        {
            _tipoRetencaoPisCofinsPisSaida = tipoRetencaoPisCofinsPisSaida;
            return this;
        }

        /// <summary>
        /// Outbound COFINS setters below mirror the outbound PIS ones and feed only the fourth
        /// child.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarCodigoCSTCOFINSSaida(int cstCofinsSaida)
        {
            _cstCOFINSSaida = cstCofinsSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarPercentualCOFINSSaida(decimal percentualCOFINSSaida)
        {
            _percentualCOFINSSaida = percentualCOFINSSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarPercentualBaseCalculoCOFINSSaida(decimal percentualBaseCalculoCOFINSSaida)
        {
            _percentualBaseCalculoCOFINSSaida = percentualBaseCalculoCOFINSSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarValorUnidadeCOFINSSaida(decimal valorUnidadeCOFINSSaida)
        {
            _valorUnidadeCOFINSSaida = valorUnidadeCOFINSSaida;
            return this;
        }

        /// <summary>
        /// Stored separately from the PIS revenue nature code, so the two outbound children can
        /// carry different codes.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarCodigoNaturezaReceitaCOFINSSaida(int naturezaReceitaCOFINSSaida)
        {
            _naturezaReceitaCOFINSSaida = naturezaReceitaCOFINSSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterValorDoTotalLiquidoCOFINSSaida(bool abaterValorDoTotalLiquidoCOFINSSaida)
        {
            _abaterValorDoTotalLiquidoCOFINSSaida = abaterValorDoTotalLiquidoCOFINSSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(bool abaterIcmsBaseCalculoPisCofinsCOFINSSaida)
        {
            _abaterIcmsBaseCalculoPisCofinsCOFINSSaida = abaterIcmsBaseCalculoPisCofinsCOFINSSaida;
            return this;
        }

        public virtual TributacaoPISCOFINSFactory SetarAbaterFreteBaseCalculoPisCofinsCOFINSSaida(bool abaterFreteBaseCalculoPisCofinsCOFINSSaida)
        {
            _abaterFreteBaseCalculoPisCofinsCOFINSSaida = abaterFreteBaseCalculoPisCofinsCOFINSSaida;
            return this;
        }

        /// <summary>
        /// This is the last setter; Criar reads this field when building the outbound COFINS child.
        /// </summary>
        public virtual TributacaoPISCOFINSFactory SetarTipoRetencaoPisCofinsCOFINSSaida(Infrastructure.Crosscutting.Enum.TipoRetencaoPisCofins tipoRetencaoPisCofinsCOFINSSaida)
        {
            _tipoRetencaoPisCofinsCOFINSSaida = tipoRetencaoPisCofinsCOFINSSaida;
            return this;
        }
        
        /// <summary>
        /// Each call builds four new child objects and a new aggregate from the current field
        /// values. The factory keeps its state, so calling Criar twice yields two distinct objects
        /// with the same settings.
        /// </summary>
        public virtual TributacaoPISCOFINS Criar()
        {
            // The four children are cast with as. If PISCOFINSFactory.Criar returns an object of
            // another type, the variable is null and that null goes into the aggregate's
            // constructor unchanged.
            PISCOFINSEntrada tributacaoPISCOFINSEntrada = null;
            PISCOFINSEntrada tributacaoCOFINSEntrada = null;
            PISCOFINSSaida tributacaoPISCOFINSSaida = null;
            PISCOFINSSaida tributacaoCOFINSSaida = null;

            // Inbound PIS child: IsEntrada true and IsSaida false. Revenue nature, retention type,
            // net-total deduction and observation are not set, so they keep whatever a freshly
            // initialized PISCOFINSFactory holds.
            tributacaoPISCOFINSEntrada = FluentFactory<PISCOFINSFactory>.Init()
                .SetarCodigoCSTPISCOFINS(_cstPISEntrada)
                .SetarPercentual(_percentualPISEntrada)
                .SetarPercentualBaseCalculo(_percentualBaseCalculoPISEntrada)
                .SetarValorUnidade(_valorUnidadePISEntrada)
                .SetarIsEntrada(true)
                .SetarIsSaida(false)
                .SetarAbaterIcmsBaseCalculoPisCofins(_abaterIcmsBaseCalculoPisCofinsPISEntrada)
                .SetarAbaterFreteBaseCalculoPisCofins(_abaterFreteBaseCalculoPisCofinsPISEntrada)
                .Criar() as PISCOFINSEntrada;

            // Uses the same PISCOFINSFactory and the same PISCOFINSEntrada type as the PIS child.
            // Only the source fields differ, so swapping a field name here would silently mix PIS
            // and COFINS values.
            tributacaoCOFINSEntrada = FluentFactory<PISCOFINSFactory>.Init()
                .SetarCodigoCSTPISCOFINS(_cstCOFINSEntrada)
                .SetarPercentual(_percentualCOFINSEntrada)
                .SetarPercentualBaseCalculo(_percentualBaseCalculoCOFINSEntrada)
                .SetarValorUnidade(_valorUnidadeCOFINSEntrada)
                .SetarIsEntrada(true)
                .SetarIsSaida(false)
                .SetarAbaterIcmsBaseCalculoPisCofins(_abaterIcmsBaseCalculoPisCofinsCOFINSEntrada)
                .SetarAbaterFreteBaseCalculoPisCofins(_abaterFreteBaseCalculoPisCofinsCOFINSEntrada)
                .Criar() as PISCOFINSEntrada;
            
            // Outbound PIS child: IsSaida true and IsEntrada false, plus the three outbound-only
            // values and the shared observation.
            tributacaoPISCOFINSSaida = FluentFactory<PISCOFINSFactory>.Init()
                .SetarCodigoCSTPISCOFINS(_cstPISSaida)
                .SetarPercentual(_percentualPISSaida)
                .SetarPercentualBaseCalculo(_percentualBaseCalculoPISSaida)
                .SetarValorUnidade(_valorUnidadePISSaida)
                .SetarCodigoNaturezaReceita(_naturezaReceitaPISSaida)
                .SetarIsSaida(true)
                .SetarIsEntrada(false)
                .SetarAbaterValorPisCofinsDoTotalLiquido(_abaterValorDoTotalLiquidoPISSaida)
                .SetarAbaterIcmsBaseCalculoPisCofins(_abaterIcmsBaseCalculoPisCofinsPISSaida)
                .SetarAbaterFreteBaseCalculoPisCofins(_abaterFreteBaseCalculoPisCofinsPISSaida)
                .SetarTipoRetencaoPisCofins(_tipoRetencaoPisCofinsPisSaida)
                .SetarObservacaoInteresseFisco(_observacaosInteresseFisco)
                .Criar() as PISCOFINSSaida;

            // Outbound COFINS child, built like the outbound PIS child but from the COFINS Saida
            // fields. It gets the same observation text as the PIS child.
            tributacaoCOFINSSaida = FluentFactory<PISCOFINSFactory>.Init()
                .SetarCodigoCSTPISCOFINS(_cstCOFINSSaida)
                .SetarPercentual(_percentualCOFINSSaida)
                .SetarPercentualBaseCalculo(_percentualBaseCalculoCOFINSSaida)
                .SetarValorUnidade(_valorUnidadeCOFINSSaida)
                .SetarCodigoNaturezaReceita(_naturezaReceitaCOFINSSaida)
                .SetarIsSaida(true)
                .SetarIsEntrada(false)
                .SetarAbaterValorPisCofinsDoTotalLiquido(_abaterValorDoTotalLiquidoCOFINSSaida)
                .SetarAbaterIcmsBaseCalculoPisCofins(_abaterIcmsBaseCalculoPisCofinsCOFINSSaida)
                .SetarAbaterFreteBaseCalculoPisCofins(_abaterFreteBaseCalculoPisCofinsCOFINSSaida)
                .SetarTipoRetencaoPisCofins(_tipoRetencaoPisCofinsCOFINSSaida)
                .SetarObservacaoInteresseFisco(_observacaosInteresseFisco)
                .Criar() as PISCOFINSSaida;

            // Argument order is description, inbound PIS, inbound COFINS, outbound PIS, outbound
            // COFINS, observation, Ativo, Versao, Id. The two inbound children share a type, as do
            // the two outbound ones, so swapping either pair would still compile.
            return new TributacaoPISCOFINS(_descricao, tributacaoPISCOFINSEntrada, 
                tributacaoCOFINSEntrada, tributacaoPISCOFINSSaida, 
                tributacaoCOFINSSaida, 
                _observacaosInteresseFisco, Ativo, Versao, Id);
        }
        
    }
}
