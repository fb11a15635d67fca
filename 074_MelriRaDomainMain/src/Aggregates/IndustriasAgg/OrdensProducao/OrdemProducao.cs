/*
 * Models a production order built from a FichaTecnica, a product and a quantity, whose state
 * advances by appending history entries: each entry replaces Situacao, and the transition methods
 * check the current Situacao before appending and raising a domain event. Etapas are created from
 * the sheet's production stages. ControlarEtapas copies submitted stage state onto them and
 * concludes the order once every stage is concluded; Concluir and AdicionarHistorico act on the
 * first stage only. PreencherProdutosEmpresa must run before the members that read
 * _produtoProduzido. CriarQuantidadesEfetivar must run after conclusion, because it reads
 * ProdutoProduzidoEstoque.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Events.IndustriasEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    /// <summary>
    /// The attribute gives the storage collection name; the Index attributes below mark the company
    /// reference and the situation code.
    /// </summary>
    [CollectionName("OrdensProducao")]
    public class OrdemProducao : EntityVersao, IEntityEmpresa, IItemEstoqueOrdemProducao, IItemEstoqueFisicoOrdemProducao
    {
        /// <summary>
        /// Backing field for FichaTecnica; the getter attaches this order to the sheet on every
        /// read.
        /// </summary>
        private FichaTecnica _nhFichaTecnica;
        private Desmontagem _desmontagem;
        /// <summary>
        /// Holds the stages as assigned; the Etapas getter attaches each one to this order on every
        /// read.
        /// </summary>
        private IEnumerable<EtapaOrdemProducao> _etapas;
        /// <summary>
        /// Not set by the constructor; only PreencherProdutosEmpresa assigns it, and until then the
        /// members that read it return null, an empty string or throw.
        /// </summary>
        private ProdutoEmpresa _produtoProduzido;
        /// <summary>
        /// Stays null until CriarQuantidadesEfetivar runs, so ObterQuantidadesEfetivar returns null
        /// before that.
        /// </summary>
        private List<EstoqueQuantidadeOrdemProducaoEntrada> _quantidadesEfetivar;

        #region Construtores

        public OrdemProducao(long numero, DateTime dataHoraEmissao, string descricao, FichaTecnica fichaTecnica, decimal quantidade, ObjectId produtoProduzidoReferencia, string produtoProduzidoDescricao, string observacao, ObjectId empresaReferencia, ObjectId orcamentoIndustriaReferencia, string nomeUsuario, ObjectId ordemProducaoReferenciaParent, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            // Descricao must have at least one character; the FichaTecnica must be non-null and
            // both references must be non-default, or the assertions throw before any field is
            // set.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(fichaTecnica, string.Format(Messages.exception_Invalido, "FichaTecnica", GetType().Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoProduzidoReferencia), string.Format(Messages.exception_Invalido, "ProdutoProduzidoReferencia", GetType().Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));

            Numero = numero;
            DataHoraEmissao = dataHoraEmissao;
            Descricao = descricao;
            FichaTecnica = fichaTecnica;
            Quantidade = quantidade;
            ProdutoProduzidoDescricao = produtoProduzidoDescricao;
            ProdutoProduzidoReferencia = produtoProduzidoReferencia;
            Observacao = observacao;
            OrcamentoIndustriaReferencia = orcamentoIndustriaReferencia;
            EmpresaReferencia = empresaReferencia;
            OrdemProducaoReferenciaParent = ordemProducaoReferenciaParent;
            // Search terms are the number, the product description, every non-empty word of
            // Descricao and the Id; Split() without arguments splits on whitespace, so "Mesa
            // grande" yields an empty piece that the filter drops, leaving "Mesa" and "grande".
            AdicionarInformacaoPesquisa(Numero.ToString());
            AdicionarInformacaoPesquisa(ProdutoProduzidoDescricao);
            AdicionarInformacaoPesquisa(Descricao.Split().Where(x => x.Length > 0));
            AdicionarInformacaoPesquisa(Id.ToString());
            // InserirHistorico also sets Situacao, so a new order takes its initial situation from
            // this first history entry.
            InserirHistorico(HistoricoIndustria.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(SituacoesMovimentacao.ObterPorCodigo(1)).Build());
            // Must follow the FichaTecnica assignment because it reads the sheet's stages; one
            // EtapaOrdemProducao is created per production stage.
            Etapas = FichaTecnica.EtapasProducao.Select(EtapaOrdemProducao.Criar).ToListEmptyWhenNull();
            SetarPodeDesmontar();
        }

        /// <summary>
        ///     EF Constructor
        /// </summary>
        public OrdemProducao()
        {
        }

        #endregion Construtores

        #region Propriedades

        public virtual long Numero { get; protected set; }

        public virtual ObjectId OrdemProducaoReferenciaParent { get; protected set; }

        public virtual DateTime DataHoraEmissao { get; protected set; }

        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// The getter dereferences the backing field without a null check, so reading it on an
        /// instance whose sheet was never set throws.
        /// </summary>
        public virtual FichaTecnica FichaTecnica
        {
            get
            {
                _nhFichaTecnica.ComOrdemProducao(this);
                return _nhFichaTecnica;
            }
            protected set { _nhFichaTecnica = value; }
        }

        /// <summary>
        /// Empty string until PreencherProdutosEmpresa has found the produced product.
        /// </summary>
        public virtual string UnidadeMedida => ProdutoProduzido?.ProdutoServico?.UnidadeMedida?.Sigla ?? string.Empty;

        public virtual decimal Quantidade { get; protected set; }

        public virtual ObjectId ProdutoProduzidoReferencia { get; protected set; }

        public virtual string ProdutoProduzidoDescricao { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual ObjectId OrcamentoIndustriaReferencia { get; protected set; }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual IEnumerable<HistoricoIndustria> Historicos { get; protected set; }

        /// <summary>
        /// Always the situation of the last history entry passed to InserirHistorico.
        /// </summary>
        [Index("Situacao.Codigo")]
        public virtual SituacaoMovimentacao Situacao { get; protected set; }

        public virtual EstoqueMovimentacao ProdutoProduzidoEstoque { get; protected set; }

        public virtual IEnumerable<EtapaOrdemProducao> Etapas
        {
            get
            {
                var x = _etapas.ToListEmptyWhenNull();
                x.ForEach(c => c.ComOrdemProducao(this));

                return x;
            }
            protected set { _etapas = value; }
        }

        public virtual Desmontagem Desmontagem
        {
            get
            {
                _desmontagem?.ComOrdemProducao(this);
                return _desmontagem;
            }
            protected set { _desmontagem = value; }
        }

        public virtual bool PodeDesmontar { get; protected set; }

        /// <summary>
        /// With Aguardando and a one-stage sheet the result is Inutilizado and Iniciado; with more
        /// stages only Inutilizado; with Iniciado and a one-stage sheet only Concluido; any other
        /// case yields nothing. Orders with several stages therefore advance only through
        /// ControlarEtapas.
        /// </summary>
        public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var lista = new List<SituacaoMovimentacao>();
                if (Situacao.Is<Aguardando>())
                {
                    lista.Add(new Inutilizado());
                    if (FichaTecnica.EtapasProducao.Count() == 1)
                        lista.Add(new Iniciado());
                    return lista;
                }

                if (Situacao.Is<Iniciado>() && FichaTecnica.EtapasProducao.Count() == 1)
                {
                    return new List<SituacaoMovimentacao>
                    {
                        new Concluido()
                    };
                }

                return Enumerable.Empty<SituacaoMovimentacao>();
            }
        }

        public virtual Estoque EstoqueProdutoEmpresa => _produtoProduzido?.Estoque;

        public virtual EstoqueMovimentacao Estoque => ProdutoProduzidoEstoque;

        public virtual ObjectId ProdutoReferencia => ProdutoProduzidoReferencia;

        /// <summary>
        /// Only _produtoProduzido is null-checked; its Produto is read directly.
        /// </summary>
        public virtual string CodigoInterno => _produtoProduzido?.Produto.CodigoInterno ?? string.Empty;

        public virtual string ProdutoDescricao => ProdutoProduzidoDescricao;

        public virtual ProdutoEmpresa ProdutoProduzido => _produtoProduzido;

        /// <summary>
        /// Requires PreencherProdutosEmpresa to have found the product; otherwise _produtoProduzido
        /// is null and this read throws.
        /// </summary>
        public virtual decimal ValorUnitario => _produtoProduzido.ValorCusto;

        public virtual string ToTextRelatorio => EstoqueInformacaoRelatorio.ToTextRelatorio(Estoque);

        public virtual TimeSpan Tempo => CalculoTempoProducao.Tempo;

        public virtual string TempoString => CalculoTempoProducao.TempoString;

        /// <summary>
        /// Scales the sheet's time linearly by quantity: a sheet time of 120 for a forecast of 10
        /// units, with Quantidade 5, gives 120 / 10 * 5 = 60.
        /// </summary>
        private CalculoTempo CalculoTempoProducao => new CalculoTempo(FichaTecnica.TempoProducao / FichaTecnica.PrevisaoProducao * Quantidade);

        public virtual string TempoProducaoString
        {
            get
            {
                // Actual elapsed time from the earliest stage start to the latest stage end; while
                // any stage is unconcluded ObterDataFim returns DateTime.MinValue and the span is
                // negative.
                var tempoProducao = ObterDataFim() - ObterDataInicio();
                // Hours come from TotalHours truncated, so spans past a day keep counting: 08:00
                // on one day to 10:30 the next gives 26 hours, 30 minutes, 0 seconds.
                return new CalculoTempo((int)tempoProducao.TotalHours, tempoProducao.Minutes, tempoProducao.Seconds).TempoString;
            }
        }

        #endregion Propriedades

        #region Metódos

        public override string ToString()
        {
            return string.Format("{0} - nº {1}", Descricao, Numero);
        }

        /// <summary>
        /// Returns null when no stage has that phase, and callers chain on the result without
        /// checking.
        /// </summary>
        private EtapaOrdemProducao ObterEtapaOrdemProducao(ObjectId faseProducaoReferencia)
        {
            return Etapas.FirstOrDefault(x => x.FaseProducaoReferencia.Equals(faseProducaoReferencia));
        }

        /// <summary>
        /// The only place on this instance where Situacao changes: the entry is appended and its
        /// situation becomes current.
        /// </summary>
        internal virtual void InserirHistorico(HistoricoIndustria historicoIndustria)
        {
            var historicos = Historicos.ToListEmptyWhenNull();
            historicos.Add(historicoIndustria);
            Situacao = historicoIndustria.Situacao;
            Historicos = historicos;
        }

        /// <summary>
        /// Leaves this instance unchanged; it moves this order's history plus an "Editado" entry
        /// onto the incoming order and returns that order. The user name comes from the incoming
        /// order's first history entry, which its constructor creates.
        /// </summary>
        public virtual OrdemProducao Atualizar(OrdemProducao ordemProducao)
        {
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), $"Ordem de produção {Situacao.Descricao} não pode ser atualizado.");
            AssertionConcern.AssertArgumentNotNull(ordemProducao, string.Format(Messages.exception_NaoPodeSerNulo, "ordemProducao", GetType().Name));

            var historicos = Historicos.ToListEmptyWhenNull();
            historicos.Add(HistoricoIndustria.Criar()
                .ComObservacao("Editado")
                .ComNomeUsuario(ordemProducao.Historicos.FirstOrDefault().NomeUsuario)
                .ComSituacao(SituacoesMovimentacao.ObterPorCodigo(1))
                .Build());
            ordemProducao.Historicos = historicos;

            return ordemProducao;
        }

        /// <summary>
        /// At most one branch acts, chosen by the entry's situation; entries that are neither
        /// Iniciado nor Inutilizado are ignored without error.
        /// </summary>
        public virtual void AdicionarHistorico(HistoricoIndustria historicoIndustria)
        {
            IniciarPorHistorico(historicoIndustria);
            InutilizarPorHistorico(historicoIndustria);
        }

        private void IniciarPorHistorico(HistoricoIndustria historicoIndustria)
        {
            // The stage is touched only after IniciarHistorico's assertion passes, so a failed
            // start leaves the stages unchanged.
            if (historicoIndustria.Situacao.IsNot<Iniciado>()) return;

            IniciarHistorico(historicoIndustria);
            // Starts the order's stage that matches the sheet's first production stage, stamping
            // it with the entry's start time.
            ObterEtapaOrdemProducao(FichaTecnica.EtapasProducao.FirstOrDefault().FaseProducaoReferencia)
                .ComDataHoraInicio(historicoIndustria.DataHoraInicio)
                .Iniciar();
        }

        private void IniciarHistorico(HistoricoIndustria historicoIndustria)
        {
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), $"Ordem de produção {Situacao.Descricao} não pode ser iniciada!");
            InserirHistorico(historicoIndustria);
            // Raised after the history is inserted, so handlers see the order already carrying the
            // new situation.
            DomainEvent.Raise(new IniciouOrdemProducaoEvent(this));
        }

        private void InutilizarPorHistorico(HistoricoIndustria historicoIndustria)
        {
            if (historicoIndustria.Situacao.IsNot<Inutilizado>()) return;

            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), $"Ordem de produção {Situacao.Descricao} não pode ser inutilizada!");
            InserirHistorico(historicoIndustria);
        }

        /// <summary>
        /// One-stage conclusion: the first stage receives the consumed materials, end time and
        /// collaborators and is concluded, then the order itself is concluded.
        /// </summary>
        public virtual void Concluir(string nomeUsuario, Estoque produtoproduzidoestoque, IEnumerable<IItemEstoqueOrdemProducao> materiasprimas, IEnumerable<ColaboradorEtapaOrdemProducao> colaboradores, DateTime dataHoraFim)
        {
            ObterEtapaOrdemProducao(FichaTecnica.EtapasProducao.FirstOrDefault().FaseProducaoReferencia)
                .ComItens(materiasprimas)
                .ComDataHoraFim(dataHoraFim)
                .ComColaboradores(colaboradores)
                .Concluir();
            ConcluirComRetornoEvento(nomeUsuario, produtoproduzidoestoque);
        }

        private void ConcluirComRetornoEvento(string nomeUsuario, Estoque produtoProduzidoEstoque)
        {
            // Conclusion is allowed only from Iniciado; both Concluir and ControlarEtapas reach
            // this check.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Iniciado>(), $"Ordem de produção {Situacao.Descricao} não pode ser concluída!");
            var historicoIndustria = HistoricoIndustria.Criar()
                .ComNomeUsuario(nomeUsuario)
                .ComSituacao(SituacoesMovimentacao.ObterPorCodigo(2))
                .Build();
            InserirHistorico(historicoIndustria);
            // Keeps the movement snapshot on the order; CriarQuantidadesEfetivar and
            // ObterQuantidadeProduzida read it later.
            ProdutoProduzidoEstoque = produtoProduzidoEstoque.ObterEstoqueMovimentacao(null);
            // The event carries the Estoque passed in, not the stored snapshot.
            DomainEvent.Raise(new TerminouOrdemProducaoEvent(this, produtoProduzidoEstoque));
        }

        public virtual IEnumerable<EstoqueQuantidadeOrdemProducao> ObterQuantidadesEfetivar()
        {
            return _quantidadesEfetivar;
        }

        /// <summary>
        /// Needs ProdutoProduzidoEstoque set and at least one concluded stage; with none concluded,
        /// Max over an empty sequence of DateTime throws InvalidOperationException.
        /// </summary>
        public virtual void CriarQuantidadesEfetivar()
        {
            var dataFim = ObterDataFimEtapaConcluida();
            // Drops sub-second precision and marks the value as UTC without converting it:
            // 14:05:30.750 becomes 14:05:30 UTC. DateTime.MinValue is passed through unchanged.
            var data = dataFim.Equals(DateTime.MinValue)
                ? dataFim
                : new DateTime(dataFim.Year, dataFim.Month, dataFim.Day, dataFim.Hour, dataFim.Minute, dataFim.Second, DateTimeKind.Utc);

            // One entry per quantity of the stored movement; the Desmontado flag and the ids are
            // fixed here. When an end date exists the ids are generated from that timestamp,
            // otherwise from the current time.
            _quantidadesEfetivar = ProdutoProduzidoEstoque.Quantidades
                .Select(x => new EstoqueQuantidadeOrdemProducaoEntrada(x, Id, EmpresaReferencia, Situacao.Is<Desmontado>(),
                    data.Equals(DateTime.MinValue) ? ObjectId.GenerateNewId() : ObjectId.GenerateNewId(data)))
                .ToListEmptyWhenNull();
        }

        public virtual EstoqueQuantidadeEmProducao ObterEstoqueQuantidadeEmProducao(ObjectId estoqueReferencia)
        {
            // The sign follows the situation: with Quantidade 10 the result is -10 once Concluido
            // and 10 in any other situation.
            return new EstoqueQuantidadeEmProducao(Situacao is Concluido ? Quantidade * -1 : Quantidade, estoqueReferencia, this);
        }

        public virtual OrdemProducao PreencherProdutosEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Null when no entry matches both product and company; a matching entry that is not a
            // ProdutoEmpresa makes the cast throw.
            _produtoProduzido = (ProdutoEmpresa)produtosServicosEmpresa.FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(ProdutoProduzidoReferencia) && x.EmpresaReferencia.Equals(EmpresaReferencia));

            // Only this company's entries are passed on to the sheet stages, the order stages and
            // the disassembly.
            var produtosServicos = produtosServicosEmpresa.Where(x => x.EmpresaReferencia.Equals(EmpresaReferencia)).ToListEmptyWhenNull();

            foreach (var etapaProducao in FichaTecnica.EtapasProducao)
            {
                etapaProducao.PreencherProdutosEmpresa(produtosServicos);
            }

            foreach (var etapaOrdemProducao in Etapas)
            {
                etapaOrdemProducao.PreencherProdutosEmpresa(produtosServicos.OfType<ProdutoEmpresa>());
            }

            // Orders never disassembled stop here.
            if (Desmontagem.IsNull()) return this;

            Desmontagem.ProdutoProduzido.PreencherProdutosEmpresa(produtosServicos.OfType<ProdutoEmpresa>());

            foreach (var itemDesmontagem in Desmontagem.Itens)
            {
                itemDesmontagem.PreencherProdutosEmpresa(produtosServicos.OfType<ProdutoEmpresa>());
            }

            return this;
        }

        /// <summary>
        /// First promotes an order in Aguardando when any submitted stage has started, then copies
        /// each submitted stage onto the matching stage, and last concludes the order. Each
        /// submitted phase must match an existing stage, or the null lookup result is dereferenced.
        /// </summary>
        public virtual void ControlarEtapas(IEnumerable<EtapaOrdemProducao> etapasOrdemProducao, Estoque produtoProduzidoEstoque, string nomeUsuario)
        {
            if (Situacao.Is<Aguardando>())
            {
                if (etapasOrdemProducao.Any(x => x.Iniciada))
                {
                    IniciarHistorico(HistoricoIndustria.Criar()
                        .ComNomeUsuario(nomeUsuario)
                        .ComSituacao(SituacoesMovimentacao.ObterPorCodigo(21))
                        .Build());
                }
            }

            foreach (var etapaSelecionada in etapasOrdemProducao)
            {
                var etapaOrdemProducao = ObterEtapaOrdemProducao(etapaSelecionada.FaseProducaoReferencia);

                // Iniciar runs only on the change from not started to started, never twice for one
                // stage.
                if (etapaSelecionada.Iniciada && !etapaOrdemProducao.Iniciada)
                    etapaOrdemProducao.Iniciar();

                // Start time and collaborators are overwritten on every call, concluded stages
                // included.
                etapaOrdemProducao.ComDataHoraInicio(etapaSelecionada.DataHoraInicio)
                                  .ComColaboradores(etapaSelecionada.Colaboradores);

                // Items are replaced only while the stage is open, so a concluded stage keeps the
                // items it had when it was concluded.
                if (!etapaOrdemProducao.Concluida)
                {
                    etapaOrdemProducao.ComItens(etapaSelecionada.Itens);
                }

                // Concluir runs once, on the change to concluded; in every other case only the end
                // time is copied.
                if (etapaSelecionada.Concluida && !etapaOrdemProducao.Concluida)
                {
                    etapaOrdemProducao.ComDataHoraFim(etapaSelecionada.DataHoraFim);
                    etapaOrdemProducao.Concluir();
                }
                else
                {
                    etapaOrdemProducao.ComDataHoraFim(etapaSelecionada.DataHoraFim);
                }
            }

            // Requires every stage concluded and the order in Iniciado; All over an empty stage
            // list is true.
            if (Etapas.All(x => x.Concluida) && Situacao.Is<Iniciado>())
                ConcluirComRetornoEvento(nomeUsuario, produtoProduzidoEstoque);
        }

        public virtual IEnumerable<OrdemProducao> GerarOrdemProducaoMateriaPrimaProduzida(Func<ObjectId, long> obterNumeroOrdemProducao, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Allowed only in Aguardando; each stage generates orders for the raw materials it
            // produces, numbered through the callback, and the results are flattened into one
            // list.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), $"Ordem de produção {Situacao.Descricao} não pode gerar ordem de produção para as matérias primas produzidas!");

            return Etapas.SelectMany(etapaOrdemProducao => etapaOrdemProducao.GerarOrdemProducaoMateriaPrimaProduzida(obterNumeroOrdemProducao, produtosServicosEmpresa).ToListEmptyWhenNull()).ToListEmptyWhenNull();
        }

        public virtual IEnumerable<ItemOrdemDesmontagem> ObterItensDesmontagem()
        {
            // Keeps items whose stock quantity is above zero and groups them by product; each
            // group becomes one disassembly item built from its first item and all the group's
            // stocks.
            return Etapas.SelectMany(x => x.Itens)
                .Where(x => (x.Estoque?.Quantidade ?? decimal.Zero) > decimal.Zero)
                .GroupBy(x => x.ProdutoReferencia)
                .Select(group => new ItemOrdemDesmontagem(group.FirstOrDefault(), group.Select(x => x.Estoque)))
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// No situation check is made here: the flag is cleared, the disassembly is stored, the
        /// history entry changes Situacao and the event is raised in that order.
        /// </summary>
        public virtual void Desmontar(Desmontagem desmontagem, string nomeUsuario)
        {
            SetarNaoPodeDesmontar();
            Desmontagem = desmontagem;
            InserirHistorico(HistoricoIndustria.Criar()
                .ComNomeUsuario(nomeUsuario)
                .ComSituacao(SituacoesMovimentacao.ObterPorCodigo(22))
                .Build());

            DomainEvent.Raise(new DesmontouOrdemProducaoEvent(this));
        }

        public virtual void SetarNaoPodeDesmontar()
        {
            PodeDesmontar = false;
        }

        public virtual OrdemProducao SetarPodeDesmontar()
        {
            PodeDesmontar = true;

            return this;
        }

        /// <summary>
        /// The reference is always stored, but it becomes a search term only when it is
        /// non-default.
        /// </summary>
        public virtual OrdemProducao SetarOrdemProducaoReferenciaParent(ObjectId ordemProducaoReferenciaParent)
        {
            OrdemProducaoReferenciaParent = ordemProducaoReferenciaParent;

            if (HelperObjectId.IsDefaultOrEmpty(OrdemProducaoReferenciaParent))
            {
                return this;
            }
            AdicionarInformacaoPesquisa(OrdemProducaoReferenciaParent.ToString());

            return this;
        }

        public virtual IEnumerable<ObjectId> ObterOrdensProducaoVinculadas()
        {
            // Collects linked order references only from items of type ItemEstoqueOrdemProducao
            // and drops default ones.
            return Etapas.SelectMany(x => x.Itens.OfType<ItemEstoqueOrdemProducao>().Select(i => i.OrdemProducaoVinculadaReferencia))
                .Where(x => !HelperObjectId.IsDefaultOrEmpty(x))
                .ToListEmptyWhenNull();
        }

        public virtual DateTime ObterDataInicio()
        {
            // Earliest start among started stages, or DateTime.MinValue when none has started.
            return Etapas.Any(x => x.Iniciada) ? Etapas.Where(x => x.Iniciada).Min(x => x.DataHoraInicio) : DateTime.MinValue;
        }

        public virtual DateTime ObterDataFim()
        {
            // Latest end only when every stage is concluded, otherwise DateTime.MinValue.
            return Etapas.All(x => x.Concluida) ? Etapas.Max(x => x.DataHoraFim) : DateTime.MinValue;
        }

        public virtual DateTime ObterDataFimEtapaConcluida()
        {
            // Considers concluded stages only; with none concluded Max throws
            // InvalidOperationException.
            return Etapas.Where(x => x.Concluida).Max(x => x.DataHoraFim);
        }

        public virtual decimal ObterQuantidadeProduzida()
        {
            // Zero until conclusion stores the movement snapshot.
            return !ProdutoProduzidoEstoque.IsNull() ? ProdutoProduzidoEstoque.Quantidade : decimal.Zero;
        }

        public virtual DateTime ObterDataPrevisaoConclusao(IEnumerable<IFeriado> feriados, IEnumerable<DiaTrabalho> diasTrabalho)
        {
            var diasTrabalhoEnumerable = diasTrabalho.ToListEmptyWhenNull();
            // Without working days the result is DateTime.MinValue; otherwise CalculoProducao
            // computes from the first stage start and the estimated Tempo, and the start is
            // DateTime.MinValue while no stage has started.
            return diasTrabalhoEnumerable.Any() ? new CalculoProducao(feriados, diasTrabalhoEnumerable).CalcularDataFinalArquivoContabil(ObterDataInicio(), Tempo) : DateTime.MinValue;
        }

        #endregion Metódos
    }
}
