/*
 * Holds the settings that describe one EFD Contribuições file: the reporting period, a set of
 * indicator enums, revenue totals and optional SCP identification. An instance is filled in one of
 * two ways. The public constructor takes every value at once. Otherwise, Criar returns an empty
 * instance, the chained Com* methods set its fields one at a time, and Build copies the result
 * into a new object through that constructor. The file layout version is not stored; the Versao
 * property works it out from DataInicial and DataFinal each time it is read.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    /// <summary>
    /// Immutable from outside because every property has a protected setter. Only the Com* builder
    /// methods and the constructors change values, so each instance returned by Build holds
    /// whatever was set before that call.
    /// </summary>
    public class ParametrosArquivoEfdContribuicao
    {
        #region Construtores

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        private ParametrosArquivoEfdContribuicao()
        {
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="dataInicial">Data inicial</param>
        /// <param name="dataFinal">Data final</param>
        /// <param name="indicadorDeSituacaoEspecial">Indicador de situação especial</param>
        /// <param name="finalidade">Finalidade</param>
        /// <param name="numeroRecibo">Número de recibo</param>
        /// <param name="indicadorDeIncidenciaTributaria">Indicador de incidência tributária</param>
        /// <param name="indicadorDeMetodoDeApropriacaoDeCreditos">Indicador de método de apropriação de créditos</param>
        /// <param name="indicadorDoTipoDeContribuicao">Indicador do tipo de contribuição</param>
        /// <param name="atividadePreponderante">Atividade preponderante</param>
        /// <param name="indicadorNaturezaPessoaJuridica">Indicador de natureza da pessoa jurídica</param>        
        /// <param name="contribuinteDoIpi">Contribuinte do ipi</param>
        /// <param name="receitaBrutaNaoCumulativaTributadaNoMercadoInterno">Receita bruta não cumulativa tributada no mercado interno</param>
        /// <param name="receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno">Receita bruta não cumulativa não tributada no mercado interno</param>
        /// <param name="receitaBrutaNaoCumulativaExportacao">Receita bruta não cumulativa exportação</param>
        /// <param name="receitaBrutaCumulativa">Receita bruta cumulativa</param>
        /// <param name="receitaBrutaTotal">Receita bruta total</param>
        /// <param name="identificacaoScp">Identificação da Sociedade em Conta de Participação (SCP)</param>
        /// <param name="descricaoScp">Descrição da Sociedade em Conta de Participação (SCP)</param>
        public ParametrosArquivoEfdContribuicao(DateTime dataInicial, DateTime dataFinal, IndicadorDeSituacaoEspecial indicadorDeSituacaoEspecial, Finalidade finalidade, string numeroRecibo, IndicadorDeIncidenciaTributaria indicadorDeIncidenciaTributaria, IndicadorDeMetodoDeApropriacaoDeCreditos indicadorDeMetodoDeApropriacaoDeCreditos, IndicadorDoTipoDeContribuicao indicadorDoTipoDeContribuicao, AtividadePreponderante atividadePreponderante, IndicadorNaturezaPessoaJuridica indicadorNaturezaPessoaJuridica, bool contribuinteDoIpi, decimal receitaBrutaNaoCumulativaTributadaNoMercadoInterno, decimal receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno, decimal receitaBrutaNaoCumulativaExportacao, decimal receitaBrutaCumulativa, decimal receitaBrutaTotal, string identificacaoScp, string descricaoScp)
        {
            // Values are stored exactly as passed. Unlike ComDataFinal, the constructor does not
            // run dataFinal through ToFinalDia, so a caller using this overload gets the time of
            // day it supplied.
            this.DataInicial = dataInicial;
            this.DataFinal = dataFinal;
            this.IndicadorDeSituacaoEspecial = indicadorDeSituacaoEspecial;
            this.Finalidade = finalidade;
            this.NumeroRecibo = numeroRecibo;
            this.IndicadorDeIncidenciaTributaria = indicadorDeIncidenciaTributaria;
            this.IndicadorDeMetodoDeApropriacaoDeCreditos = indicadorDeMetodoDeApropriacaoDeCreditos;
            this.IndicadorDoTipoDeContribuicao = indicadorDoTipoDeContribuicao;
            this.AtividadePreponderante = atividadePreponderante;
            this.IndicadorNaturezaPessoaJuridica = indicadorNaturezaPessoaJuridica;
            this.ContribuinteDoIpi = contribuinteDoIpi;
            this.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno = receitaBrutaNaoCumulativaTributadaNoMercadoInterno;
            this.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
            this.ReceitaBrutaNaoCumulativaExportacao = receitaBrutaNaoCumulativaExportacao;
            this.ReceitaBrutaCumulativa = receitaBrutaCumulativa;
            this.ReceitaBrutaTotal = receitaBrutaTotal;
            this.IdentificacaoScp = identificacaoScp;
            this.DescricaoScp = descricaoScp;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Recomputed on every read, so changing the dates through ComDataInicial or ComDataFinal
        /// also changes the version reported by the same instance.
        /// </summary>
        public virtual Versao Versao
        {
            get { return GerarVersao(this.DataInicial, this.DataFinal); }
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Picks the layout version from the period start (a) and end (b), checking the newest rule
        /// first. For example, a = 2020-03-01 gives Versao5 whatever b is. a = 2019-03-01 with b =
        /// 2019-03-31 gives Versao4. a = 2018-07-01 with b = 2018-07-31 gives Versao3.
        /// </summary>
        private Versao GerarVersao(DateTime a, DateTime b)
        {
            // Fallback for every period the checks below do not match. That includes a default
            // (MinValue) DataInicial, and a period that crosses one of the boundary dates without
            // starting on or after 2020-01-01. For example, a = 2019-12-01 with b = 2020-01-31
            // fails all three tests and returns Versao2.
            var result = Versao.ArquivoVersao2;

            // Only the start date matters here, so any period starting in 2020 or later gets
            // Versao5 even if it ends in a later year.
            if (a >= new DateTime(2020, 1, 1))
            {
                return Versao.ArquivoVersao5;
            }

            // Needs both ends inside 2019. The end test is strict against midnight of 2020-01-01,
            // so any time on 2019-12-31 still qualifies.
            if (a >= new DateTime(2019, 1, 1) && b < new DateTime(2020, 1, 1))
            {
                return Versao.ArquivoVersao4;
            }

            // Same shape as the check above but for 2018-06-01 up to the end of 2018. A start of
            // 2018-05-31 falls through to Versao2.
            if (a >= new DateTime(2018, 6, 1) && b < new DateTime(2019, 1, 1))
            {
                return Versao.ArquivoVersao3;
            }

            return result;
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Data inicial
        /// </summary>
        public virtual DateTime DataInicial { get; protected set; }

        /// <summary>
        /// Data final
        /// </summary>
        public virtual DateTime DataFinal { get; protected set; }

        /// <summary>
        /// Indicador de situação especial
        /// </summary>
        public virtual IndicadorDeSituacaoEspecial IndicadorDeSituacaoEspecial { get; protected set; }

        /// <summary>
        /// Finalidade
        /// </summary>
        public virtual Finalidade Finalidade { get; protected set; }

        /// <summary>
        /// Número de recibo
        /// </summary>
        public virtual string NumeroRecibo { get; protected set; }

        /// <summary>
        /// Indicador de incidência tributária
        /// </summary>
        public virtual IndicadorDeIncidenciaTributaria IndicadorDeIncidenciaTributaria { get; protected set; }

        /// <summary>
        /// Indicador de método de apropriação de créditos
        /// </summary>
        public virtual IndicadorDeMetodoDeApropriacaoDeCreditos IndicadorDeMetodoDeApropriacaoDeCreditos { get; protected set; }

        /// <summary>
        /// Indicador do tipo de contribuição
        /// </summary>
        public virtual IndicadorDoTipoDeContribuicao IndicadorDoTipoDeContribuicao { get; protected set; }

        /// <summary>
        /// Atividade preponderante
        /// </summary>
        public virtual AtividadePreponderante AtividadePreponderante { get; protected set; }

        /// <summary>
        /// Indicador de natureza da pessoa jurídica
        /// </summary>
        public virtual IndicadorNaturezaPessoaJuridica IndicadorNaturezaPessoaJuridica { get; protected set; }

        /// <summary>
        /// Contribuinte do ipi
        /// </summary>
        public virtual bool ContribuinteDoIpi { get; protected set; }

        /// <summary>
        /// Receita bruta não cumulativa tributada no mercado interno
        /// </summary>
        public virtual decimal ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno { get; protected set; }

        /// <summary>
        /// Receita bruta não cumulativa não tributada no mercado interno
        /// </summary>
        public virtual decimal ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno { get; protected set; }

        /// <summary>
        /// Receita bruta não cumulativa exportação
        /// </summary>
        public virtual decimal ReceitaBrutaNaoCumulativaExportacao { get; protected set; }

        /// <summary>
        /// Receita bruta cumulativa
        /// </summary>
        public virtual decimal ReceitaBrutaCumulativa { get; protected set; }

        /// <summary>
        /// Receita bruta total
        /// </summary>
        public virtual decimal ReceitaBrutaTotal { get; protected set; }

        /// <summary>
        /// Identificação da Sociedade em Conta de Participação (SCP)
        /// </summary>
        public virtual string IdentificacaoScp { get; protected set; }

        /// <summary>
        /// Descrição da Sociedade em Conta de Participação (SCP)
        /// </summary>
        public virtual string DescricaoScp { get; protected set; }

        #endregion

        /// <summary>
        /// Starts the fluent builder from the private constructor. All properties begin at their
        /// type defaults: MinValue dates, the zero value of each enum, zero revenues and null
        /// strings.
        /// </summary>
        public static ParametrosArquivoEfdContribuicao Criar()
        {
            return new ParametrosArquivoEfdContribuicao();
        }

        /// <summary>
        /// Stores the start date unchanged and returns the same instance so calls can be chained;
        /// the new value immediately affects Versao.
        /// </summary>
        public virtual ParametrosArquivoEfdContribuicao ComDataInicial(DateTime dataInicial)
        {
            this.DataInicial = dataInicial;
            return this;
        }

        /// <summary>
        /// Unlike the start date, the end date is passed through the ToFinalDia helper before
        /// storing.
        /// </summary>
        public virtual ParametrosArquivoEfdContribuicao ComDataFinal(DateTime dataFinal)
        {
            // Normalising here means callers of the builder can pass a plain date for the last day
            // of the period; the constructor path skips this step.
            this.DataFinal = dataFinal.ToFinalDia();
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComIndicadorDeSituacaoEspecial(IndicadorDeSituacaoEspecial indicadorDeSituacaoEspecial)
        {
            this.IndicadorDeSituacaoEspecial = indicadorDeSituacaoEspecial;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComFinalidade(Finalidade finalidade)
        {
            this.Finalidade = finalidade;
            return this;
        }

        /// <summary>
        /// Stored as given, including null or an empty string. No check ties this value to the
        /// Finalidade set through ComFinalidade.
        /// </summary>
        public virtual ParametrosArquivoEfdContribuicao ComNumeroRecibo(string numeroRecibo)
        {
            this.NumeroRecibo = numeroRecibo;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComIndicadorDeIncidenciaTributaria(IndicadorDeIncidenciaTributaria indicadorDeIncidenciaTributaria)
        {
            this.IndicadorDeIncidenciaTributaria = indicadorDeIncidenciaTributaria;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComIndicadorDeMetodoDeApropriacaoDeCreditos(IndicadorDeMetodoDeApropriacaoDeCreditos indicadorDeMetodoDeApropriacaoDeCreditos)
        {
            this.IndicadorDeMetodoDeApropriacaoDeCreditos = indicadorDeMetodoDeApropriacaoDeCreditos;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComIndicadorDoTipoDeContribuicao(IndicadorDoTipoDeContribuicao indicadorDoTipoDeContribuicao)
        {
            this.IndicadorDoTipoDeContribuicao = indicadorDoTipoDeContribuicao;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComAtividadePreponderante(AtividadePreponderante atividadePreponderante)
        {
            this.AtividadePreponderante = atividadePreponderante;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComIndicadorNaturezaPessoaJuridica(IndicadorNaturezaPessoaJuridica indicadorNaturezaPessoaJuridica)
        {
            this.IndicadorNaturezaPessoaJuridica = indicadorNaturezaPessoaJuridica;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComContribuinteDoIpi(bool contribuinteDoIpi)
        {
            this.ContribuinteDoIpi = contribuinteDoIpi;
            return this;
        }

        /// <summary>
        /// Each revenue setter stores its figure independently. Nothing here checks that the
        /// partial revenues add up to the value given to ComReceitaBrutaTotal.
        /// </summary>
        public virtual ParametrosArquivoEfdContribuicao ComReceitaBrutaNaoCumulativaTributadaNoMercadoInterno(decimal receitaBrutaNaoCumulativaTributadaNoMercadoInterno)
        {
            this.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno = receitaBrutaNaoCumulativaTributadaNoMercadoInterno;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno(decimal receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno)
        {
            this.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = receitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComReceitaBrutaNaoCumulativaExportacao(decimal receitaBrutaNaoCumulativaExportacao)
        {
            this.ReceitaBrutaNaoCumulativaExportacao = receitaBrutaNaoCumulativaExportacao;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComReceitaBrutaCumulativa(decimal receitaBrutaCumulativa)
        {
            this.ReceitaBrutaCumulativa = receitaBrutaCumulativa;
            return this;
        }

        /// <summary>
        /// The total is taken as supplied rather than derived from the other revenue properties, so
        /// callers must keep it consistent themselves.
        /// </summary>
        public virtual ParametrosArquivoEfdContribuicao ComReceitaBrutaTotal(decimal receitaBrutaTotal)
        {
            this.ReceitaBrutaTotal = receitaBrutaTotal;
            return this;
        }

        /// <summary>
        /// SCP identification and description are plain strings with no validation. Leaving them
        /// unset keeps them null, and Build carries that null into the result.
        /// </summary>
        public virtual ParametrosArquivoEfdContribuicao ComIdentificacaoScp(string identificacaoScp)
        {
            this.IdentificacaoScp = identificacaoScp;
            return this;
        }

        public virtual ParametrosArquivoEfdContribuicao ComDescricaoScp(string descricaoScp)
        {
            this.DescricaoScp = descricaoScp;
            return this;
        }

        /// <summary>
        /// Returns a separate object built from the current property values. Further Com* calls on
        /// the builder do not alter an instance already returned. DataFinal is copied as already
        /// normalised by ComDataFinal, and Versao is again computed from the copied dates.
        /// </summary>
        public virtual ParametrosArquivoEfdContribuicao Build()
        {
            return new ParametrosArquivoEfdContribuicao(DataInicial, DataFinal, IndicadorDeSituacaoEspecial, Finalidade, NumeroRecibo, IndicadorDeIncidenciaTributaria, IndicadorDeMetodoDeApropriacaoDeCreditos, IndicadorDoTipoDeContribuicao, AtividadePreponderante, IndicadorNaturezaPessoaJuridica, ContribuinteDoIpi, ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno, ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno, ReceitaBrutaNaoCumulativaExportacao, ReceitaBrutaCumulativa, ReceitaBrutaTotal, IdentificacaoScp, DescricaoScp);
        }
    }
}
