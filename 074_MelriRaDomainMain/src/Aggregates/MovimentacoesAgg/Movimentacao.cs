/*
 * Abstract aggregate for a commercial movement, stored in the "Movimentacoes" collection. It holds
 * a number, an issue date, person and company snapshots, items, an ordered history and a current
 * Situacao. The protected constructor validates its input, apportions the order-level discount and
 * other expenses across the items unless the data came from an imported XML, and records an
 * initial Aguardando history entry. Every total is recomputed from the items on each read. State
 * changes go through AdicionarHistorico, which appends an entry and moves Situacao to it.
 * Concluir, Atualizar and Cancelar guard the allowed transitions with AssertionConcern, and
 * IniciarFactory builds new movements from this one through MovimentacaoFactory.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// The attributes name the collection and declare compound indexes on the parcel reference and
    /// on EmpresaReferencia combined with the _t discriminator, the situation code or type, and the
    /// issue date.
    /// </summary>
    [CollectionName("Movimentacoes")]
    [CompoundIndexAttribute("PagamentoRecebimento.Parcelas.Referencia_1", new String[] { "PagamentoRecebimento.Parcelas.Referencia" })]
    [CompoundIndex("EmpresaReferencia_1__t_1_DataHoraEmissao_1", new[] { "EmpresaReferencia", "_t", "DataHoraEmissao" })]
    [CompoundIndex("EmpresaReferencia_1_Situacao.Codigo_1_DataHoraEmissao_1", new[] { "EmpresaReferencia", "Situacao.Codigo", "DataHoraEmissao" })]
    [CompoundIndex("EmpresaReferencia_1_Situacao._t_1", new[] { "EmpresaReferencia", "Situacao._t" })]
    public abstract class Movimentacao : Entity, IEntityEmpresa
    {
        // Backing list in insertion order. Historicos exposes a copy sorted by DataHora, while the
        // removal methods recompute Situacao from the last entry of this list in insertion order.
        private List<Historico> _historicos;

        [Index("Numero")]
        public virtual Int64 Numero { get; protected set; }

        [Index("DataHoraEmissao")]
        public virtual DateTime DataHoraEmissao { get; protected set; }

        [Index("Pessoa.PessoaReferencia")]
        public virtual PessoaHistorico Pessoa { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual EmpresaHistorico Empresa { get; protected set; }

        public abstract TipoMovimentacao Tipo { get; }

        public virtual Boolean OrigemMobile { get; protected set; }

        public virtual Boolean OrigemPedirMenu { get; protected set; }

        public virtual Boolean ImportouXml { get; protected set; }

        // Enumerates ItensBase again on every read. If any item is not Valido,
        // SetarMovimentacao(this) is called on every item before the items are returned.
        public virtual IEnumerable<IItem> Itens
        {
            get
            {
                if (this.ItensBase.OfType<IItem>().All(x => x.Valido))
                    return this.ItensBase.OfType<IItem>();
                else
                {
                    foreach (IItem itemMetaData in this.ItensBase.OfType<IItem>())
                        itemMetaData.SetarMovimentacao(this);

                    return ItensBase.OfType<IItem>();
                }
            }
        }

        // Holds every item, and Itens and all totals are derived from it. After the constructor it
        // is a deferred OfType query over the constructor's list, and AdicionarItens and
        // RemoverItens replace it with a concrete list.
        public virtual IEnumerable<ItemBase> ItensBase { get; protected set; }

        public virtual IEnumerable<Historico> Historicos
        {
            // Sorts on every read. If _historicos is null (parameterless constructor), this getter
            // is not usable until ProcessarHistorico or the setter assigns a list.
            get { return _historicos.OrderBy(x => x.DataHora); }
            protected set { this._historicos = value.ToList(); }
        }

        public virtual Historico Historico
        {
            // The entry with the latest DataHora. Last throws InvalidOperationException when there
            // is no history.
            get { return this.Historicos.Last(); }
        }

        [Index("Situacao.Codigo")]
        public virtual SituacaoMovimentacao Situacao { get; protected set; }

        public virtual decimal TotalProdutos
        {
            get
            {
                // Only items with CompoeTotalNota that are IItemProduto count. The TotalBruto sum
                // is passed through HelperDecimal.ArredondarParaDuasCasasDecimais, as every other
                // total here is.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).OfType<IItemProduto>().Sum(x => x.TotalBruto));
            }
        }

        public virtual decimal TotalServicos
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).OfType<IItemServico>().Sum(x => x.TotalBruto));
            }
        }

        public virtual decimal TotalServicosNaoTributados
        {
            get
            {
                // Counts only IItemDocumentoAuxiliarServico items whose ISS is ISSIsento, summing
                // TotalLiquido rather than TotalBruto.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(Itens.Where(x => x.CompoeTotalNota).OfType<IItemDocumentoAuxiliarServico>().Where(x => x.ISS.Is<ISSIsento>()).Sum(x => x.TotalLiquido));
            }
        }

        public virtual decimal TotalLiquidoServicos
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).OfType<IItemServico>().Sum(x => x.TotalLiquido));
            }
        }

        public virtual decimal TotalLiquidoProdutos
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).OfType<IItemProduto>().Sum(x => x.TotalLiquido));
            }
        }

        public virtual decimal TotalDescontos
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).Sum(x => x.TotalDesconto));
            }
        }

        public virtual decimal TotalDescontosProdutos
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).OfType<IItemProduto>().Sum(x => x.TotalDesconto));
            }
        }

        public virtual decimal TotalDescontosServicos
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).OfType<IItemServico>().Sum(x => x.TotalDesconto));
            }
        }

        public virtual decimal TotalDescontoAplicado
        {
            get
            {
                // Sums only DescontoProporcional, the apportioned share, so a discount typed on an
                // item is not included. TotalDescontoAplicadoProporcionalDigitado below adds
                // DescontoDigitado as well.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).Sum(x => x.DescontoProporcional));
            }
        }

        public virtual decimal TotalDescontoAplicadoProporcionalDigitado
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).Sum(x => x.DescontoProporcional + x.DescontoDigitado));
            }
        }

        public virtual decimal TotalDescontoProporcional
        {
            get
            {
                // Unlike the filtered totals above, this ignores CompoeTotalNota and includes
                // every item. IniciarFactory passes it as the discount for a copy.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Sum(x => x.DescontoProporcional));
            }
        }

        public virtual decimal TotalDescontoProporcionalServicos
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.OfType<IItemServico>().Sum(x => x.DescontoProporcional));
            }
        }

        public virtual decimal TotalOutrasDespesasProporcionalServicos
        {
            get
            {
                // Includes every IItemServico regardless of CompoeTotalNota.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.OfType<IItemServico>().Sum(x => x.OutrasDespesasProporcional));
            }
        }

        public virtual decimal TotalOutrasDespesasProporcional
        {
            get
            {
                // Unfiltered sum over all items, used by IniciarFactory as the other-expenses
                // total of a copy.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Sum(x => x.OutrasDespesasProporcional));
            }
        }

        public virtual decimal TotalOutrasDespesasAplicado
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).Sum(x => x.OutrasDespesasProporcional + x.OutrasDespesasDigitado));
            }
        }

        public virtual decimal TotalOutrasDespesas
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).Sum(x => x.TotalOutrasDespesas));
            }
        }

        public virtual decimal TotalBruto
        {
            // Adds two totals that are already rounded. For example, TotalProdutos 100.00 and
            // TotalServicos 50.00 give 150.00.
            get { return this.TotalProdutos + this.TotalServicos; }
        }

        public virtual decimal Total
        {
            get
            {
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota).Sum(x => x.TotalLiquido));
            }
        }

        public virtual decimal TotalFinanceiro
        {
            get
            {
                // Filters on CompoeTotalFinanceiro instead of CompoeTotalNota, so it can differ
                // from Total when the two flags disagree on an item.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalFinanceiro).Sum(x => x.TotalLiquido));
            }
        }

        public virtual Int32 NumeroDeItens { get { return this.Itens.Count(); } }

        public virtual Boolean CalculadoPeloSistema
        {
            // True as soon as one item has CalculadoPeloSistema set.
            get { return this.Itens.Any(i => i.CalculadoPeloSistema); }
        }

        public virtual IEnumerable<Autorizacao> Autorizacoes { get; protected set; }

        public virtual Boolean Notificar { get; protected set; }

        public virtual DateTime DataUltimaConsultaSituacao { get; protected set; }

        // The validations run first, in the order shown, and the first one that fails aborts
        // construction. A null or empty item list is accepted only when the runtime type is
        // exactly CupomFiscal or DocumentoAuxiliarVendaOrdemServico. Both totals must be zero or
        // more, and nomeUsuario needs at least one character.
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Movimentacao(Int64 numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItem> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas
            , String nomeUsuario, IEnumerable<Autorizacao> autorizacoes, Boolean importouXml, Boolean ativo, TimeSpan versao, ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            this._historicos = new List<Historico>();

            List<IItem> itensList = itens.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentNotEquals(dataHoraEmissao, DateTime.MinValue, String.Format(Messages.exception_Invalido, "DataHoraEmissao", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pessoa, String.Format(Messages.exception_NaoPodeSerNulo, "Pessoa", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(empresa, String.Format(Messages.exception_NaoPodeSerNulo, "Emitente", this.GetType().Name));
            AssertionConcern.AssertArgumentTrue(itensList.Any() || this.GetType() == typeof(CupomFiscal) || this.GetType() == typeof(DocumentoAuxiliarVendaOrdemServico), String.Format(Messages.exception_Invalido, "Itens", this.GetType().Name));
            AssertionConcern.AssertArgumentRange(totalDescontoAplicado, 0, decimal.MaxValue, String.Format(Messages.exception_Invalido, "TotalDescontos", this.GetType().Name));
            AssertionConcern.AssertArgumentRange(totalOutrasDespesas, 0, decimal.MaxValue, String.Format(Messages.exception_Invalido, "TotalOutrasDespesas", this.GetType().Name));
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "nomeUsuario", this.GetType().Name));

            // SetarNumero adds the number to the search information only when it is greater than
            // zero.
            this.SetarNumero(numero);
            this.DataHoraEmissao = dataHoraEmissao;
            this.Pessoa = pessoa;
            // Empresa becomes null when the given snapshot is not an EmpresaHistorico, but
            // EmpresaReferencia is still read from it.
            this.Empresa = empresa as EmpresaHistorico;
            this.EmpresaReferencia = empresa.PessoaReferencia;
            // Items that are not ItemBase are dropped here, so they never appear in Itens or in
            // any total.
            this.ItensBase = itensList.OfType<ItemBase>();

            // Numerar and Datar run after ItensBase is set, so they act on the filtered items.
            // Datar receives the issue date.
            this.Itens.Numerar();
            this.Itens.Datar(dataHoraEmissao);

            // Imported XML keeps the item values as they came. Without the import flag the totals
            // are apportioned and then checked against the items.
            if (!importouXml)
            {
                // Virtual call from the base constructor, so an override runs before the derived
                // constructor's own body.
                RatearDesconto(totalDescontoAplicado);

                // Other expenses go only to items that count toward the note, are not cancelled
                // and whose ProdutoServico.Tipo is not Servico.
                this.Itens.Where(x => x.CompoeTotalNota && !x.Cancelado && !(x.ProdutoServico.Tipo == TipoProdutoServico.Servico))
                    .Ratear(x => x.OutrasDespesasProporcional, (item, valor) => item.SetarOutrasDespesasProporcional(valor), totalOutrasDespesas);

                // The check sums every counting, non-cancelled item, including items
                // RatearDesconto leaves out. Any discount those items already carry counts toward
                // this total.
                decimal totalDescontoRateado = HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota && !x.Cancelado)
                    .Sum(x => x.DescontoProporcional));

                decimal totalOutrasDespesasRateado = HelperDecimal.ArredondarParaDuasCasasDecimais(this.Itens.Where(x => x.CompoeTotalNota && !x.Cancelado && !(x.ProdutoServico.Tipo == TipoProdutoServico.Servico))
                    .Sum(x => x.OutrasDespesasProporcional));

                // The discount is compared with a tolerance, while other expenses must match
                // exactly. For example, 10.00 of expenses apportioned to 9.99 fails.
                AssertionConcern.AssertValueEqualsTolerancia(totalDescontoAplicado, totalDescontoRateado, String.Format(Messages.exception_Invalido, "TotalDescontos", this.GetType().Name));
                AssertionConcern.AssertArgumentEquals(totalOutrasDespesas, totalOutrasDespesasRateado, String.Format(Messages.exception_Invalido, "TotalOutrasDespesas", this.GetType().Name));
            }

            List<Autorizacao> autorizacoesList = autorizacoes.ToListEmptyWhenNull();

            // When no authorizations are given, Autorizacoes is left unassigned here.
            if (autorizacoesList.Any())
                this.Autorizacoes = autorizacoesList;

            // The search information records the Id as it stands now. SetarId does not refresh it,
            // and RecriarInformacoesPesquisa rebuilds it.
            this.AdicionarInformacaoPesquisa(this.Id.ToString());
            this.AdicionarInformacaoPesquisa(this.Pessoa.InformacoesPesquisa);
            // This first history entry also sets Situacao to Aguardando through
            // AdicionarHistorico.
            this.AdicionarHistorico(new Aguardando(), nomeUsuario, "Incluído");
            this.Notificar = true;
            this.ImportouXml = importouXml;
        }

        // Leaves every field at its default, including a null _historicos.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Movimentacao()
        {
        }

        // Excludes items that, read through To<ItemDocumentoFiscalSaidaProduto>(), have a
        // non-empty identifier. A null result from To or a null identifier falls back to
        // String.Empty, so those items take part.
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RatearDesconto(decimal totalDescontoAplicado)
        {
            this.Itens.Where(x => x.CompoeTotalNota && !x.Cancelado && String.IsNullOrEmpty(x.To<ItemDocumentoFiscalSaidaProduto>()?.IdPromocaoScanntech ?? String.Empty))
                .RatearDesconto(x => x.DescontoProporcional, (item, valor) => item.SetarDescontoProporcional(valor), totalDescontoAplicado);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao SetarId(ObjectId id)
        {
            // Only the Id changes. Search entries built from the previous Id stay until
            // RecriarInformacoesPesquisa runs.
            this.Id = id;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao SetarNumero(Int64 numero)
        {
            // Keeps the search entry in step with Numero. Going from 15 to 20 removes "15" and
            // adds "20", and setting 0 only removes the old entry.
            if (this.Numero > 0)
                this.RemoverInformacaoPesquisa(this.Numero.ToString());

            this.Numero = numero;

            if (this.Numero > 0)
                this.AdicionarInformacaoPesquisa(this.Numero.ToString());

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao SetarSituacao(SituacaoMovimentacao situacao)
        {
            // Sets the situation directly, without adding a history entry.
            this.Situacao = situacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoverHistoricoTransmitido()
        {
            // Drops entries matched by IsExactlyObject<HistoricoTransmitido>(). Situacao then
            // becomes the last remaining entry in insertion order, or null if none remain.
            this._historicos.RemoveAll(a => a.IsExactlyObject<HistoricoTransmitido>());

            this.Situacao = this._historicos.LastOrDefault()?.SituacaoMovimentacao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoverUltimoHistoricoAguardando()
        {
            // Searches in insertion order. If no Aguardando entry exists, neither the history nor
            // Situacao changes.
            Historico ultimoHistoricoAguardando = this._historicos.LastOrDefault(x => x.SituacaoMovimentacao.IsExactlyObject<Aguardando>());

            if (ultimoHistoricoAguardando != null)
            {
                this._historicos.Remove(ultimoHistoricoAguardando);

                this.Situacao = this._historicos.LastOrDefault()?.SituacaoMovimentacao;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ProcessarHistorico(IEnumerable<Historico> historicos)
        {
            // A null or empty input leaves the current history untouched. Otherwise the contents
            // are replaced wholesale, and Situacao is not recomputed.
            List<Historico> historicoList = historicos.ToListEmptyWhenNull();

            if (!historicoList.Any())
                return;

            if (this._historicos.IsNull())
                this._historicos = new List<Historico>();

            this._historicos.Clear();
            this._historicos.AddRange(historicoList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual Historico AdicionarHistorico(SituacaoMovimentacao situacao, String nomeUsuario, String observacao, String chaveAcessoCorreta = null, String xml = null, Int64 numeroRecibo = 0
            , Int32 tipoAmbiente = 0, String numeroProtoloco = null, Boolean rejeicaoEvento = false, String codigoVerificacao = null, DateTime dataAutorizacao = new DateTime(),
            Boolean offline = false, String xmlEnvio = null)
        {
            // The optional arguments go to the factory unchanged, except chaveAcessoCorreta, which
            // is passed through HelperString.IsEmptyUseNull. dataAutorizacao defaults to new
            // DateTime(), which is DateTime.MinValue.
            Historico historico = FluentFactory<HistoricoFactory>.Init()
                .SetarSituacaoMovimentacao(situacao)
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao(observacao)
                .SetarChaveAcessoCorreta(HelperString.IsEmptyUseNull(chaveAcessoCorreta))
                .SetarNumeroRecibo(numeroRecibo)
                .SetarTipoAmbiente(tipoAmbiente)
                .SetarNumeroProtoloco(numeroProtoloco)
                .SetarXml(xml)
                .SetarXmlEnvio(xmlEnvio)
                .RejeicaoEvento(rejeicaoEvento)
                .SetarCodigoVerificacao(codigoVerificacao)
                .SetarDataAutorizacao(dataAutorizacao)
                .SetarOffline(offline)
                .Criar();

            this._historicos.Add(historico);

            // Every entry added through this method becomes the current situation, whatever
            // situation came before.
            this.Situacao = historico.SituacaoMovimentacao;

            return historico;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistorico(Historico historico)
        {
            // The first call may record a copy of the entry. Concluir then runs whether or not it
            // did.
            this.AdicionarHistoricoSemAlterarSituacao(historico);

            this.Concluir(historico);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistoricoSemAlterarSituacao(Historico historico)
        {
            // A copy is recorded only when both this movement and the entry are Concluido, or when
            // their situation codes match. Any other entry is silently ignored. Only the
            // situation, user, observation and the rejection flag (set when the entry is a
            // HistoricoRejeicaoEvento) are copied.
            if (this.Situacao is Concluido && historico.SituacaoMovimentacao is Concluido)
            {
                this.AdicionarHistorico(
                        historico.SituacaoMovimentacao,
                        historico.NomeUsuario,
                        historico.Observacao,
                        rejeicaoEvento: historico is HistoricoRejeicaoEvento);

                return;
            }
            else if (this.Situacao.Codigo == historico.SituacaoMovimentacao.Codigo)
            {
                this.AdicionarHistorico(
                        historico.SituacaoMovimentacao,
                        historico.NomeUsuario,
                        historico.Observacao,
                        rejeicaoEvento: historico is HistoricoRejeicaoEvento);

                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Concluir(Historico historico)
        {
            // Applies only to entries whose situation is Concluido. An empty observation becomes
            // "Concluído".
            if (!historico.SituacaoMovimentacao.Is<Concluido>())
                return;

            String observacao = String.IsNullOrEmpty(historico.Observacao) ?
                    "Concluído" :
                    historico.Observacao;

            // Concluding is allowed only from a pending, cancelled or returned situation,
            // otherwise an exception is thrown. Only the situation, user and observation are
            // recorded.
            AssertionConcern.AssertArgumentTrue(this.Situacao.Is<IPendente>() ||
                    this.Situacao.Is<Cancelado>() ||
                    this.Situacao.Is<Devolvido>(),
                    String.Format("{0} {1} não pode ser concluída.", this.GetType().Name, this.Situacao.Descricao.ToLower()));

            this.AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, observacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao Atualizar(Movimentacao movimentacao, String nomeUsuario)
        {
            // Only an Aguardando movement can be replaced. The situation is checked before the
            // null check on the replacement.
            AssertionConcern.AssertArgumentTrue(this.Situacao.Is<Aguardando>(), String.Format("{0} {1} {2}", this.GetType().Name, this.Situacao.Descricao, "não pode ser atualizado."));

            AssertionConcern.AssertArgumentNotNull(movimentacao, String.Format(Messages.exception_NaoPodeSerNulo, "movimentacao", this.GetType().Name));

            // The replacement's own "Incluído" entry from its constructor is overwritten by this
            // movement's history, sorted by DataHora, and then "Editado" is appended. The returned
            // object is the one passed in, and this movement is left unchanged.
            movimentacao.ProcessarHistorico(this.Historicos);
            movimentacao.AdicionarHistorico(new Aguardando(), nomeUsuario, "Editado");

            return movimentacao;
        }

        public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                // Builds a new list on each read. Concluido is offered only while the movement is
                // Aguardando, and every other situation yields an empty list.
                List<SituacaoMovimentacao> situacoes = new List<SituacaoMovimentacao>();

                if (this.Situacao.Is<Aguardando>())
                    situacoes.Add(new Concluido());

                return situacoes;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Efetivar(String nomeUsuario)
        {
            // Builds a history entry from situation code 2 and hands it to Concluir, which records
            // it only if that situation is Concluido.
            this.Concluir(FluentFactory<HistoricoFactory>.Init().SetarSituacaoMovimentacao(2).SetarNomeUsuario(nomeUsuario).SetarObservacao("Concluído").Criar());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarItens(IEnumerable<IItem> itens)
        {
            // An empty input changes nothing. The added items are numbered again but not dated,
            // and no apportioning runs for them.
            if (!itens.Any())
                return;

            List<ItemBase> listItens = ItensBase.ToListEmptyWhenNull();

            listItens.AddRange(itens.OfType<ItemBase>());

            this.ItensBase = listItens;

            this.Itens.Numerar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CancelarItens(IEnumerable<Int32> numeroItens)
        {
            if (!numeroItens.Any())
                return;

            // Numbers with no matching item are ignored. Cancelling an item does not re-apportion
            // discounts or expenses.
            foreach (Int32 numeroItem in numeroItens)
                this.Itens.FirstOrDefault(x => x.Numero.Equals(numeroItem))?.Cancelar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ProcessarConversao(Int32 situacaoMovimentacaoConvertida)
        {
            this.Convertida = true;
            // The user is taken from the latest entry by DataHora, and the observation is the type
            // description followed by " de conversão".
            this.AdicionarHistorico(SituacoesMovimentacao.ObterPorCodigo(situacaoMovimentacaoConvertida), this.Historico.NomeUsuario, $"{HelperEnum.RetornarDescricao(this.Tipo)} de conversão");
        }

        public virtual Boolean Convertida { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Cancelar(Movimentacao movimentacao)
        {
            // Validation only, no state changes. This movement must be Concluido and not
            // Cancelado, and the other movement must have the same runtime type and be Cancelado.
            String complementoMsg = " Número do" + HelperEnum.RetornarDescricao(this.Tipo) + ": " + this.Numero;

            AssertionConcern.AssertArgumentNotNull(movimentacao, String.Format(Messages.exception_NaoPodeSerNulo, "movimentacao", this.GetType().Name));
            AssertionConcern.AssertArgumentTrue(this.GetType() == movimentacao.GetType(), String.Format("Movimentação do tipo '{0}' não pode cancelar movimentação do tipo '{1}'", movimentacao.GetType().Name, this.GetType().Name) + complementoMsg);
            AssertionConcern.AssertArgumentFalse(this.Situacao is Cancelado, HelperEnum.RetornarDescricao(this.Tipo) + " já está cancelado!" + complementoMsg);
            AssertionConcern.AssertArgumentTrue(this.Situacao is Concluido, "Somente '" + HelperEnum.RetornarDescricao(this.Tipo) + "' com situação 'Concluído' pode ser cancelado!" + complementoMsg);
            AssertionConcern.AssertArgumentTrue(movimentacao.Situacao is Cancelado, "Somente '" + HelperEnum.RetornarDescricao(movimentacao.Tipo) + "' com situação 'Cancelado' pode cancelar '" + HelperEnum.RetornarDescricao(this.Tipo) + "'." + complementoMsg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Cancelar(Autorizacao autorizacao = null)
        {
            // Passes only when this movement is already Cancelado. The authorization argument is
            // not read.
            AssertionConcern.AssertArgumentTrue(this.Situacao is Cancelado, "Somente '" + HelperEnum.RetornarDescricao(this.Tipo) + "' com situação 'Cancelado' podem ser cancelada com esse método.");
        }

        public virtual Boolean EmpresaPessoaMesmaUf
        {
            get
            {
                // A person without a state abbreviation is compared as String.Empty.
                return (this.Empresa?.EnderecoPrincipal?.ObterSiglaUf()).Equals(this.Pessoa.EnderecoPrincipal?.ObterSiglaUf() ?? String.Empty);
            }
        }

        public virtual Int32 SequenciaEvento { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void IncrementarSequenciaEvento()
        {
            // Reads and writes through the public property, so an override of SequenciaEvento
            // takes part.
            var valor = this.SequenciaEvento;
            this.SequenciaEvento = valor + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao Duplicar(String nomeUsuario)
        {
            // Same copy as TransformarEmDavOuDavOs, except that the order-level discount passed to
            // the new movement is zero.
            return (Movimentacao)this.IniciarFactory(nomeUsuario).SetarTotalDescontoAplicado(decimal.Zero).Criar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao TransformarEmDavOuDavOs(String nomeUsuario)
        {
            return (Movimentacao)this.IniciarFactory(nomeUsuario).Criar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual MovimentacaoFactory IniciarFactory(String nomeUsuario)
        {
            // NaturezaOperacao and FinalidadeEmissaoNfe are carried over only from a
            // DocumentoFiscalEletronico, and are null for any other type.
            INaturezaOperacao naturezaOperacao = this is DocumentoFiscalEletronico ? (this as DocumentoFiscalEletronico).NaturezaOperacao : null;
            FinalidadeEmissaoNFe finalidadeEmissaoNFe = this is DocumentoFiscalEletronico ? (this as DocumentoFiscalEletronico).FinalidadeEmissaoNfe : null;

            // The copy gets the current local time as its issue date and receives this movement's
            // item instances in a new array. The discount and expense totals are the unfiltered
            // apportioned sums.
            return FluentFactory<MovimentacaoFactory>.Init()
                        .SetarTipo(this.Tipo)
                        .SetarDataHoraEmissao(DateTime.Now)
                        .SetarPessoa(this.Pessoa)
                        .SetarEmpresa(this.Empresa)
                        .AdicionarItens(this.Itens.ToArray())
                        .SetarTotalDescontoAplicado(this.TotalDescontoProporcional)
                        .SetarTotalOutrasDespesas(this.TotalOutrasDespesasProporcional)
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarNaturezaOperacao(naturezaOperacao)
                        .SetarFinalidadeEmissaoNfe(finalidadeEmissaoNFe);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual String ObterChaveAcesso()
        {
            // Reflection on the runtime type. The result is null when no public property named
            // ChaveAcesso exists or its value is not a String.
            var prop = this.GetType().GetProperties().FirstOrDefault(x => x.Name == "ChaveAcesso");
            return prop?.GetValue(this) as String;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            // For example, "<type description> nº: 123".
            return String.Format("{0} nº: {1}", HelperEnum.RetornarDescricao(this.Tipo), this.Numero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Boolean IsDevolucaoVenda()
        {
            // Only an entry NF-e whose FinalidadeEmissaoNfe code equals 4 qualifies.
            return this.Is<NotaFiscalEletronicaEntrada>() &&
                this.To<NotaFiscalEletronicaEntrada>().FinalidadeEmissaoNfe.Codigo == 4;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Boolean IsDevolucaoCompra()
        {
            // Only an outgoing NF-e whose FinalidadeEmissaoNfe code equals 4 qualifies.
            return this.Is<NotaFiscalEletronicaSaida>() &&
                this.To<NotaFiscalEletronicaSaida>().FinalidadeEmissaoNfe.Codigo == 4;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoverItens(IEnumerable<Int32> itens)
        {
            if (!itens.Any())
                return;

            List<ItemBase> listItens = this.ItensBase.ToListEmptyWhenNull();

            // Lookups use the original numbering, because Numerar runs only after the loop.
            // Removing {1, 2} from items 1, 2 and 3 removes both, and the remaining item is then
            // numbered again. An unknown number removes nothing.
            foreach (Int32 numeroItem in itens)
            {
                Item item = listItens.OfType<Item>().FirstOrDefault(x => x.Numero.Equals(numeroItem));

                listItens.Remove(item);
            }

            this.ItensBase = listItens;

            this.Itens.Numerar();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Adicionar()
        {
            // Raises the persistence event without changing any state. Atualizar() below does the
            // same.
            DomainEvent.Raise(new PersistiuMovimentacaoEvent(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Atualizar()
        {
            DomainEvent.Raise(new PersistiuMovimentacaoEvent(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Boolean IsNaturezaVenda()
        {
            // The type checks come first and short-circuit. Only when none match is the NotaFiscal
            // operation type checked against ContaReceber, ContaReceberServico or
            // NotaFiscalServicoEletronica.
            return
                this.Is<CupomFiscal>() ||
                this.Is<CupomFiscalEletronico>() ||
                this.Is<RegistroVenda>() ||
                this.Is<NotaFiscalManual>() ||
                this.Is<NotaFiscalManualPafEcf>() ||
                this.Is<NotaFiscalServico>() ||
                this.To<NotaFiscal>().NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.ContaReceber ||
                this.To<NotaFiscal>().NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.ContaReceberServico ||
                this.To<NotaFiscal>().NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.NotaFiscalServicoEletronica;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Boolean IsNaturezaTransferencia()
        {
            // True only when the NotaFiscal operation type is ContaTransferencia.
            return this.To<NotaFiscal>().NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.ContaTransferencia;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarNotificar(Boolean notificar)
        {
            this.Notificar = notificar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao RecriarInformacoesPesquisa()
        {
            // Unlike SetarNumero, this adds Numero even when it is zero. It also picks up an Id
            // changed by SetarId.
            this.LimparInformacoesPesquisa();

            this.AdicionarInformacaoPesquisa(this.Id.ToString());

            this.AdicionarInformacaoPesquisa(this.Numero.ToString());

            this.AdicionarInformacaoPesquisa(this.Pessoa.InformacoesPesquisa);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Movimentacao SetarDataUltimaConsultaSituacao()
        {
            // Stores the local clock time of the call.
            this.DataUltimaConsultaSituacao = DateTime.Now;

            return this;
        }
    }
}
