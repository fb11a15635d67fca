/*
 * Holds a named IPI tax setup with separate entry, exit and optional shipment ("remessa")
 * entry/exit IPI values, stored in the TributacoesIPI collection. The constructor validates the
 * description and the regular entry and exit values, then indexes the description words for
 * search. ObterIpiSaida and ObterIpiEntrada pick the value for an operation type. ObterChaveIpi
 * combines an emitter-dependent CST code, the exit rate and the exit enquadramento code into one
 * string.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    using Domain.Core;
    using System;
    using Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using MelriRa.Domain.Main.Resources;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Infrastructure.Crosscutting.Attribute;

    [CollectionName("TributacoesIPI")]
    public class TributacaoIPI : Entity
    {
        public TributacaoIPI(string descricao,
            IPI ipiEntrada,
            IPI ipiSaida,
            IPI ipiRemessaSaida,
            IPI ipiRemessaEntrada,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // An empty description is rejected, since the minimum length is 1.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(this.Descricao), this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ipiEntrada, string.Format(Messages.exception_NaoPodeSerNulo, nameof(this.IpiEntrada), this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(ipiEntrada.IsEntrada, string.Format(Messages.exception_Invalido, nameof(this.IpiEntrada), this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ipiSaida, string.Format(Messages.exception_NaoPodeSerNulo, nameof(this.IpiSaida), this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(ipiSaida.IsSaida, string.Format(Messages.exception_Invalido, nameof(this.IpiSaida), this.GetType().Name));

            this.Descricao = descricao;
            this.IpiEntrada = ipiEntrada;
            this.IpiSaida = ipiSaida;

            // The remessa values are not checked and may be null; both getters then fall back to
            // the regular values.
            this.IpiRemessaSaida = ipiRemessaSaida;
            this.IpiRemessaEntrada = ipiRemessaEntrada;

            // Split() with no arguments splits on whitespace, so each word of the description
            // becomes a search term.
            this.AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        /// <summary>
        /// Leaves every property unset and runs none of the constructor checks.
        /// </summary>
        public TributacaoIPI()
        {
        }

        public virtual string Descricao { get; protected set; }
        public virtual IPI IpiEntrada { get; protected set; }
        public virtual IPI IpiSaida { get; protected set; }
        public virtual IPI IpiRemessaSaida { get; protected set; }
        public virtual IPI IpiRemessaEntrada { get; protected set; }

        /// <summary>
        /// For remessa operations, uses IpiRemessaSaida only when it is set. For
        /// industrialization/export operations, returns the exit value of a freshly built non-taxed
        /// setup. Any other case uses IpiSaida.
        /// </summary>
        public virtual IPI ObterIpiSaida(TipoBaseNaturezaOperacao naturezaOperacao)
        {
            if (naturezaOperacao == TipoBaseNaturezaOperacao.OPERACAO_REMESSA &&
                this.IpiRemessaSaida != null)
                return this.IpiRemessaSaida;

            else if (naturezaOperacao == TipoBaseNaturezaOperacao.OPERACAO_INDUSTRIALIZACAO_EXPORTACAO)
                return this.ObterTributacaoIpiNaoTributado().IpiSaida;

            else
                return this.IpiSaida;
        }

        public virtual IPI ObterIpiEntrada(TipoBaseNaturezaOperacao naturezaOperacao)
        {
            if (naturezaOperacao == TipoBaseNaturezaOperacao.OPERACAO_REMESSA &&
                this.IpiRemessaEntrada != null)
                return this.IpiRemessaEntrada;

            else
                return this.IpiEntrada;
        }

        /// <summary>
        /// Joins three parts with no separator: the CST from ObterCodigoCstIpi, the exit rate (0
        /// when IpiSaida does not convert to IIPITributado) and the enquadramento code passed
        /// through ToStringLeftZero(3).
        /// </summary>
        public virtual string ObterChaveIpi(Emitente emitente)
        {
            return string.Format("{0}{1}{2}", this.ObterCodigoCstIpi(emitente),
                this.IpiSaida.To<IIPITributado>()?.PercentualIpi ?? 0,
                this.IpiSaida.CodigoEnquadramentoIPI.Codigo.ToStringLeftZero(3));
        }

        private int ObterCodigoCstIpi(Emitente emitente)
        {
            // Returns 53 for any of the three Simples Nacional regimes, when IMendes is missing,
            // or when its activity type is NAO_INCIDENCIA. Otherwise the CST of IpiSaida is used.
            if (emitente.RegimeTributario.Is<MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario.SimplesNacional>() ||
                emitente.RegimeTributario.Is<MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario.SimplesNacionalMei>() ||
                emitente.RegimeTributario.Is<MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario.SimplesNacionalMe>() ||
                emitente.IMendes.IsNull() ||
                emitente.IMendes?.TipoAtividade == MelriRa.Infrastructure.Crosscutting.Enum.IMendes.TipoDeAtividade.NAO_INCIDENCIA)
                return 53;
            else
                return this.IpiSaida.CstIPI.Codigo;
        }

        private TributacaoIPI ObterTributacaoIpiNaoTributado()
        {
            // A new instance is built on every call, with CST 3 for entry and 53 for exit and
            // enquadramento 999 for both.
            return FluentFactory<TributacaoIPIFactory>.Init().SetarDescricao("IPI Não Tributado")
                .SetarCodigoCSTIPIEntrada(3)
                .SetarCodigoEnquadramentoIPIEntrada(999)
                .SetarCodigoCSTIPISaida(53)
                .SetarCodigoEnquadramentoIPISaida(999)
                .Criar();
        }
    }
}
