/*
 * Builds report rows describing how one product or service appears in a movement. Each row pairs a
 * movement and one representative item with a quantity, a unit price and a stock-effected flag,
 * and derives display values from them. The public Criar overloads pick the movement's items by
 * reference id and group them by salesperson, technician or the NaoEfetivar flag. Each group
 * collapses into one row, with quantities summed and unit prices averaged. Rows are assembled by a
 * private chain that starts at Create; each Setar call changes its receiver and returns a Clonar
 * copy, so only the last object in the chain is kept.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// All setters and Setar methods are private, so a row returned by Criar cannot be changed by
    /// callers.
    /// </summary>
    public class HistoricoMovimentacaoProdutoServicoEmpresa
    {
        private IItem _item;

        private Movimentacao _movimentacao;

        private decimal _quantidade;

        private decimal _preco;

        private bool _efetivadoestoque;

        /// <summary>
        /// Empty starting point used by Create: no movement or item, zero quantity and price, and
        /// EfetivadoEstoque false until a chain sets it.
        /// </summary>
        private HistoricoMovimentacaoProdutoServicoEmpresa()
        {
        }

        /// <summary>
        /// Used only by Clonar to copy the current field values into a new instance.
        /// </summary>
        private HistoricoMovimentacaoProdutoServicoEmpresa(Movimentacao movimentacao, IItem item, decimal quantidade, decimal preco, bool efetivadoestoque)
        {
            _item = item;
            _movimentacao = movimentacao;
            Quantidade = quantidade;
            Preco = preco;
            EfetivadoEstoque = efetivadoestoque;
        }

        public virtual decimal Quantidade
        {
            get { return _quantidade; }
            private set { _quantidade = value; }
        }

        public virtual decimal Preco
        {
            get { return _preco; }
            private set { _preco = value; }
        }

        /// <summary>
        /// Preco is already a rounded per-item average, not weighted by quantity: items 1 × 10.00
        /// and 3 × 20.00 give Quantidade 4, Preco 15.00, and Total 60.00.
        /// </summary>
        public virtual decimal Total
        {
            get { return (Quantidade * Preco).ArredondarParaDuasCasasDecimais(); }
        }

        public virtual string MovimentouEstoque
        {
            get { return EfetivadoEstoque ? "Sim" : "Não"; }
        }

        public virtual bool EfetivadoEstoque
        {
            get { return _efetivadoestoque; }
            private set { _efetivadoestoque = value; }
        }

        /// <summary>
        /// With no movement these return Saida, 0 and DateTime.MinValue.
        /// </summary>
        public virtual TipoMovimentacao TipoMovimentacao { get { return _movimentacao?.Tipo ?? TipoMovimentacao.Saida; } }
        public virtual long Numero { get { return _movimentacao?.Numero ?? 0; } }
        public virtual DateTime Emissao { get { return _movimentacao?.DataHoraEmissao ?? DateTime.MinValue; } }

        public virtual DateTime EntradaSaida
        {
            get
            {
                // Only a NotaFiscal carries an entry/exit date; any other movement, or a null
                // date, yields DateTime.MinValue.
                var ns = ((_movimentacao as NotaFiscal)?.DataHoraEntradaSaida ?? null);

                if (ns.HasValue)
                    return ns.GetValueOrDefault();
                else
                    return DateTime.MinValue;
            }
        }

        public virtual DateTime Efetivacao
        {
            get
            {
                // A movement in contingency counts as effected at its emission time. Otherwise the
                // time of the first history entry in the Concluido situation is used, and MinValue
                // if there is none.
                if (_movimentacao?.Situacao is Contingencia)
                    return _movimentacao?.DataHoraEmissao ?? DateTime.MinValue;

                var concluidoHistorico = _movimentacao?.Historicos?.FirstOrDefault(x => x.SituacaoMovimentacao is Concluido);

                return concluidoHistorico?.DataHora ?? DateTime.MinValue;
            }
        }

        public virtual string NomePessoa { get { return _movimentacao?.Pessoa?.Nome.RemoverCaracteresNaoImprimiveis() ?? string.Empty; } }
        public virtual string CpfCnpj { get { return _movimentacao?.Pessoa?.CpfCnpjFormatado ?? string.Empty; } }
        public virtual string Uf { get { return _movimentacao?.Pessoa?.EnderecoPrincipal?.Municipio?.Uf?.Sigla ?? string.Empty; } }
        public virtual string Municipio { get { return _movimentacao?.Pessoa?.EnderecoPrincipal?.Municipio?.Nome ?? string.Empty; } }
        public virtual SituacaoMovimentacao Situacao { get { return _movimentacao?.Situacao ?? new Todos(); } }
        public virtual string NomeVendedor { get { return ((_item as IItemSaidaProduto)?.Vendedor?.Nome.RemoverCaracteresNaoImprimiveis() ?? string.Empty); } }
        /// <summary>
        /// A commission is read only when the item is an exit product item whose salesperson record
        /// is a FisicaHistorico; any other case gives zero.
        /// </summary>
        public virtual decimal PercentualComissaoVendedor { get { return ((_item as IItemSaidaProduto)?.Vendedor as FisicaHistorico)?.Vendedor?.PercentualComissao ?? decimal.Zero; } }
        public virtual string NomeTecnico { get { return ((_item as IItemSaidaServico)?.Tecnico?.Nome.RemoverCaracteresNaoImprimiveis() ?? string.Empty); } }
        public virtual decimal PercentualComissaoTecnico { get { return ((_item as IItemSaidaServico)?.Tecnico as FisicaHistorico)?.Tecnico?.PercentualComissao ?? decimal.Zero; } }
        /// <summary>
        /// Entry requires both an entry movement and a DocumentoFiscal. Exit excludes entry
        /// movements and accepts a DocumentoFiscal or a RegistroVenda.
        /// </summary>
        public virtual bool IsDocumentoFiscalEntrada { get { return _movimentacao is IMovimentacaoEntrada && _movimentacao is DocumentoFiscal; } }
        public virtual bool IsDocumentoFiscalSaida { get { return !(_movimentacao is IMovimentacaoEntrada) && (_movimentacao is DocumentoFiscal || _movimentacao is RegistroVenda); } }

        public virtual string ResumoFormaPagamento
        {
            get
            {
                // Yields null, not an empty string, when the movement carries no payment data.
                var movPgtoRcb = _movimentacao as IMovimentacaoPagamentoRecebimento;
                var pgtoRcb = movPgtoRcb?.PagamentoRecebimento;
                return pgtoRcb?.ObterDescricaoFormaPagamento();
            }
        }

        public virtual string ResumoEspeciePagamento
        {
            get
            {
                var movPgtoRcb = _movimentacao as IMovimentacaoPagamentoRecebimento;
                var pgtoRcb = movPgtoRcb?.PagamentoRecebimento;
                return pgtoRcb?.ObterDescricaoEspeciePagamento().RemoverQuebraDeLinha();
            }
        }

        /// <summary>
        /// Empty for any movement that is not a NotaFiscal.
        /// </summary>
        public virtual string DescricaoNaturezaOperacao { get { return (_movimentacao as NotaFiscal)?.NaturezaOperacao.Descricao.ToStringEmptyWhenNull() ?? string.Empty; } }

        private static HistoricoMovimentacaoProdutoServicoEmpresa Create()
        {
            return new HistoricoMovimentacaoProdutoServicoEmpresa();
        }

        /// <summary>
        /// Copies the references to the movement and the item; the objects they point to are shared
        /// with the source row.
        /// </summary>
        private HistoricoMovimentacaoProdutoServicoEmpresa Clonar()
        {
            return new HistoricoMovimentacaoProdutoServicoEmpresa(_movimentacao, _item, Quantidade, Preco, EfetivadoEstoque);
        }

        /// <summary>
        /// Each Setar method follows the same pattern: it changes the receiver, then returns a copy
        /// that holds every value set so far in the chain.
        /// </summary>
        private HistoricoMovimentacaoProdutoServicoEmpresa SetarItem(IItem value)
        {
            _item = value;
            return Clonar();
        }

        private HistoricoMovimentacaoProdutoServicoEmpresa SetarMovimentacao(Movimentacao value)
        {
            _movimentacao = value;
            return Clonar();
        }

        private HistoricoMovimentacaoProdutoServicoEmpresa SetarQuantidade(decimal value)
        {
            Quantidade = value;
            return Clonar();
        }

        private HistoricoMovimentacaoProdutoServicoEmpresa SetarPreco(decimal value)
        {
            Preco = value;
            return Clonar();
        }

        private HistoricoMovimentacaoProdutoServicoEmpresa SetarEfetivadoEstoque(bool value)
        {
            EfetivadoEstoque = value;
            return Clonar();
        }

        /// <summary>
        /// Decomposition variant: quantity and price come from the stock-effect quantities booked
        /// against the component stock, not from the items themselves.
        /// </summary>
        public static IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> Criar(Movimentacao movimentacao, ObjectId decomposicaoEmpresaId, ObjectId estoqueComponenteId)
        {
            var itens = movimentacao.Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(decomposicaoEmpresaId)).ToListEmptyWhenNull();

            // Items that are not exit product items, or that have no salesperson, all fall under
            // the ObjectId.Empty key and end up in one shared group.
            var retorno = itens.GroupBy(x => (x as IItemSaidaProduto)?.Vendedor?.PessoaReferencia ?? ObjectId.Empty,
                (vendedor, produtos) => CriarHistoricoDecomposicao(produtos, movimentacao, estoqueComponenteId));

            return retorno.SelectMany(x => x).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Services are listed before products. Matching items that implement neither IItemServico
        /// nor IItemProduto produce no row.
        /// </summary>
        public static IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> Criar(Movimentacao movimentacao, ObjectId produtoServicoEmpresaId)
        {
            var itens = movimentacao.Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaId)).ToListEmptyWhenNull();

            var lista = new List<HistoricoMovimentacaoProdutoServicoEmpresa>();

            lista.AddRange(CriarHistoricoServicos(itens.OfType<IItemServico>().ToListEmptyWhenNull(), movimentacao));

            lista.AddRange(CriarHistoricoProdutos(itens.OfType<IItemProduto>().ToListEmptyWhenNull(), movimentacao));

            return lista;
        }

        /// <summary>
        /// Lazy iterator that builds one row per item, with no grouping. The explicit cast throws
        /// if ObterMovimentacao returns something other than a Movimentacao.
        /// </summary>
        public static IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> Criar(IEnumerable<IItemDocumentoFiscalProduto> itens)
        {
            foreach (var item in itens)
            {
                yield return Create()
                    .SetarQuantidade(item.Quantidade)
                    .SetarPreco(item.PrecoUnitario)
                    .SetarMovimentacao((Movimentacao)item.ObterMovimentacao())
                    .SetarEfetivadoEstoque(!item.NaoEfetivar)
                    .SetarItem(item);
            }
        }

        /// <summary>
        /// Builds one row per technician. EfetivadoEstoque is never set here, so service rows
        /// always report false.
        /// </summary>
        private static IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> CriarHistoricoServicos(IEnumerable<IItemServico> itens, Movimentacao movimentacao)
        {
            return itens.GroupBy(x => (x as IItemSaidaServico)?.Tecnico?.PessoaReferencia ?? ObjectId.Empty,
                (tecnico, servicos) => Create()
                    .SetarQuantidade(servicos.Sum(x => x.Quantidade))
                    .SetarPreco(servicos.Average(x => x.PrecoUnitario).ArredondarParaDuasCasasDecimais())
                    .SetarMovimentacao(movimentacao)
                    .SetarItem(servicos.FirstOrDefault()))
                .ToListEmptyWhenNull();
        }

        private static IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> CriarHistoricoProdutos(IEnumerable<IItemProduto> itens, Movimentacao movimentacao)
        {
            return itens.GroupBy(x => (x as IItemSaidaProduto)?.Vendedor?.PessoaReferencia ?? ObjectId.Empty,
                (vendedor, produtos) => CriarHistoricoProduto(produtos, movimentacao))
                .SelectMany(x => x)
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// The first item of the group decides the branch. A concluded or contingency
        /// fiscal-document group splits by NaoEfetivar into at most two rows. Any other group
        /// becomes a single row with EfetivadoEstoque false.
        /// </summary>
        private static List<HistoricoMovimentacaoProdutoServicoEmpresa> CriarHistoricoProduto(IEnumerable<IItemProduto> produtos, Movimentacao movimentacao)
        {
            var itemDoc = produtos.FirstOrDefault();

            var listaHistoricos = new List<HistoricoMovimentacaoProdutoServicoEmpresa>();

            if (itemDoc is IItemDocumentoFiscalProduto &&
                (movimentacao.Situacao is Concluido || movimentacao.Situacao is Contingencia))
            {
                // Only fiscal-document items are counted here, even if the group also holds other
                // product items.
                listaHistoricos.AddRange(produtos.OfType<IItemDocumentoFiscalProduto>()
                    .GroupBy(i => i.NaoEfetivar, (naoEfetivar, lista) => Create()
                        .SetarQuantidade(lista.Sum(x => x.Quantidade))
                        .SetarPreco(lista.Average(x => x.PrecoUnitario).ArredondarParaDuasCasasDecimais())
                        .SetarMovimentacao(movimentacao)
                        .SetarEfetivadoEstoque(!naoEfetivar)
                        .SetarItem(lista.FirstOrDefault())));
            }
            else
            {
                // Sum and Average are safe here because GroupBy never yields an empty group.
                listaHistoricos.Add(Create()
                    .SetarQuantidade(produtos.Sum(x => x.Quantidade))
                    .SetarPreco(produtos.Average(x => x.PrecoUnitario).ArredondarParaDuasCasasDecimais())
                    .SetarMovimentacao(movimentacao)
                    .SetarItem(itemDoc));
            }

            return listaHistoricos;
        }

        /// <summary>
        /// Mirrors CriarHistoricoProduto, but the fiscal-document branch obtains its figures from
        /// CriarHistoricoEstoque for the component stock.
        /// </summary>
        private static List<HistoricoMovimentacaoProdutoServicoEmpresa> CriarHistoricoDecomposicao(IEnumerable<IItem> lista, Movimentacao movimentacao, ObjectId estoqueComponenteId)
        {
            var itemDoc = lista.FirstOrDefault();

            var listaHistoricos = new List<HistoricoMovimentacaoProdutoServicoEmpresa>();

            if (itemDoc is IItemDocumentoFiscalProduto &&
                (movimentacao.Situacao is Concluido || movimentacao.Situacao is Contingencia))
            {
                var historicosdoc = lista.OfType<IItemDocumentoFiscalProduto>()
                    .GroupBy(i => i.NaoEfetivar, (naoEfetivar, itens) => CriarHistoricoEstoque(naoEfetivar, itens, movimentacao, estoqueComponenteId))
                    .ToList();

                if (historicosdoc.Any())
                    listaHistoricos.AddRange(historicosdoc);
            }
            else
            {
                listaHistoricos.Add(Create()
                    .SetarQuantidade(lista.Sum(x => x.Quantidade))
                    .SetarPreco(lista.Average(x => x.PrecoUnitario).ArredondarParaDuasCasasDecimais())
                    .SetarMovimentacao(movimentacao)
                    .SetarItem(itemDoc));
            }

            return listaHistoricos;
        }

        private static HistoricoMovimentacaoProdutoServicoEmpresa CriarHistoricoEstoque(bool naoEfetivar, IEnumerable<IItemDocumentoFiscalProduto> lista, Movimentacao movimentacao, ObjectId estoqueComponenteId)
        {
            // For each item the factory builds the stock effect, after both SetarItem and
            // SetarMovimentacao, and only the quantities whose parent stock is the requested
            // component are kept.
            var efetivacoesEstoque = lista
                .Select(item => EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory.Init()
                    .SetarItem(item)
                    .SetarMovimentacao(movimentacao)
                    .Criar())
                .SelectMany(x => x.Quantidades)
                .Where(x => x.EstoqueReferenciaParent.Equals(estoqueComponenteId))
                .ToListEmptyWhenNull();

            // For example, two matching quantities of 2 at 5.00 and 2 at 7.00 give Quantidade 4
            // and Preco 6.00. When nothing matches, the quantity is 0 and the price is set to
            // zero, because Average throws on an empty sequence.
            return Create()
                .SetarQuantidade(efetivacoesEstoque.Sum(x => x.Quantidade))
                .SetarPreco(efetivacoesEstoque.Any() ? efetivacoesEstoque.Average(x => x.PrecoUnitario).ArredondarParaDuasCasasDecimais() : decimal.Zero)
                .SetarMovimentacao(movimentacao)
                .SetarEfetivadoEstoque(!naoEfetivar)
                .SetarItem(lista.FirstOrDefault());
        }
    }
}
