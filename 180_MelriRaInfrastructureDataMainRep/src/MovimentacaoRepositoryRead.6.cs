/*
 * Builds the medicine balance rows that a company checks before reporting, covering one date
 * range. The method loads each source collection into memory. It turns prescriptions, flagged
 * outgoing invoices and flagged purchase invoices into rows that share one shape. It then groups
 * those rows by medicine, ties each group to the company's active product record and its stock,
 * and sums entries, losses and sales. Stock quantities, plus the value from
 * getSaldoAnteriorMedicamento, set the initial stock from which the final stock is worked out.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        /// <summary>
        /// Every join and sum below runs in memory with LINQ to Objects over lists. Only the
        /// movement query is narrowed by the database. ToListEmptyWhenNull is used throughout, so
        /// each later step gets a list to enumerate.
        /// </summary>
        public IEnumerable<BalancoAquisicaoMedicamentoParaConferenciaItemDto> ObterItensBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa)
        {
            // LOAD COLLECTIONS
            var medicamentos = HelperIEnumerable.ToListEmptyWhenNull(
                GetCollection<ProdutoServicoEmpresa>()
                    .OfType<ProdutoEmpresa>()
                    .AsQueryable()
                    .AsEnumerable());

            // These are catalog medicines, not company product records. They supply the DCB code,
            // the name and the presentation for every row type.
            var collectionMedicamentos = HelperIEnumerable.ToListEmptyWhenNull(
                GetCollection<ProdutoServico>()
                    .OfType<Medicamento>()
                    .AsQueryable()
                    .AsEnumerable());

            // All prescriptions are loaded. They are narrowed only later, by joining them to the
            // in-range movements.
            var collectionReceitas = HelperIEnumerable.ToListEmptyWhenNull(
                GetCollection<Receita>()
                    .AsQueryable()
                    .AsEnumerable());

            // This is the only query narrowed by the database. It keeps movements whose emission
            // time falls between DataInicial and DataFinal. The upper bound goes through
            // ToFinalDia, while the lower bound is used as given.
            var collectionMovimentacoes = HelperIEnumerable.ToListEmptyWhenNull(
                Collection
                    .AsQueryable()
                    .Where(x => x.DataHoraEmissao >= pesquisaDto.DataInicial && x.DataHoraEmissao <= pesquisaDto.DataFinal.ToFinalDia())
                    .AsEnumerable());

            // Stocks are matched to company products through EstoqueReferencia in the final query.
            var collectionEstoques = HelperIEnumerable.ToListEmptyWhenNull(
                GetCollection<Estoque>()
                    .AsQueryable()
                    .AsEnumerable());

            // Quantities are summed per stock to give the stock part of the initial balance.
            var collectionEstoquesQuantidades = HelperIEnumerable.ToListEmptyWhenNull(
                GetCollection<EstoqueQuantidade>()
                    .AsQueryable()
                    .AsEnumerable());

            // Rows from sales made on a prescription. A movement counts only when its company id,
            // as a string, equals idEmpresa. A prescription counts only when its type is in
            // ConstantesPAF.LISTA_RECEITAS. Prescribed items are matched to catalog medicines by
            // comparing strings, and each item's QuantidadeVenda goes to SaidaVenda.
            var itensReceitas = HelperIEnumerable.ToListEmptyWhenNull(
                from movimentacao in collectionMovimentacoes
                where movimentacao.EmpresaReferencia.ToString() == idEmpresa
                join receita in collectionReceitas on movimentacao.Id equals receita.MovimentacaoReferencia
                where ConstantesPAF.LISTA_RECEITAS.Contains(receita.TipoReceita)
                from item in receita.ReceitaMedicamentos
                join medicamento in collectionMedicamentos on item.ProdutoServicoReferencia equals medicamento.Id.ToString()
                let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                select (dynamic)new
                {
                    // Each of the three row kinds puts exactly one quantity into its own column
                    // and leaves the others at zero. The cast to dynamic lets the three anonymous
                    // shapes be concatenated into one list.
                    IdMedicamento = medicamento.Id,
                    CodigoDcb = dcb?.Codigo,
                    DescricaoDcb = dcb?.Descricao,
                    NomeMedicamento = HelperString.RemoverCaracteresNaoImprimiveis(medicamento.Descricao),
                    ApresentacaoConcentracao = HelperString.ToStringEmptyWhenNull($"{medicamento.QuantidadeUnidadeFarmacotecnica} {medicamento.UnidadeFarmacotecnica.Descricao}"),
                    EntradaAquisicao = 0.00M,
                    Perda = 0.00M,
                    SaidaVenda = item.QuantidadeVenda,
                    EstoqueFinal = item.QuantidadeVenda
                });

            // Rows from outgoing electronic invoices whose ModalidadeFrete is true. Their item
            // quantity is booked as Perda. Here the join compares the product reference and the
            // catalog Id directly, with no string conversion.
            var itensSaidas = HelperIEnumerable.ToListEmptyWhenNull(
                from movimentacao in collectionMovimentacoes.OfType<NotaFiscalEletronicaSaida>()
                where movimentacao.ModalidadeFrete == true
                from item in movimentacao.Itens
                join medicamento in collectionMedicamentos on item.ProdutoServico.ProdutoServicoReferencia equals medicamento.Id
                let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                select (dynamic)new
                {
                    // EstoqueFinal is set here for symmetry. The final query recomputes it from
                    // the summed columns.
                    IdMedicamento = medicamento.Id,
                    CodigoDcb = dcb?.Codigo,
                    DescricaoDcb = dcb?.Descricao,
                    NomeMedicamento = HelperString.RemoverCaracteresNaoImprimiveis(medicamento.Descricao),
                    ApresentacaoConcentracao = HelperString.ToStringEmptyWhenNull($"{medicamento.QuantidadeUnidadeFarmacotecnica} {medicamento.UnidadeFarmacotecnica.Descricao}"),
                    EntradaAquisicao = 0.00M,
                    Perda = item.Quantidade,
                    SaidaVenda = 0.00M,
                    EstoqueFinal = item.Quantidade
                });

            // Rows from purchase invoices whose ModalidadeFrete is true. Their item quantity is
            // booked as EntradaAquisicao.
            var itensCompras = HelperIEnumerable.ToListEmptyWhenNull(
                from movimentacao in collectionMovimentacoes.OfType<NotaFiscalCompra>()
                where movimentacao.ModalidadeFrete == true
                from item in movimentacao.Itens
                join medicamento in collectionMedicamentos on item.ProdutoServico.ProdutoServicoReferencia equals medicamento.Id
                let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                select (dynamic)new
                {
                    // Same fields as the other two row kinds, so the grouped rows read alike.
                    IdMedicamento = medicamento.Id,
                    CodigoDcb = dcb?.Codigo,
                    DescricaoDcb = dcb?.Descricao,
                    NomeMedicamento = HelperString.RemoverCaracteresNaoImprimiveis(medicamento.Descricao),
                    ApresentacaoConcentracao = HelperString.ToStringEmptyWhenNull($"{medicamento.QuantidadeUnidadeFarmacotecnica} {medicamento.UnidadeFarmacotecnica.Descricao}"),
                    EntradaAquisicao = item.Quantidade,
                    Perda = 0.00M,
                    SaidaVenda = 0.00M,
                    EstoqueFinal = item.Quantidade
                });

            // Prescription rows come first, then outgoing rows, then purchase rows. In each group
            // the first row, and so its descriptive text, comes from the earliest of these sources
            // present.
            var itensMedicamentosParaPesquisa = HelperIEnumerable.ToListEmptyWhenNull(
                itensReceitas
                    .Concat(itensSaidas)
                    .Concat(itensCompras));

            // The group key is dynamic, so it is compared as object against the product reference.
            // The sums cast each value to decimal because the rows are dynamic. A medicine reaches
            // the result only if the company has an active product for it that links to an
            // existing stock.
            var ret = HelperIEnumerable.ToListEmptyWhenNull(
            from item in itensMedicamentosParaPesquisa
            group item by item.IdMedicamento
            into itemAgrupado
            let itemBalanco = itemAgrupado.FirstOrDefault()
            join medicamentoEmpresa in medicamentos on itemAgrupado.Key equals (object)medicamentoEmpresa.ProdutoServicoReferencia
            where medicamentoEmpresa.Status == SituacaoCadastro.Ativo
                && medicamentoEmpresa.EmpresaReferencia.ToString() == idEmpresa
            join estoque in collectionEstoques on medicamentoEmpresa.EstoqueReferencia equals estoque.Id
            let entradaAquisicao = itemAgrupado.Sum(i => (decimal)i.EntradaAquisicao)
            let perda = itemAgrupado.Sum(i => (decimal)i.Perda)
            let saidaVenda = itemAgrupado.Sum(i => (decimal)i.SaidaVenda)
            let estoqueInicial = collectionEstoquesQuantidades
                .Where(estoqueQuantidade => estoqueQuantidade.EstoqueReferencia == estoque.Id)
                .Sum(estoqueQuantidade => estoqueQuantidade.Quantidade)
            let saldoMesAnteior = getSaldoAnteriorMedicamento(medicamentoEmpresa.ProdutoServicoReferencia, itemAgrupado)
            let quantidadeInicial = estoqueInicial + saldoMesAnteior
            select new BalancoAquisicaoMedicamentoParaConferenciaItemDto
            {
                // Descriptive fields come from the group's first row. Example: an initial stock of
                // 10 with 5 acquired, 3 sold and 1 lost gives EstoqueFinal = 10 + 5 − (3 + 1) =
                // 11.
                CodigoDcb = itemBalanco.CodigoDcb,
                DescricaoDcb = itemBalanco.DescricaoDcb,
                NomeMedicamento = itemBalanco.NomeMedicamento,
                ApresentacaoConcentracao = itemBalanco.ApresentacaoConcentracao,
                EntradaAquisicao = entradaAquisicao,
                Perda = perda,
                SaidaVenda = saidaVenda,
                EstoqueInicial = quantidadeInicial,
                EstoqueFinal = quantidadeInicial + entradaAquisicao - (saidaVenda + perda)
            }
            );

            // A row is kept when it has any entry, loss or sale. A row with no movement is kept
            // only if its final stock is above zero. This Where is deferred, so the filter runs
            // over the already built list when the caller enumerates it.
            return ret.Where(x => (x.EntradaAquisicao == 0 && x.Perda == 0 && x.SaidaVenda == 0 && x.EstoqueFinal > 0)
                || x.EntradaAquisicao > 0
                || x.Perda > 0
                || x.SaidaVenda > 0);

        }



    }
}
