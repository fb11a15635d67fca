/*
 * Represents a disassembly order stored as a versioned, company-scoped entity, whose state moves
 * through situations recorded as history entries. Every state change goes through
 * InserirHistorico, which appends an entry and copies its situation into Situacao, so Situacao
 * tracks the most recent entry added that way. The constructor records the first entry.
 * AdicionarHistorico handles start and discard requests, Concluir closes a started order and takes
 * a stock movement snapshot, and Desmontar attaches a Desmontagem and raises a domain event. The
 * support properties that read produtoDesmontado only have real values after
 * PreencherProdutosEmpresa has matched the product from a supplied list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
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
    /// Instances are persisted under the collection name given here. The stock-order interfaces are
    /// satisfied through the support properties further down.
    /// </summary>
    [CollectionName("OrdensDesmontagem")]
    public class OrdemDesmontagem : EntityVersao, IEntityEmpresa, IItemEstoqueOrdemProducao, IItemEstoqueFisicoOrdemProducao
    {
        #region Construtor

        /// <summary>
        /// Descricao must have at least one character, and both ObjectId references must be neither
        /// default nor empty. Numero and Quantidade are not checked. After assigning fields, it
        /// registers search terms and records the creation history entry.
        /// </summary>
        public OrdemDesmontagem(long numero, DateTime dataHoraEmissao, string descricao, decimal quantidade, ObjectId produtoDesmontadoReferencia, string produtoDesmontadoDescricao, string observacao, ObjectId empresaReferencia, string nomeUsuario, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, Messages.exception_Invalido.Formatar(nameof(Descricao), GetType().Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoDesmontadoReferencia), Messages.exception_Invalido.Formatar(nameof(ProdutoDesmontadoReferencia), GetType().Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), Messages.exception_Invalido.Formatar(nameof(EmpresaReferencia), GetType().Name));
            Numero = numero;
            DataHoraEmissao = dataHoraEmissao;
            Descricao = descricao;
            Quantidade = quantidade;
            ProdutoDesmontadoDescricao = produtoDesmontadoDescricao;
            ProdutoDesmontadoReferencia = produtoDesmontadoReferencia;
            Observacao = observacao;
            EmpresaReferencia = empresaReferencia;
            AdicionarInformacaoPesquisa(Numero.ToString());
            AdicionarInformacaoPesquisa(ProdutoDesmontadoDescricao);
            // Split() with no arguments splits on whitespace, and runs of spaces yield empty
            // strings, which the filter drops. For example, "Desmontar  motor" becomes
            // ["Desmontar", "", "motor"], giving two terms.
            AdicionarInformacaoPesquisa(Descricao.Split().Where(x => x.Length > 0));
            AdicionarInformacaoPesquisa(Id.ToString());
            // Historicos is still null here. InserirHistorico starts a fresh list, and Situacao is
            // taken from this situation-code-1 entry.
            InserirHistorico(HistoricoIndustria.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(1)).Build());
        }

        /// <summary>
        /// Leaves every property at its default: no history, no Situacao and no search terms.
        /// </summary>
        public OrdemDesmontagem()
        {
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// produtoDesmontado is assigned only by PreencherProdutosEmpresa. desmontagem is assigned
        /// by Desmontar or by the protected setter.
        /// </summary>
        Desmontagem desmontagem;
        ProdutoEmpresa produtoDesmontado;

        /// <summary>
        /// Numero da ordem de desmontagem
        /// </summary>
        public virtual long Numero { get; protected set; }


        /// <summary>
        /// Data e hora de emissão da ordem de desmontagem
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; protected set; }
        /// <summary>
        /// Descrição da ordem de desmontagem
        /// </summary>
        public virtual string Descricao { get; protected set; }
        public virtual string UnidadeMedida
        {
            get
            {
                // Returns an empty string until PreencherProdutosEmpresa has found the product, or
                // when its ProdutoServico is null.
                return produtoDesmontado?.ProdutoServico?.UnidadeMedida.Sigla ?? String.Empty;
            }
        }
        /// <summary>
        /// Quantidade de produtos a serem desmontados.
        /// </summary>
        public virtual decimal Quantidade { get; protected set; }

        /// <summary>
        /// Produto a ser desmontado.
        /// </summary>
        public virtual ObjectId ProdutoDesmontadoReferencia { get; protected set; }
        /// <summary>
        /// Descrição do produto a ser desmontado.
        /// </summary>
        public virtual string ProdutoDesmontadoDescricao { get; protected set; }
        /// <summary>
        /// Informações adicionais da ordem de desmontagem.
        /// </summary>
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Declares an index on the company reference, so per-company queries can use it.
        /// </summary>
        [Index(nameof(EmpresaReferencia))]
        /// <summary>
        /// Referencia da empresa que registrou a ordem de desmontagem.
        /// </summary>
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Historico da ordem de desmontagem.
        /// </summary>
        public virtual IEnumerable<HistoricoIndustria> Historicos { get; protected set; }

        /// <summary>
        /// Declares an index on the nested path of the situation code, used when filtering orders
        /// by situation.
        /// </summary>
        [Index("Situacao.Codigo")]
        /// <summary>
        /// Situacao da ordem de desmontagem.
        /// </summary>
        public virtual SituacaoMovimentacao Situacao { get; protected set; }
        /// <summary>
        /// Estoque movimentação do produto a ser desmontado.
        /// </summary>
        public virtual EstoqueMovimentacao ProdutoDesmontadoEstoque { get; protected set; }

        /// <summary>
        /// Desmontagem do produto.
        /// </summary>
        public virtual Desmontagem Desmontagem
        {
            get
            {
                // Each read re-links the child back to this order before returning it, so a
                // Desmontagem assigned or loaded separately still points to its owner. A null
                // value passes through unchanged.
                desmontagem?.ComOrdemDesmontagem(this);
                return desmontagem;
            }
            protected set { desmontagem = value; }
        }

        /// <summary>
        /// Data hora inicio da ordem de desmontagem.
        /// </summary>
        public virtual DateTime DataHoraInicio { get; protected set; }
        /// <summary>
        /// Data hora fim da ordem de desmontagem.
        /// </summary>
        public virtual DateTime DataHoraFim { get; protected set; }
        #endregion
        #region Propriedades de apoio

        /// <summary>
        /// Estoque e movimentacao do produto da empresa.
        /// </summary>
        public virtual Estoque EstoqueProdutoEmpresa
        {
            get
            {
                // Null until PreencherProdutosEmpresa has matched a product. Otherwise the
                // product's stock is cast to Estoque.
                if (produtoDesmontado == null) return null;
                return (Estoque)produtoDesmontado.Estoque;
            }
        }
        /// <summary>
        /// Estoque e movimentacao da ordem de desmontagem.
        /// </summary>
        public virtual EstoqueMovimentacao Estoque
        {
            // Alias for ProdutoDesmontadoEstoque, which stays unset until Concluir captures it.
            get
            {
                return ProdutoDesmontadoEstoque;
            }
        }
        /// <summary>
        /// Identificação do produto a ser desmontado.
        /// </summary>
        public virtual ObjectId ProdutoReferencia
        {
            get
            {
                return ProdutoDesmontadoReferencia;
            }
        }

        public virtual string CodigoInterno
        {
            get
            {
                // Empty until the product is filled in. Produto itself is dereferenced without a
                // null check.
                return produtoDesmontado?.Produto.CodigoInterno ?? String.Empty;
            }
        }
        public virtual string ProdutoDescricao
        {
            get
            {
                return ProdutoDesmontadoDescricao;
            }
        }
        public virtual ProdutoEmpresa ProdutoDesmontado
        {
            get
            {
                return produtoDesmontado;
            }
        }

        public virtual decimal ValorUnitario
        {
            get
            {
                // Requires PreencherProdutosEmpresa to have found the product first. Unlike the
                // neighbouring properties, there is no fallback when produtoDesmontado is null.
                return produtoDesmontado.ValorCusto;
            }
        }

        /// <summary>
        /// Sumarize information to relatorio.
        /// </summary>
        public virtual string ToTextRelatorio
        {
            get
            {
                // Builds report text from the stock movement, which exists only after Concluir.
                return EstoqueInformacaoRelatorio.ToTextRelatorio(Estoque);
            }
        }

        public override string ToString()
        {
            // For Descricao "Desmontar motor" and Numero 15, this yields "Desmontar motor - nº
            // 15".
            return string.Format("{0} - nº {1}", Descricao, Numero);
        }

        /// <summary>
        /// Allowed transitions: from Aguardando to Inutilizado or Iniciado, and from Iniciado to
        /// Concluido or Inutilizado. Any other situation gets an empty sequence. A new list is
        /// built on each read.
        /// </summary>
        public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoes = new List<SituacaoMovimentacao>();
                if (Situacao.Is<Aguardando>())
                {
                    situacoes.Add(new Inutilizado());
                    situacoes.Add(new Iniciado());
                    return situacoes;
                }
                if (!Situacao.Is<Iniciado>())
                {
                    return Enumerable.Empty<SituacaoMovimentacao>();
                }
                IEnumerable<SituacaoMovimentacao> situacoesDisponiveis = new List<SituacaoMovimentacao> {
                                                                                     new Concluido(),
                                                                                     new Inutilizado()
                                                                                 };
                return situacoesDisponiveis;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Adiciona o historico da ordem de desmontagem.
        /// </summary>
        /// <param name="historicoIndustria"></param>
        internal virtual void InserirHistorico(HistoricoIndustria historicoIndustria)
        {
            // Copies into a new list and reassigns it rather than mutating the stored sequence.
            // Situacao is then overwritten with the new entry's situation.
            var historicos = Historicos.ToListEmptyWhenNull();
            historicos.Add(historicoIndustria);
            Situacao = historicoIndustria.Situacao;
            Historicos = historicos;
        }

        /// <summary>
        /// Atualiza ordem de desmontagem existente.
        /// </summary>
        /// <param name="ordemDesmontagem"></param>
        /// <returns></returns>
        public virtual OrdemDesmontagem Atualizar(OrdemDesmontagem ordemDesmontagem)
        {
            // Allowed only while Aguardando, and this check runs before the null check on the
            // argument. The current instance is left unchanged. Instead, the incoming order
            // receives this order's history plus an "Editado" entry with situation code 1, and is
            // returned.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), "Ordem de desmontagem {0} {1}".Formatar(Situacao.Descricao, "não pode ser atualizado."));
            AssertionConcern.AssertArgumentNotNull(ordemDesmontagem, Messages.exception_NaoPodeSerNulo.Formatar(nameof(ordemDesmontagem), GetType().Name));
            var historicos = Historicos.ToListEmptyWhenNull();
            // The user name comes from the incoming order's first history entry. For an order
            // built with the public constructor, that is its creation entry.
            historicos.Add(HistoricoIndustria.Criar().ComObservacao("Editado")
                                          .ComNomeUsuario(ordemDesmontagem.Historicos.FirstOrDefault().NomeUsuario)
                                          .ComSituacao(MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(1)).Build());
            // Works because protected setters are accessible on other instances of the same class.
            ordemDesmontagem.Historicos = historicos;
            return ordemDesmontagem;
        }
        /// <summary>
        /// Adiciona o historico as situações inicio e inutilização.
        /// </summary>
        /// <param name="historicoIndustria"></param>
        public virtual void AdicionarHistorico(HistoricoIndustria historicoIndustria)
        {
            // Both handlers run, and each returns early unless the entry's situation matches. An
            // entry with any other situation is therefore not recorded.
            IniciarOrdemDesmontagem(historicoIndustria);
            InutilizarOrdemDesmontagem(historicoIndustria);
        }

        void IniciarOrdemDesmontagem(HistoricoIndustria historicoIndustria)
        {
            if (historicoIndustria.Situacao.IsNot<Iniciado>()) return;

            InserirHistoricoIniciar(historicoIndustria);
        }

        void InserirHistoricoIniciar(HistoricoIndustria historicoIndustria)
        {
            // Starting is accepted only from Aguardando. DataHoraInicio is stamped with local time
            // after the entry is recorded.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), "Ordem de desmontagem {0} não pode ser iniciada!".Formatar(Situacao.Descricao));
            InserirHistorico(historicoIndustria);
            DataHoraInicio = DateTime.Now;
        }
        void InutilizarOrdemDesmontagem(HistoricoIndustria historicoIndustria)
        {
            if (historicoIndustria.Situacao.IsNot<Inutilizado>()) return;

            // Discarding performs no check on the current situation, so the entry is recorded from
            // any state.
            InserirHistorico(historicoIndustria);
        }

        /// <summary>
        /// Conclui a ordem de desmontagem.
        /// </summary>
        /// <param name="nomeUsuario"></param>
        /// <param name="produtoDesmontadoEstoque"></param>
        /// <param name="materiasprimas"></param>
        /// <param name="colaboradores"></param>
        public virtual void Concluir(string nomeUsuario, Estoque produtoDesmontadoEstoque, IEnumerable<IItemEstoqueOrdemProducao> materiasprimas, IEnumerable<ColaboradorEtapaOrdemProducao> colaboradores)
        {
            // Closing uses only the user name and the stock argument.
            InserirHistoricoFinalizar(nomeUsuario, produtoDesmontadoEstoque);
        }

        void InserirHistoricoFinalizar(string nomeUsuario, Estoque produtoDesmontadoEstoque)
        {
            // Closing requires Iniciado. It appends a situation-code-2 entry, stamps DataHoraFim
            // with local time, and then stores the movement obtained from the stock with a null
            // argument.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Iniciado>(), "Ordem de desmontagem {0} não pode ser concluída!".Formatar(Situacao.Descricao));
            var historico = HistoricoIndustria.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(2)).Build();
            InserirHistorico(historico);
            DataHoraFim = DateTime.Now;
            ProdutoDesmontadoEstoque = produtoDesmontadoEstoque.ObterEstoqueMovimentacao(null);
        }

        /// <summary>
        /// Preenche o dado do produto da empresa na desmontagem da ordem
        /// </summary>
        /// <param name="produtosEmpresa"></param>
        public virtual OrdemDesmontagem PreencherProdutosEmpresa(IEnumerable<ProdutoEmpresa> produtosEmpresa)
        {
            // The first product matching both this order's product and company becomes
            // produtoDesmontado. Every product of the same company is passed on to the Desmontagem
            // parts. Without a Desmontagem, only produtoDesmontado is set. The method returns this
            // for chaining.
            produtoDesmontado = produtosEmpresa.FirstOrDefault(EhProdutoDesmontadoDaEmpresa);
            var itensEmpresa = produtosEmpresa.Where(EhDaEmpresa).ToListEmptyWhenNull();
            if (Desmontagem.IsNull()) return this;
            Desmontagem.ProdutoProduzido.PreencherProdutosEmpresa(itensEmpresa);
            // Each disassembly item resolves its own product from the same company-filtered list.
            foreach (var itemDesmontagem in Desmontagem.Itens)
            {
                itemDesmontagem.PreencherProdutosEmpresa(itensEmpresa);
            }
            return this;
        }

        /// <summary>
        /// Obtém a data hora de início da ordem de desmontagem
        /// </summary>
        public virtual DateTime ObterDataInicio()
        {
            return DataHoraInicio;
        }
        /// <summary>
        /// Obtém a data hora de fim da ordem de desmontagem
        /// </summary>
        public virtual DateTime ObterDataFim()
        {
            return DataHoraFim;
        }
        public virtual string TempoDesmontagemString
        {
            get
            {
                // Total hours are truncated to an int, while minutes and seconds come from the
                // duration's components. For example, a start of 08:00:00 and an end of 09:30:15
                // on the next day gives 25, 30 and 15. Before Concluir, DataHoraFim is still the
                // default DateTime.
                return new CalculoTempo((int)(ObterDataFim() - ObterDataInicio()).TotalHours, (ObterDataFim() - ObterDataInicio()).Minutes, (ObterDataFim() - ObterDataInicio()).Seconds).TempoString;
            }
        }

        /// <summary>
        /// Desmontar ordem selecionada.
        /// </summary>
        /// <param name="nomeUsuario"></param>
        public virtual void Desmontar(Desmontagem desmontagem, string nomeUsuario)
        {
            // No situation check is made here. The Desmontagem is assigned first, so the raised
            // event sees it.
            Desmontagem = desmontagem;
            InserirHistoricoDesmontar(nomeUsuario);
        }

        /// <summary>
        /// Insere novo historico para desmontagem.
        /// </summary>
        /// <param name="nomeUsuario"></param>
        void InserirHistoricoDesmontar(string nomeUsuario)
        {
            // Records a situation-code-22 entry. The event is raised after InserirHistorico, so
            // handlers observe the updated Situacao.
            var historico = HistoricoIndustria.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(22)).Build();
            InserirHistorico(historico);
            AplicarEventoRegistrado();
        }

        void AplicarEventoRegistrado()
        {
            // Publishes the order itself through the static domain event dispatcher.
            DomainEvent.Raise(new DesmontouOrdemDesmontagemEvent(this));
        }

        bool EhProdutoDesmontadoDaEmpresa(ProdutoEmpresa produtoEmpresa)
        {
            // A product matches only when both its product reference and its company reference
            // equal this order's.
            if (!produtoEmpresa.ProdutoServicoReferencia.Equals(ProdutoDesmontadoReferencia))
            {
                return false;
            }
            return produtoEmpresa.EmpresaReferencia.Equals(EmpresaReferencia);
        }

        bool EhDaEmpresa(ProdutoEmpresa produtoEmpresa)
        {
            // Used to build the company-wide list handed to the Desmontagem parts.
            return produtoEmpresa.EmpresaReferencia.Equals(EmpresaReferencia);
        }

        #endregion
    }
}
