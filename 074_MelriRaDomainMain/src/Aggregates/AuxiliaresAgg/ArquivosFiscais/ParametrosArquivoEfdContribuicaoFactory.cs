/*
 * Collects the values for a ParametrosArquivoEfdContribuicao one setter call at a time, then
 * builds it in a single constructor call. Each Setar method stores its argument in a private field
 * and returns the same factory instance, so calls can be chained in any order, and a repeated
 * setter simply overwrites the earlier value. Criar reads all the fields at once and passes them,
 * along with the inherited Id, to the entity constructor. Fields that were never set reach it with
 * their default values: null strings, zero decimals, false, the zero enum value and a default
 * ObjectId. The factory is not cleared after Criar, so calling it again yields another instance
 * with the same values.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
    public class ParametrosArquivoEfdContribuicaoFactory : EntityBaseFactory<ParametrosArquivoEfdContribuicaoFactory>
	{
		/// <summary>
		/// Holds whatever HelperObjectId.TryParseReferencia returns for the string given to
		/// SetarEmpresaReferencia, and stays at the default ObjectId until that setter runs.
		/// </summary>
		private ObjectId _EmpresaReferencia;
		private IndicadorDeSituacaoEspecial _indicadorDeSituacaoEspecial;
        private Finalidade _finalidade;
		private string _numeroRecibo;
		private IndicadorDeIncidenciaTributaria _indicadorDeIncidenciaTributaria;
		private IndicadorDeMetodoDeApropriacaoDeCreditos _indicadorDeMetodoDeApropriacaoDeCreditos;
		private IndicadorDoTipoDeContribuicao _indicadorDoTipoDeContribuicao;
		private AtividadePreponderante _atividadePreponderante;
		private IndicadorNaturezaPessoaJuridica _indicadorNaturezaPessoaJuridica;
		private bool _contribuinteDoIpi;
		private decimal _receitaBrutaNaoCumulativaTributadaNoMercadoInterno;
		private decimal _receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
		private decimal _receitaBrutaNaoCumulativaExportacao;
		private decimal _receitaBrutaCumulativa;
		/// <summary>
		/// Stored exactly as given: the factory does not compute it from the other revenue fields
		/// or compare it with them, so a caller that wants them to match has to supply matching
		/// values.
		/// </summary>
		private decimal _receitaBrutaTotal;
	    /// <summary>
	    /// Both SCP strings stay null unless their setters run, and Criar passes them along
	    /// unchanged.
	    /// </summary>
	    private string _identificacaoScp;
	    private string _descricaoScp;

        public virtual ParametrosArquivoEfdContribuicaoFactory SetarEmpresaReferencia(string empresaReferencia)
		{
		    // The string is converted here, when the setter is called, not in Criar, so Criar
		    // itself never parses text.
		    _EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarIndicadorDeSituacaoEspecial(IndicadorDeSituacaoEspecial indicadorDeSituacaoEspecial)
		{
		    _indicadorDeSituacaoEspecial = indicadorDeSituacaoEspecial;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarFinalidade(Finalidade finalidade)
		{
		    _finalidade = finalidade;
			return this;
		}

		/// <summary>
		/// Kept as a raw string with no checks, so null or empty is passed through to Criar as is.
		/// </summary>
		public virtual ParametrosArquivoEfdContribuicaoFactory SetarNumeroRecibo(string numeroRecibo)
		{
		    _numeroRecibo = numeroRecibo;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarIndicadorDeIncidenciaTributaria(IndicadorDeIncidenciaTributaria indicadorDeIncidenciaTributaria)
		{
		    _indicadorDeIncidenciaTributaria = indicadorDeIncidenciaTributaria;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarIndicadorDeMetodoDeApropriacaoDeCreditos(IndicadorDeMetodoDeApropriacaoDeCreditos indicadorDeMetodoDeApropriacaoDeCreditos)
		{
			_indicadorDeMetodoDeApropriacaoDeCreditos = indicadorDeMetodoDeApropriacaoDeCreditos;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarIndicadorDoTipoDeContribuicao(IndicadorDoTipoDeContribuicao indicadorDoTipoDeContribuicao)
		{
		    _indicadorDoTipoDeContribuicao = indicadorDoTipoDeContribuicao;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarAtividadePreponderante(AtividadePreponderante atividadePreponderante)
		{
		    _atividadePreponderante = atividadePreponderante;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarIndicadorNaturezaPessoaJuridica(IndicadorNaturezaPessoaJuridica indicadorNaturezaPessoaJuridica)
		{
		    _indicadorNaturezaPessoaJuridica = indicadorNaturezaPessoaJuridica;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarContribuinteDoIpi(bool contribuinteDoIpi)
		{
		    _contribuinteDoIpi = contribuinteDoIpi;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarReceitaBrutaNaoCumulativaTributadaNoMercadoInterno(decimal receitaBrutaNaoCumulativaTributadaNoMercadoInterno)
		{
			_receitaBrutaNaoCumulativaTributadaNoMercadoInterno = receitaBrutaNaoCumulativaTributadaNoMercadoInterno;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno(decimal receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno)
		{
		    _receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarReceitaBrutaNaoCumulativaExportacao(decimal receitaBrutaNaoCumulativaExportacao)
		{
		    _receitaBrutaNaoCumulativaExportacao = receitaBrutaNaoCumulativaExportacao;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarReceitaBrutaCumulativa(decimal receitaBrutaCumulativa)
		{
			_receitaBrutaCumulativa = receitaBrutaCumulativa;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarReceitaBrutaTotal(decimal receitaBrutaTotal)
		{
			_receitaBrutaTotal = receitaBrutaTotal;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarIdentificacaoScp(string identificacaoScp)
		{
		    _identificacaoScp = identificacaoScp;
			return this;
		}

		public virtual ParametrosArquivoEfdContribuicaoFactory SetarDescricaoScp(string descricaoScp)
		{
		    _descricaoScp = descricaoScp;
			return this;
		}

        public virtual ParametrosArquivoEfdContribuicao Criar()
        {
            // The arguments are positional and must follow the entity constructor's parameter
            // order. Several neighbours share a type, such as five decimals in a row and the two
            // SCP strings, so swapping two of them would still compile and silently put a value in
            // the wrong place. Id comes from the EntityBaseFactory base, not from any setter here.
            return new ParametrosArquivoEfdContribuicao(_EmpresaReferencia,
                                                        _indicadorDeSituacaoEspecial,
                                                        _finalidade,
                                                        _numeroRecibo,
                                                        _indicadorDeIncidenciaTributaria,
                                                        _indicadorDeMetodoDeApropriacaoDeCreditos,
                                                        _indicadorDoTipoDeContribuicao,
                                                        _atividadePreponderante,
                                                        _indicadorNaturezaPessoaJuridica,
                                                        _contribuinteDoIpi,
                                                        _receitaBrutaNaoCumulativaTributadaNoMercadoInterno,
                                                        _receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno,
                                                        _receitaBrutaNaoCumulativaExportacao,
                                                        _receitaBrutaCumulativa,
                                                        _receitaBrutaTotal,
                                                        _identificacaoScp,
                                                        _descricaoScp,
                                                        Id);
        }
    }
}
