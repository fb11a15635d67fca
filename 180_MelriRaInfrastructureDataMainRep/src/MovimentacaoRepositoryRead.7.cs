/*
 * Builds the controlled-medication balance for one company over a date range. The source
 * collections are loaded into memory first, and only the movement query is filtered by date on the
 * server. Three sources give one row per item moved: prescription sales become outgoing sales,
 * electronic outgoing invoices become losses, and purchase invoices become acquisitions. Every
 * controlled medication also gets a zero row. All rows are grouped per medication and joined to
 * the company's product and stock records, which supply the opening quantity and the final stock.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead :
        RepositoryEmpresaRead<Movimentacao>,
        Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoRepositoryRead
    {
        /// <summary>
        /// Returns one row per controlled medication that has movement in the period, or that has
        /// none but keeps positive final stock. The result is a lazily filtered sequence over a
        /// list built inside the method.
        /// </summary>
        public IEnumerable<BalancoAquisicaoMedicamentoParaConferenciaItemDto> ObterItensBalancoAquisicaoMedicamentoParaConferencia(
            PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa)
        {
            // Products, medications, prescriptions, stocks and stock quantities are read whole,
            // with no company filter. The company is checked later inside the LINQ-to-objects
            // joins.
            var todosMedicamentosDaEmpresa = GetCollection<ProdutoServicoEmpresa>().OfType<ProdutoEmpresa>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();
            var todosMedicamentos = GetCollection<ProdutoServico>().OfType<Medicamento>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();
            var todasVendasDaEmpresa = GetCollection<Receita>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();
            // The only server-side filter is the emission date. The upper bound goes through
            // ToFinalDia, and both ends are inclusive.
            var todasAsMovimentacoesDaEmpresaPorData = Collection.AsQueryable().Where(x =>
                x.DataHoraEmissao >= pesquisaDto.DataInicial && x.DataHoraEmissao <= pesquisaDto.DataFinal.ToFinalDia()).AsEnumerable().ToListEmptyWhenNull();
            var todosEstoques = GetCollection<Estoque>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();
            var todosSaldosIniciaisDeMedicamento = GetCollection<EstoqueQuantidade>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();

            // Only prescriptions flagged MovimentoEstoque count as sales. The medication join
            // compares ProdutoServicoReferencia with the medication Id as text, while the invoice
            // queries below compare Ids directly.
            var saidaReceita = (
                from movimentacao in todasAsMovimentacoesDaEmpresaPorData
                where movimentacao.EmpresaReferencia.ToString() == idEmpresa
                join receita in todasVendasDaEmpresa
                    on movimentacao.Id equals receita.MovimentacaoReferencia
                where receita.MovimentoEstoque
                from item in receita.ReceitaMedicamentos
                join medicamento in todosMedicamentos
                    on item.ProdutoServicoReferencia equals medicamento.Id.ToString()
                where medicamento.ControladoSngpc == SimNao.Sim
                let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                select (dynamic)new
                {
                    // All four projections use the same property names, order and types, so they
                    // share one anonymous type. Except and the later grouping rely on that shared
                    // type.
                    IdMedicamento = medicamento.Id,
                    CodigoDcb = dcb?.Codigo,
                    DescricaoDcb = dcb?.Descricao,
                    NomeMedicamento = medicamento.Descricao.RemoverCaracteresNaoImprimiveis(),
                    ApresentacaoConcentracao = string.Format("{0} {1}", medicamento.QuantidadeUnidadeFarmacotecnica, medicamento.UnidadeFarmacotecnica.Descricao).ToStringEmptyWhenNull(),
                    EntradaAquisicao = 0m,
                    Perda = 0m,
                    SaidaVenda = item.QuantidadeVenda,
                    Quantidade = item.QuantidadeVenda,
                }).ToListEmptyWhenNull();

            // Each item of an electronic outgoing invoice is counted as Perda, not as SaidaVenda.
            var saidaSelect = (
                from movimentacao in todasAsMovimentacoesDaEmpresaPorData.OfType<NotaFiscalEletronicaSaida>()
                where movimentacao.EmpresaReferencia.ToString() == idEmpresa
                from item in movimentacao.Itens
                join medicamento in todosMedicamentos
                    on item.ProdutoServico.ProdutoServicoReferencia equals medicamento.Id
                where medicamento.ControladoSngpc == SimNao.Sim
                let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                select (dynamic)new
                {
                    IdMedicamento = medicamento.Id,
                    CodigoDcb = dcb?.Codigo,
                    DescricaoDcb = dcb?.Descricao,
                    NomeMedicamento = medicamento.Descricao.RemoverCaracteresNaoImprimiveis(),
                    ApresentacaoConcentracao = string.Format("{0} {1}", medicamento.QuantidadeUnidadeFarmacotecnica, medicamento.UnidadeFarmacotecnica.Descricao).ToStringEmptyWhenNull(),
                    EntradaAquisicao = 0m,
                    Perda = item.Quantidade,
                    SaidaVenda = 0m,
                    Quantidade = item.Quantidade,
                }).ToListEmptyWhenNull();

            // Each purchase invoice item adds its quantity to EntradaAquisicao.
            var entradaSelect = (
                from movimentacao in todasAsMovimentacoesDaEmpresaPorData.OfType<NotaFiscalCompra>()
                where movimentacao.EmpresaReferencia.ToString() == idEmpresa
                from item in movimentacao.Itens
                join medicamento in todosMedicamentos
                    on item.ProdutoServico.ProdutoServicoReferencia equals medicamento.Id
                where medicamento.ControladoSngpc == SimNao.Sim
                let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                select (dynamic)new
                {
                    IdMedicamento = medicamento.Id,
                    CodigoDcb = dcb?.Codigo,
                    DescricaoDcb = dcb?.Descricao,
                    NomeMedicamento = medicamento.Descricao.RemoverCaracteresNaoImprimiveis(),
                    ApresentacaoConcentracao = string.Format("{0} {1}", medicamento.QuantidadeUnidadeFarmacotecnica, medicamento.UnidadeFarmacotecnica.Descricao).ToStringEmptyWhenNull(),
                    EntradaAquisicao = item.Quantidade,
                    Perda = 0m,
                    SaidaVenda = 0m,
                    Quantidade = item.Quantidade,
                }).ToListEmptyWhenNull();

            // Every controlled medication gets an all-zero row, so a medication with no movement
            // in the period still forms a group below.
            var medicamentosSelect = (
                from medicamento in todosMedicamentos
                where medicamento.ControladoSngpc == SimNao.Sim
                let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                select (dynamic)new
                {
                    IdMedicamento = medicamento.Id,
                    CodigoDcb = dcb?.Codigo,
                    DescricaoDcb = dcb?.Descricao,
                    NomeMedicamento = medicamento.Descricao.RemoverCaracteresNaoImprimiveis(),
                    ApresentacaoConcentracao = string.Format("{0} {1}", medicamento.QuantidadeUnidadeFarmacotecnica, medicamento.UnidadeFarmacotecnica.Descricao).ToStringEmptyWhenNull(),
                    EntradaAquisicao = 0m,
                    Perda = 0m,
                    SaidaVenda = 0m,
                    Quantidade = 0m,
                }).ToListEmptyWhenNull();

            // Holds the movement rows from all three sources, several per medication when it moved
            // more than once.
            var entradaSaidaReceitaJuntos = saidaReceita.Concat(saidaSelect).Concat(entradaSelect).ToListEmptyWhenNull();
            // Except uses the anonymous type's value equality over every field and also removes
            // duplicates. A zero row is dropped only when an identical all-zero movement row
            // already exists. Zero rows add nothing to the sums either way.
            var EstoqueIrrelevanteSemMovimentacao = medicamentosSelect.Except(entradaSaidaReceitaJuntos).ToListEmptyWhenNull();


            // Rows are grouped by medication Id. The first row of each group supplies the
            // descriptive fields. A group is kept only when the company has a product record for
            // it that links to a stock. Each such product record yields one output row.
            var consultaLinq =
                from item in entradaSaidaReceitaJuntos.Concat(EstoqueIrrelevanteSemMovimentacao)
                group item by item.IdMedicamento
                into itemAgrupado
                let itemBalanco = itemAgrupado.FirstOrDefault()
                join medicamentoEmpresa in todosMedicamentosDaEmpresa
                    on itemAgrupado.Key equals medicamentoEmpresa.ProdutoServicoReferencia
                where medicamentoEmpresa.EmpresaReferencia.ToString() == idEmpresa
                join estoque in todosEstoques
                    on medicamentoEmpresa.EstoqueReferencia equals estoque.Id
                let entradaAquisicao = itemAgrupado.Sum(i => (decimal)i.EntradaAquisicao)
                let perda = itemAgrupado.Sum(i => (decimal)i.Perda)
                let saidaVenda = itemAgrupado.Sum(i => (decimal)i.SaidaVenda)
                let estoqueInicial = todosSaldosIniciaisDeMedicamento.Where(quantidade => quantidade.EstoqueReferencia == estoque.Id).Sum(quantidade => quantidade.Quantidade)
                let saldoMesAnteior = estoque.SaldoInicial
                let quantidadeInicial = estoqueInicial + saldoMesAnteior
                select new BalancoAquisicaoMedicamentoParaConferenciaItemDto
                {
                    // EstoqueFinal adds acquisitions and subtracts sales plus losses. Continuing
                    // the example, with acquisitions 20, sales 8 and loss 2, 15 + 20 - (8 + 2) =
                    // 25.
                    CodigoDcb = itemBalanco.CodigoDcb,
                    DescricaoDcb = itemBalanco.DescricaoDcb,
                    NomeMedicamento = itemBalanco.NomeMedicamento,
                    ApresentacaoConcentracao = itemBalanco.ApresentacaoConcentracao,
                    EntradaAquisicao = entradaAquisicao,
                    Perda = perda,
                    SaidaVenda = saidaVenda,
                    EstoqueInicial = quantidadeInicial,
                    EstoqueFinal = quantidadeInicial + entradaAquisicao - (saidaVenda + perda),
                };


            // Because && binds tighter than ||, a row is kept when it has no movement but
            // EstoqueFinal above zero, or when any one of acquisition, loss or sale is positive. A
            // row with zero movement and final stock of zero or below is dropped. No sorting is
            // applied, so rows follow the grouping order.
            var consultaLinqOrdenada = HelperIEnumerable.ToListEmptyWhenNull(consultaLinq).Where(x => x.EntradaAquisicao == 0
                                                                                             && x.Perda == 0
                                                                                             && x.SaidaVenda == 0
                                                                                             && x.EstoqueFinal > 0
                                                                                             || x.EntradaAquisicao > 0
                                                                                             || x.Perda > 0
                                                                                             || x.SaidaVenda > 0);


            // The query is materialized into a list before the Where, so each enumeration of the
            // result re-runs only the filter over that fixed list.
            return consultaLinqOrdenada;
        }
    }
}
