/*
 * Defines the abstract per-company record for a product or service, stored in the
 * "ProdutosServicosEmpresa" collection, which ties a ProdutoServico to a company together with its
 * price, NCM/NBS, tax references, printer, discount limit, commission and sale flags. The
 * protected constructor validates arguments and stores each related entity together with its
 * ObjectId reference. The Preencher methods later attach loaded related entities by matching those
 * ids, and the ShouldSerialize methods keep those attached objects out of serialized output. A PAF
 * key hash is recomputed whenever the NCM changes or on request, and ChavePafValida checks it
 * together with the product's and price's own keys. GerarReplica copies the record for another
 * issuing company through the fluent factories.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    /// <summary>
    /// Concrete subclasses supply Criar. Indexes are declared on the product, company, NCM code and
    /// price references, the fields lookups are expected to filter by.
    /// </summary>
    [CollectionNameAttribute("ProdutosServicosEmpresa")]
    public abstract class ProdutoServicoEmpresa : EntityVersao, IEntityPaf<ProdutoServicoEmpresa>, IHash, IEntityEmpresa
    {
        #region Ctors e Propriedades
        /// <summary>
        /// Subclasses build a new instance from the given stocks, prices and products, with an
        /// optional price-table id that defaults to null.
        /// </summary>
        public abstract ProdutoServicoEmpresa Criar(
            IEnumerable<Estoque> estoques,
            IEnumerable<Preco> precos,
            IEnumerable<ProdutoServico> produtosServicos,
            string idTabelaPreco = null
         );

        /// <summary>
        /// Runs no validation and leaves every property at its default, unlike the protected
        /// constructor.
        /// </summary>
        public ProdutoServicoEmpresa()
        {
        }

        /// <summary>
        /// Only the product, company, NCM/NBS, price and federal tax arguments are checked. The
        /// IBS/CBS reference, its change date and every optional argument are stored as given.
        /// </summary>
        protected ProdutoServicoEmpresa(
            ProdutoServico produtoServico,
            ObjectId empresaReferencia,
            NCMNBS ncmNbs,
            Preco preco,
            ObjectId tributacaoFederalReferencia,
            ObjectId tributacaoIbsCbsReferencia,
            DateTime dataUltimaAlteracaoTributacaoIbsCbs,
            bool disponivelApp,
            ObjectId calculoPrecoCustoReferencia = default,
            ObjectId calculoPrecoVendaReferencia = default,
            decimal margemLucroAplicada = 0,
            ObjectId impressoraReferencia = default,
            ICondicaoEspecial condicaoEspecial = null,
            decimal limiteDesconto = 0,
            decimal percentualComissao = 0,
            bool vendavel = true,
            TimeSpan versao = default,
            ObjectId id = default
            )
        {
            // All assertions run before any property is assigned, so a rejected argument leaves
            // nothing set on the instance.
            AssertionConcern.AssertArgumentFalse(produtoServico.IsNull() && produtoServico.Id.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "ProdutoServico",
                GetType().Name));
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Emitente",
                GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ncmNbs, string.Format(Messages.exception_NaoPodeSerNulo, "NcmNbs",
                      GetType().Name));
            AssertionConcern.AssertArgumentFalse(preco.IsNull() && preco.Id.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Preco",
                GetType().Name));
            AssertionConcern.AssertArgumentFalse(tributacaoFederalReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "TributacaoFederal",
                GetType().Name));
            // Both discount limit and commission must be at least zero; for example -1 fails here,
            // while 0 (the default) passes.
            AssertionConcern.AssertArgumentRange(limiteDesconto, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "LimiteDesconto", GetType().Name));
            AssertionConcern.AssertArgumentRange(percentualComissao, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "PercentualComissao", GetType().Name));
            ProdutoServico = produtoServico;
            // The id is kept beside the object so the reference survives serialization even though
            // ShouldSerializeProdutoServico drops the object itself; Preco and PrecoReferencia
            // follow the same pattern.
            ProdutoServicoReferencia = produtoServico.Id;
            TributacaoFederalReferencia = tributacaoFederalReferencia;
            TributacaoIbsCbsReferencia = tributacaoIbsCbsReferencia;
            DataUltimaAlteracaoTributacaoIbsCbs = dataUltimaAlteracaoTributacaoIbsCbs;
            DisponivelApp = disponivelApp;
            CalculoPrecoCustoReferencia = calculoPrecoCustoReferencia;
            CalculoPrecoVendaReferencia = calculoPrecoVendaReferencia;
            EmpresaReferencia = empresaReferencia;
            Preco = preco;
            PrecoReferencia = preco.Id;
            ImpressoraReferencia = impressoraReferencia;
            CondicaoEspecial = condicaoEspecial;
            LimiteDesconto = limiteDesconto;
            PercentualComissao = percentualComissao;
            MargemLucroAplicada = margemLucroAplicada;
            Vendavel = vendavel;
            NcmNbs = ncmNbs;
            // Version and id (default when omitted) are passed to the base initializer last, after
            // every field is set.
            InitializeEntityVersao(versao, id);
        }

        [Index("ProdutoServicoReferencia")]
        public virtual ObjectId ProdutoServicoReferencia { get; protected set; }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        [Index("NcmNbs.Codigo")]
        public virtual NCMNBS NcmNbs { get; protected set; }

        public virtual decimal LimiteDesconto { get; protected set; }
        public virtual decimal PercentualComissao { get; protected set; }
        public virtual ObjectId TributacaoFederalReferencia { get; protected set; }

        [Index("PrecoReferencia")]
        public virtual ObjectId PrecoReferencia { get; protected set; }
        public virtual ObjectId ImpressoraReferencia { get; protected set; }
        public virtual ObjectId CalculoPrecoCustoReferencia { get; protected set; }
        /// <summary>
        /// Unlike its neighbours this reference has a public setter, so code outside the class
        /// hierarchy can change it.
        /// </summary>
        public virtual ObjectId CalculoPrecoVendaReferencia { get; set; }
        public virtual decimal MargemLucroAplicada { get; protected set; }
        public virtual ICondicaoEspecial CondicaoEspecial { get; protected set; }
        public virtual DateTime DataUltimaConsultaTributaria { get; protected set; }
        public virtual bool DisponivelApp { get; protected set; }

        /// <summary>
        /// Indica se este ProdutoServicoEmpresa deve ser usado em transacoes de venda
        /// </summary>
        [BsonDefaultValue(true)]
        public virtual bool Vendavel { get; protected set; }

        /// <summary>
        /// Does nothing when no Preco is attached. A default ObjectId is passed on as an empty
        /// string and any other id as its string form, so a price table can be cleared by passing
        /// default.
        /// </summary>
        public virtual ProdutoServicoEmpresa SetarTabelaPreco(ObjectId idTabelaPreco)
        {
            if (Preco.IsNull())
                return this;

            if (idTabelaPreco.IsDefaultOrEmpty())
                Preco.SetarTabelaPreco(string.Empty);
            else
                Preco.SetarTabelaPreco(idTabelaPreco.ToString());

            return this;
        }

        /// <summary>
        /// Returns null when the target issuer is this record's own company. Otherwise it copies
        /// the product, NCM, federal and IBS/CBS references, app availability and Vendavel flag,
        /// takes the municipal tax from the target issuer, and builds a new Preco with the same
        /// cost, sale value and user name.
        /// </summary>
        protected virtual ProdutoServicoEmpresaFactory GerarReplica(EmitenteTributacao emitenteTributacao)
        {
            if (emitenteTributacao.Emitente.Id == EmpresaReferencia)
                return null;

            return FluentFactory<ProdutoServicoEmpresaFactory>.Init()
                              .SetarProdutoServico(ProdutoServico)
                              .SetarEmpresaReferencia(emitenteTributacao.Emitente.Id.ToString())
                              .SetarNcmNbs(NcmNbs)
                              .SetarTributacaoMunicipalReferencia(emitenteTributacao.TributacaoMunicipal.Id.ToString())
                              .SetarTributacaoFederalReferencia(TributacaoFederalReferencia.ToString())
                              .SetarTributacaoIbsCbsReferencia(TributacaoIbsCbsReferencia.ToStringEmptyWhenDefault())
                              .SetarDisponivelApp(DisponivelApp)
                              .SetarVendavel(Vendavel)
                              .SetarPreco(FluentFactory<PrecoFactory>.Init().SetarPrecoCusto(Preco.Custo).SetarPrecoVenda(Preco.Venda).SetarNomeUsuario(Preco.NomeUsuario).Criar());
        }

        /// <summary>
        /// Casts the factory result back to ProdutoServicoEmpresa; only the fields set in
        /// GerarReplica carry over, so discount limit, commission, printer and margin are not
        /// copied.
        /// </summary>
        public virtual ProdutoServicoEmpresa Replicar(EmitenteTributacao emitenteTributacao)
        {
            return (ProdutoServicoEmpresa)GerarReplica(emitenteTributacao).Criar();
        }

        /// <summary>
        /// Yields 0 when there is no Preco or the price has no Custo; otherwise it yields
        /// Custo.Valor.
        /// </summary>
        public virtual decimal ValorCusto
        {
            get
            {
                if (Preco?.Custo == null)
                    return 0;
                return Preco.Custo.Valor;
            }
        }

        public virtual ProdutoServico ProdutoServico { get; protected set; }
        public virtual Impressora Impressora { get; protected set; }
        public virtual Preco Preco { get; protected set; }
        public virtual TributacaoFederal TributacaoFederal { get; protected set; }
        public virtual ObjectId TributacaoIbsCbsReferencia { get; protected set; }
        public virtual TributacaoIbsCbs TributacaoIbsCbs { get; protected set; }
        public virtual DateTime DataUltimaAlteracaoTributacaoIbsCbs { get; protected set; }

        public virtual Pessoa Empresa { get; protected set; }

        /// <summary>
        /// These return false so serializers that follow the ShouldSerialize naming convention,
        /// such as Json.NET, leave the attached related objects out; the matching reference ids are
        /// still written.
        /// </summary>
        public virtual bool ShouldSerializeProdutoServico()
        {
            return false;
        }

        public virtual bool ShouldSerializeImpressora()
        {
            return false;
        }

        public virtual bool ShouldSerializePreco()
        {
            return false;
        }

        public virtual bool ShouldSerializeEmpresa()
        {
            return false;
        }

        public virtual bool ShouldSerializeTributacaoIbsCbs()
        {
            return false;
        }

        public virtual bool ShouldSerializeTributacaoFederal()
        {
            return false;
        }

        /// <summary>
        /// Fills the attached price with the given tables and an empty promotion list; it does
        /// nothing when Preco is null.
        /// </summary>
        public virtual ProdutoServicoEmpresa PreencherTabelasPreco(IEnumerable<TabelaPreco> tabelaPrecos)
        {
            Preco?.Preencher(tabelaPrecos, Enumerable.Empty<Promocao>());
            return this;
        }

        /// <summary>
        /// Throws on null, whereas AtualizarNcm ignores null. The NCM is assigned before the key is
        /// built because ChavePaf reads the current state of this instance.
        /// </summary>
        public virtual void SetarNcmNbs(NCMNBS ncmNbs)
        {
            AssertionConcern.AssertArgumentNotNull(ncmNbs, string.Format(Messages.exception_NaoPodeSerNulo, "NcmNbs",
                GetType().Name));
            NcmNbs = ncmNbs;
            Hash = new ChavePaf<ProdutoServicoEmpresa, ChavePafProdutoEmpresaLayout>(this).Hash;
        }

        /// <summary>
        /// Atualiza a data de ultima consulta tributaria para a data atual considerando
        /// a timezone local
        /// </summary>
        public virtual void AtualizarDataUltimaConsultaTributaria()
        {
            // Stamps the current time; nothing else in this class reads or changes this value.
            DataUltimaConsultaTributaria = DateTime.Now;
        }

        /// <summary>
        /// Replaces only the attached object; ProdutoServicoReferencia and Hash are left as they
        /// were.
        /// </summary>
        public virtual void AtualizarProdutoServico(ProdutoServico produtoServico)
        {
            ProdutoServico = produtoServico;
        }

        #endregion Ctors e Propriedades

        #region ChavePaf

        /// <summary>
        /// A chave Paf do ProdutoServicoEmpresa valida retorna true se:
        /// - Hash da chave paf e valido
        /// - Chavepaf do ProdutoServico e valida
        /// - Chavepaf do Preco e valida
        /// </summary>
        public virtual bool ChavePafValida
        {
            get
            {
                // Reads ProdutoServico and Preco directly, so both must be attached before this
                // property is read. All three keys must be valid for it to return true.
                return new ChavePaf<ProdutoServicoEmpresa, ChavePafProdutoEmpresaLayout>(this).IsValid
                    && ProdutoServico.ChavePafValida
                    && Preco.ChavePafValida;
            }
        }

        /// <summary>
        /// Builds the key from the given object, not necessarily this one, and writes its hash onto
        /// this instance only when that key is not valid; a valid key leaves Hash unchanged.
        /// </summary>
        public virtual void ValidarChavePaf(ProdutoServicoEmpresa obj)
        {
            ChavePaf<ProdutoServicoEmpresa, ChavePafProdutoEmpresaLayout> cp = new ChavePaf<ProdutoServicoEmpresa, ChavePafProdutoEmpresaLayout>(obj);
            if (cp.IsValid)
                return;
            Hash = cp.Hash;
        }

        public virtual string Hash
        {
            get; protected set;
        }
        #endregion ChavePaf

        public virtual ProdutoServicoEmpresa PreencherTributacaoEstadual(IEnumerable<TributacaoEstadual> tributacoesEstadual)
        {
            return this;
        }

        /// <summary>
        /// Picks the first entry whose Id equals TributacaoIbsCbsReferencia, or null when none
        /// matches; the sequence itself must not be null.
        /// </summary>
        public virtual ProdutoServicoEmpresa PreencherTributacaoIbsCbs(IEnumerable<TributacaoIbsCbs> tributacoesIbsCbs)
        {
            TributacaoIbsCbs = tributacoesIbsCbs.FirstOrDefault(x => x.Id.Equals(TributacaoIbsCbsReferencia));
            return this;
        }

        public virtual ProdutoServicoEmpresa PreencherTributacaoIs(IEnumerable<TributacaoIs> tributacoesIs)
        {
            return this;
        }

        /// <summary>
        /// Same lookup against TributacaoFederalReferencia; with no match the property becomes
        /// null.
        /// </summary>
        public virtual ProdutoServicoEmpresa PreencherTributacaoFederal(IEnumerable<TributacaoFederal> tributacoesFederal)
        {
            TributacaoFederal = tributacoesFederal.FirstOrDefault(x => x.Id.Equals(TributacaoFederalReferencia));
            return this;
        }

        public virtual ProdutoServicoEmpresa PreencherTributacaoMunicipal(IEnumerable<TributacaoMunicipal> tributacoesMunicipais)
        {
            return this;
        }

        /// <summary>
        /// A default ImpressoraReferencia matches only an entry with a default id, so the result is
        /// normally null when no printer is set.
        /// </summary>
        public virtual ProdutoServicoEmpresa PreencherImpressora(IEnumerable<Impressora> impressoras)
        {
            Impressora = impressoras.FirstOrDefault(x => x.Id.Equals(ImpressoraReferencia));
            return this;
        }

        /// <summary>
        /// Combustível is tested before Medicamento, so a product matching both would report
        /// Combustivel; any other product yields Nenhum.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.ProdutoEspecifico ObterTipoProdutoEspecificoFortesFiscal()
        {
            if (ProdutoServico.Is<ProdutosServicos.Produtos.Combustivel>())
                return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.ProdutoEspecifico.Combustivel;

            if (ProdutoServico.Is<ProdutosServicos.Produtos.Medicamento>())
                return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.ProdutoEspecifico.Medicamento;

            return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.ProdutoEspecifico.Nenhum;
        }

        /// <summary>
        /// Stores the value directly without the non-negative check the constructor applies, and
        /// does not touch Hash.
        /// </summary>
        public virtual void SetarPercentualLimiteDesconto(decimal percentualLimiteDesconto)
        {
            LimiteDesconto = percentualLimiteDesconto;
        }

        /// <summary>
        /// Silently ignores null and then recomputes Hash from the updated state, as SetarNcmNbs
        /// does.
        /// </summary>
        public virtual void AtualizarNcm(NCMNBS ncmNbs)
        {
            if (ncmNbs.IsNull())
            {
                return;
            }
            NcmNbs = ncmNbs;
            Hash = new ChavePaf<ProdutoServicoEmpresa, ChavePafProdutoEmpresaLayout>(this).Hash;
        }

        /// <summary>
        /// Changes only the id; an Impressora already attached stays until PreencherImpressora runs
        /// again.
        /// </summary>
        public virtual void SetarImpressoraReferencia(ObjectId referencia)
        {
            ImpressoraReferencia = referencia;
        }

        /// <summary>
        /// Changes only the id; the attached TributacaoFederal stays until
        /// PreencherTributacaoFederal runs again, and Hash is not recomputed.
        /// </summary>
        public virtual void AtualizarTributacaoFederal(ObjectId tributacaoFederalReferencia)
        {
            TributacaoFederalReferencia = tributacaoFederalReferencia;
        }

        /// <summary>
        /// Recomputes Hash from the current state and returns this, so callers can chain it after a
        /// batch of setter calls that leave the key unchanged.
        /// </summary>
        public virtual ProdutoServicoEmpresa RecriarChavePaf()
        {
            Hash = new ChavePaf<ProdutoServicoEmpresa, ChavePafProdutoEmpresaLayout>(this).Hash;
            return this;
        }

        public virtual void SetarDisponivelApp(bool disponivelApp)
        {
            DisponivelApp = disponivelApp;
        }

        /// <summary>
        /// Changes only the flag; Hash is not recomputed.
        /// </summary>
        public virtual void AtualizarVendavel(bool vendavel)
        {
            Vendavel = vendavel;
        }
    }
}
