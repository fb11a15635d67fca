/*
 * Builds filter predicates and report rows for outgoing-movement reports. Nested helper classes
 * each hold one captured value (a seller reference, a movement or a company) and expose methods
 * that callers pass to LINQ as predicates or projections. AgrupamentoItensEmpresa turns a group of
 * item entries that share a key, including a unit price, into one ItemMovimentadoDto. That row
 * carries summed quantities and amounts, the company's name and CNPJ, and the stock movements.
 * Parcial is a plain holder for a quantity and total per product, company product, month and year.
 */
using System;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Vendedores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Fiscais.ValoresReferenciasPisCofins;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Utils.FiscalUtils;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Projections;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        private sealed partial class csi
        {
            internal bool PossuiItemDoVendedor(Movimentacao x)
            {
                // True when at least one item base passes ItemPertenceAoVendedor; a movement with
                // no items gives false. The delegate is created on the first call, stored in ycc
                // and reused on later calls, so repeated filtering does not allocate a new
                // delegate each time.
                return x.ItensBase.Any(ycc ?? (ycc = new Func<ItemBase, bool>(ItemPertenceAoVendedor)));
            }

            internal bool ItemPertenceAoVendedor(ItemBase a)
            {
                // Parses vendedorReferencia again on every call and compares the result with the
                // item's VendedorReferencia through Equals.
                return a.VendedorReferencia.Equals(vendedorReferencia.TryParseReferencia());
            }
        }
        /// <summary>
        /// Holds one movement so that PertenceAMovimentacao can be used as a predicate over
        /// cashback debit items. The movimentacao field must be set before the predicate runs.
        /// </summary>
        private sealed class FiltroCashbackMovimentacao
        {
            public Movimentacao movimentacao;

            internal bool PertenceAMovimentacao(ItemDebitoCashback x)
            {
                // Reads MovimentacaoReferencia through the ItemCreditoDebitoCashback view of the
                // item and matches it against the Id of the captured movement, read through
                // EntityBase.
                return ((ItemCreditoDebitoCashback)x).MovimentacaoReferencia.Equals(((EntityBase)movimentacao).Id);
            }
        }
        /// <summary>
        /// Captures one company in empresa. PertenceAEmpresa filters movements to that company, and
        /// CriarItemMovimentado stamps the company's name and CNPJ on every row it builds.
        /// </summary>
        private sealed class AgrupamentoItensEmpresa
        {
            public n<string, string, ObjectId> empresa;

            /// <summary>
            /// Matches by comparing the movement's EmpresaReferencia with the captured company's
            /// PessoaReferencia.
            /// </summary>
            internal bool PertenceAEmpresa(Movimentacao m)
            {
                return m.EmpresaReferencia.Equals(empresa.PessoaReferencia);
            }

            /// <summary>
            /// Builds one report row for a group whose key supplies PrecoUnitario. Text fields come
            /// from the first element, and stays null when the group is empty. Amounts are summed
            /// over all elements. For example, two entries with quantities 2 and 3, discounts 1 and
            /// 0 and totals 20 and 30 give Quantidade 5, Desconto 1, Total 50 and
            /// QuantidadeMovimentacoes 2.
            /// </summary>
            internal ItemMovimentadoDto CriarItemMovimentado(IGrouping<fi<ObjectId, decimal>, fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, EstoqueMovimentacao, decimal>> arg)
            {
                ItemMovimentadoDto relatorio = new ItemMovimentadoDto();
                ItemMovimentadoDto itemMovimentadoDto = relatorio;
                fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao.EstoqueMovimentacao, decimal> arg2 = arg.FirstOrDefault();
                itemMovimentadoDto.CodigoInterno = ((arg2 != null) ? arg2.CodigoInterno.ToStringEmptyWhenNull() : null);
                ItemMovimentadoDto itemMovimentadoDto2 = relatorio;
                fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao.EstoqueMovimentacao, decimal> arg3 = arg.FirstOrDefault();
                itemMovimentadoDto2.CodigoBarras = ((arg3 != null) ? arg3.CodigoBarras.ToStringEmptyWhenNull() : null);
                ItemMovimentadoDto itemMovimentadoDto3 = relatorio;
                fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao.EstoqueMovimentacao, decimal> arg4 = arg.FirstOrDefault();
                itemMovimentadoDto3.CodigoFornecedor = ((arg4 != null) ? arg4.CodigoFornecedor.ToStringEmptyWhenNull() : null);
                ItemMovimentadoDto itemMovimentadoDto4 = relatorio;
                fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao.EstoqueMovimentacao, decimal> arg5 = arg.FirstOrDefault();
                itemMovimentadoDto4.Descricao = ((arg5 != null) ? arg5.Descricao.ToStringEmptyWhenNull() : null);
                // The price is taken from the group key rather than summed, so every element in
                // the group shares this unit price.
                relatorio.Preco = arg.Key.PrecoUnitario;
                relatorio.Quantidade = arg.Sum((fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, EstoqueMovimentacao, decimal> x) => x.Quantidade);
                relatorio.Desconto = arg.Sum((fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, EstoqueMovimentacao, decimal> x) => x.TotalDesconto);
                relatorio.OutrasDespesas = arg.Sum((fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, EstoqueMovimentacao, decimal> x) => x.TotalOutrasDespesas);
                relatorio.Total = arg.Sum((fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, EstoqueMovimentacao, decimal> x) => x.Total);
                // Keeps one projected stock DTO per element, in group order, before
                // ProcessarEstoque and AgruparEstoque are applied on return.
                relatorio.Estoque = arg.Select((fu<ObjectId, string, string, string, string, decimal, decimal, decimal, decimal, EstoqueMovimentacao, decimal> i) => EstoqueProjection.ProjectedAsDto(i.EstoqueMovimentacao)).ToList();
                relatorio.Empresa = empresa.Nome;
                relatorio.CnpjEmpresa = empresa.CpfCnpjFormatado;
                // Counts elements of the group, so this is the number of entries merged into the
                // row.
                relatorio.QuantidadeMovimentacoes = arg.Count();
                return relatorio.ProcessarEstoque().AgruparEstoque();
            }
        }
    }
    /// <summary>
    /// Property bag pairing a product reference and a company product reference with a month and
    /// year, plus the quantity and total for that combination.
    /// </summary>
    internal class Parcial
    {
        public ObjectId ProdutoServicoReferencia { get; set; }

        public ObjectId ProdutoServicoEmpresaReferencia { get; set; }

        public int Mes { get; set; }

        public int Ano { get; set; }

        public decimal Quantidade { get; set; }

        public decimal Total { get; set; }
    }
}
