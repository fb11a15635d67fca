/*
 * Collects PIS/COFINS settings through chained Setar calls and turns them into the view model that
 * matches the chosen CST. Each setter stores one value in a field and returns the same instance,
 * so calls can be chained in any order. Criar reads flags on the CST dto and builds the first
 * matching view model, passing it only the fields that case uses. SetarCSTPisCofins must be called
 * before Criar, because every branch reads its flags. Fields never set keep their defaults (zero,
 * false, null or the enum's default value).
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    /// <summary>
    /// One instance keeps every value set on it, so a second Criar on the same instance reuses
    /// earlier values unless they are set again.
    /// </summary>
    public class CSTPISCOFINSFactory
    {
        /// <summary>
        /// Decides which view model Criar builds, and is handed to every one of them.
        /// </summary>
        private CSTPISCOFINSDto _cstPisCofins;
        /// <summary>
        /// Read only by the two branches whose names end in ComNaturezaReceita, where it becomes
        /// the preselected entry of the revenue nature combo.
        /// </summary>
        private NaturezaReceitaDto _naturezaReceita;
        /// <summary>
        /// These two substitution values are read only by the two substitution branches, which
        /// receive them as their BaseCalculo and Percentual.
        /// </summary>
        private decimal _percentualSubstituicaoTributaria;
        private decimal _baseCalculoSubstituicaoTributaria;
        /// <summary>
        /// Read only by the Tributado branch.
        /// </summary>
        private decimal _valorUnidade;
        /// <summary>
        /// These two fields are read by the Tributado and Outras branches; the substitution
        /// branches use their own pair of values instead.
        /// </summary>
        private decimal _percentual;
        private decimal _baseCalculo;
        /// <summary>
        /// These three flags reach every branch except the two not-taxed ones.
        /// </summary>
        private bool _abaterValorPisCofinsDoTotalLiquido;
        private bool _abaterIcmsBaseCalculoPisCofins;
        private bool _abaterFreteBaseCalculoPisCofins;
        private string _observacaoInteresseFisco;
        /// <summary>
        /// Passed to every branch except the plain not-taxed fallback, where it becomes the
        /// preselected entry of the retention list.
        /// </summary>
        private TipoRetencaoPisCofins _tipoRetencaoPisCofins;

        /// <summary>
        /// Returns this so that the configuration can be written as one chained expression ending
        /// in Criar.
        /// </summary>
        public CSTPISCOFINSFactory SetarCSTPisCofins(CSTPISCOFINSDto cstPisCofinsDto)
        {
            _cstPisCofins = cstPisCofinsDto;
            return this;
        }

        public CSTPISCOFINSFactory SetarNaturezaReceita(NaturezaReceitaDto naturezaReceitaDto)
        {
            _naturezaReceita = naturezaReceitaDto;
            return this;
        }

        public CSTPISCOFINSFactory SetarBaseCalculoSubstituicaoTributaria(decimal baseCalculoSubstituicaoTributaria)
        {
            _baseCalculoSubstituicaoTributaria = baseCalculoSubstituicaoTributaria;
            return this;
        }

        public CSTPISCOFINSFactory SetarPercentualSubstituicaoTributaria(decimal percentualSubstituicaoTributaria)
        {
            _percentualSubstituicaoTributaria = percentualSubstituicaoTributaria;
            return this;
        }

        public CSTPISCOFINSFactory SetarBaseCalculo(decimal baseCalculo)
        {
            _baseCalculo = baseCalculo;
            return this;
        }

        public CSTPISCOFINSFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public CSTPISCOFINSFactory SetarValorUnidade(decimal valorUnidade)
        {
            _valorUnidade = valorUnidade;
            return this;
        }

        public CSTPISCOFINSFactory SetarAbaterValorPisCofinsDoTotalLiquido(bool abaterValorPisCofinsDoTotalLiquido)
        {
            _abaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            return this;
        }

        public CSTPISCOFINSFactory SetarAbaterIcmsBaseCalculoPisCofins(bool abaterIcmsBaseCalculoPisCofins)
        {
            _abaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            return this;
        }

        public CSTPISCOFINSFactory SetarAbaterFreteBaseCalculoPisCofins(bool abaterFreteBaseCalculoPisCofins)
        {
            _abaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            return this;
        }

        public CSTPISCOFINSFactory SetarTipoRetencaoPisCofins(TipoRetencaoPisCofins tipoRetencaoPisCofins)
        {
            _tipoRetencaoPisCofins = tipoRetencaoPisCofins;
            return this;
        }

        public CSTPISCOFINSFactory SetarObservacaoInteresseFisco(string observacaoInteresseFisco)
        {
            _observacaoInteresseFisco = observacaoInteresseFisco;
            return this;
        }

        /// <summary>
        /// Checks run in a fixed order and the first true flag wins. For example, if a CST reported
        /// both IsCSTPISCOFINSSubstituicaoTributaria and
        /// IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita, the plain substitution model
        /// would be built and _naturezaReceita ignored.
        /// </summary>
        public CSTPISCOFINSViewModel Criar()
        {
            if (_cstPisCofins.IsCSTPISCOFINSSubstituicaoTributaria)
            {
                // The substitution base and percentual are passed where the view model expects its
                // base and percentual, so the regular _baseCalculo and _percentual are ignored
                // here.
                return new CSTPISCOFINSSubstituicaoTributariaViewModel(_cstPisCofins,
                                                                       _baseCalculoSubstituicaoTributaria,
                                                                       _percentualSubstituicaoTributaria,
                                                                       _abaterValorPisCofinsDoTotalLiquido,
                                                                       _abaterIcmsBaseCalculoPisCofins,
                                                                       _abaterFreteBaseCalculoPisCofins,
                                                                       _tipoRetencaoPisCofins);
            }
            if (_cstPisCofins.IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita)
            {
                return new CSTPISCOFINSSubstituicaoTributariaComNaturezaReceitaViewModel(_cstPisCofins,
                                                                                         _baseCalculoSubstituicaoTributaria,
                                                                                         _percentualSubstituicaoTributaria,
                                                                                         _naturezaReceita,
                                                                                         _abaterValorPisCofinsDoTotalLiquido,
                                                                                         _abaterIcmsBaseCalculoPisCofins,
                                                                                         _abaterFreteBaseCalculoPisCofins,
                                                                                         _tipoRetencaoPisCofins);
            }
            // Only the revenue nature and the retention type are forwarded; amounts and the abater
            // flags do not apply to this case.
            if (_cstPisCofins.IsCSTPISCOFINSNaoTributadoComNaturezaReceita)
            {
                return new CSTPISCOFINSNaoTributadoComNaturezaReceitaViewModel(_cstPisCofins,
                                                                               _naturezaReceita,
                                                                               _tipoRetencaoPisCofins);
            }
            if (_cstPisCofins.IsCSTPISCOFINSTributado)
            {
                // This is the only branch that receives _valorUnidade.
                return new CSTPISCOFINSTributadoViewModel(_cstPisCofins,
                                                          _baseCalculo,
                                                          _percentual,
                                                          _valorUnidade,
                                                          _abaterValorPisCofinsDoTotalLiquido,
                                                          _abaterIcmsBaseCalculoPisCofins,
                                                          _abaterFreteBaseCalculoPisCofins,
                                                          _tipoRetencaoPisCofins);
            }
            if(_cstPisCofins.IsCSTPISCOFINSOutras)
            {
                // Same inputs as the Tributado branch except the unit value.
                return new CSTPISCOFINSOutrasViewModel(_cstPisCofins,
                                                       _baseCalculo,
                                                       _percentual,
                                                       _abaterValorPisCofinsDoTotalLiquido,
                                                       _abaterIcmsBaseCalculoPisCofins,
                                                       _abaterFreteBaseCalculoPisCofins,
                                                       _tipoRetencaoPisCofins);
            }
            // Reached when no flag matches; every stored value except the CST is discarded.
            return new CSTPISCOFINSNaoTributadoViewModel(_cstPisCofins);
        }
    }
}
