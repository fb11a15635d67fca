/*
 * Builds the data behind the output-side reports: quote and pre-sale counts per status, payment
 * totals per payment kind, future-delivery listings, sales per state, CFOP summaries,
 * future-delivery stock balances, cashback-linked movements and several per-period document lists.
 * Each method chains specification filters, runs one query through ObterTodosComExpressionAsync or
 * ObterTodosAsync with a projection, and shapes the returned rows in memory with LINQ grouping,
 * sums and counts. The variants ending in PorUsuarioLogado add VendedorSpecification keyed by the
 * id read from usuarioIdentity.Usuario.Usuario. No fields are read or written here, so the methods
 * share no state and can be called in any order.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.CadastrosGerais;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.ReportProjection.LivroCaixa;
using MelriRa.Application.Core.Specifications.CadastrosModulo;
using MelriRa.Application.Core.Specifications.DomainServiceInterfaces.CadastrosModulo;
using MelriRa.Application.Core.Specifications.MovimentacoesModulo;
using MelriRa.Application.Core.Specifications.MovimentacoesModulo.ItemSaidaProduto;
using MelriRa.Application.Core.Specifications.MovimentacoesModulo.Relatorios;
using MelriRa.Application.Core.Specifications.RelatoriosModulo;
using MelriRa.Application.Main.Dto.Cadastros.CadastrosGerais;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.MovimentacoesGeral;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Application.Main.Services.AuxiliaresModulo.HelpersAuxiliar;
using MelriRa.Application.Main.Services.MovimentacoesModulo;
using MelriRa.Domain.Core.Repositories;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao.Specifications;
using MelriRa.Domain.Main.Aggregates.EmpresaAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamentos;
using MelriRa.Domain.Main.Aggregates.InventariosAgg.Inventarios;
using MelriRa.Domain.Main.Aggregates.InventariosAgg.Inventarios.ItensInventarios;
using MelriRa.Domain.Main.Aggregates.LancamentosNotaConsumidorsAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Specifications;
using MelriRa.Infrastructure.Crosscutting.Analysis;
using MelriRa.Infrastructure.Crosscutting.Configuration;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LogsAcesso;
using MelriRa.Infrastructure.Crosscutting.Model;
using MoreLinq;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Services.AuxiliaresModulo.LancamentoMercadoriaServicePreComandaServiceSpace;
using MelriRa.Application.Main.Services.MovimentacoesModulo.SaidasModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.SaidasAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.SaidasAgg.PreComandaAgg;
using EnumExtensions = MelriRa.Infrastructure.Crosscutting.Helper.EnumExtensions;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Counts quotes per status for the filter's period and situation, with
        /// PossuiStatusSpecification(true) added to the chain; the result is one row per distinct
        /// status.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto>> OrcamentosAnaliticoPorVendedor(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro,
            IUsuarioIdentity usuarioIdentity)
        {
            // The period is passed both to the base specification and to
            // SaidaEntreDatasSpecification, so both filters take their bounds from the same
            // DataInicial and DataFinal.
            var result = await
                SaidaSpecification
                .TodosOsOrcamentosPorPeriodoESituacao(filtro.SituacaoFiltro,
                    filtro.DataInicial,
                    filtro.DataFinal)
                .PossuiStatusSpecification(true)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                .ObterTodosComExpressionAsync(
                    CursorSaidaRelatorioProjection
                        .ParaDocumentoAuxiliarPeriodoMovimentacoesDto(),
                    x => x.VendedorUsuarioLogado,
                    x => x.OperacaoFiscal,
                    x => x.EmpresaOperacao,
                    x => x.Cancelamento);

            // Status is grouped case-insensitively, so rows with "Aberto", "ABERTO" and "Fechado"
            // give two entries, Aberto with 2 and Fechado with 1; each key keeps the spelling of
            // the first row met in its group. The result is a deferred query that is evaluated
            // when the caller enumerates it.
            return result
                .GroupBy(x => x.Status, StringComparer.OrdinalIgnoreCase)
                .Select(s => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto
                {
                    Situacao = s.Key,
                    Quantidade = s.Count()
                });
        }

        /// <summary>
        /// Same per-status quote count, narrowed by VendedorSpecification to the logged user's id;
        /// PossuiStatusSpecification is not part of this chain.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto>>
            OrcamentosAnaliticoPorVendedorPorUsuarioLogado(DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro,
            IUsuarioIdentity usuarioIdentity)
        {
            // usuarioIdentity.Usuario.Usuario must be non-null, because its Id is read while the
            // specification chain is built, before the query runs.
            var result = await
                SaidaSpecification
                    .TodosOsOrcamentosPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .VendedorSpecification(
                        usuarioIdentity.Usuario.Usuario.Id)
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .ParaDocumentoAuxiliarPeriodoMovimentacoesDto(),
                        x => x.VendedorUsuarioLogado,
                        x => x.OperacaoFiscal,
                        x => x.EmpresaOperacao,
                        x => x.Cancelamento);

            // Same case-insensitive grouping as the quote count above, so status spellings that
            // differ only in case merge into one row.
            return result
                .GroupBy(x => x.Status, StringComparer.OrdinalIgnoreCase)
                .Select(s => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto
                {
                    Situacao = s.Key,
                    Quantidade = s.Count()
                });
        }

        /// <summary>
        /// Counts pre-sales per status for the period, using TodasPreVendasPorPeriodoESituacao as
        /// the base filter and no seller restriction.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto>>
            PreVendaAnaliticoPorVendedor(DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro,
            IUsuarioIdentity usuarioIdentity)
        {
            // The trailing paths VendedorUsuarioLogado, OperacaoFiscal, EmpresaOperacao and
            // Cancelamento go along with the projection, as in the quote counts.
            var result = await
                SaidaSpecification
                    .TodasPreVendasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ObterTodosComExpressionAsync(CursorSaidaRelatorioProjection
                            .ParaDocumentoAuxiliarPeriodoMovimentacoesDto(),
                        x => x.VendedorUsuarioLogado,
                        x => x.OperacaoFiscal,
                        x => x.EmpresaOperacao,
                        x => x.Cancelamento);

            // Statuses that differ only in case fall into the same group here.
            return result
                .GroupBy(x => x.Status, StringComparer.OrdinalIgnoreCase)
                .Select(s => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto
                {
                    Situacao = s.Key,
                    Quantidade = s.Count()
                });
        }

        /// <summary>
        /// Pre-sale count per status restricted to the logged user's id through
        /// VendedorSpecification.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto>
        > PreVendaAnaliticoPorVendedorPorUsuarioLogado(DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro,
            IUsuarioIdentity usuarioIdentity)
        {
            // Reads usuarioIdentity.Usuario.Usuario.Id while building the chain, so a null user
            // fails before any query is sent.
            var result = await
                SaidaSpecification
                    .TodasPreVendasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .VendedorSpecification(
                        usuarioIdentity.Usuario.Usuario.Id)
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                        .ParaDocumentoAuxiliarPeriodoMovimentacoesDto(),
                        x => x.VendedorUsuarioLogado,
                        x => x.OperacaoFiscal,
                        x => x.EmpresaOperacao,
                        x => x.Cancelamento);

            // Grouping on an anonymous type holding Status compares the string with default
            // case-sensitive equality, so "Aberto" and "ABERTO" give two rows here, unlike the
            // sibling count methods.
            return result
                .GroupBy(x => new { x.Status })
                .Select(s => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto
                {
                    Situacao = s.Key.Status,
                    Quantidade = s.Count()
                });
        }
        /// <summary>
        /// Totals the payment installments of non-invoiced outputs in the period per payment kind
        /// description.
        /// </summary>
        public async Task<
            IEnumerable<DocumentosAuxiliaresPorPeriodoResumoPagamentosDto>
            > OrcamentosResumoPagamentos(DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            // The last two paths passed after the projection reach PagamentoRecebimento and each
            // installment's EspeciePagamento, which is the data the grouping below reads.
            var movimentacoes = await
                SaidaSpecification
                .TodasSaidasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ApenasNaoFaturadosSpecification()
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsParaDocumentoAuxiliarPeriodoMovimentacaoDto(),
                        x => x.EmpresaOperacao,
                        x => x.OperacaoFiscal,
                        x => x.PagamentoRecebimento,
                        x => x.PagamentoRecebimento.Parcelas.Select(p => p.EspeciePagamento));


            // Every installment of every document is flattened and grouped by
            // EspeciePagamento.Descricao: installments Dinheiro 50, Cartão 30 and Dinheiro 20
            // across two documents give Dinheiro 70 and Cartão 30. A document whose
            // PagamentoRecebimento or installment list is null would throw at this step.
            var result = movimentacoes
                .SelectMany(x => x.PagamentoRecebimento.Parcelas)
                .GroupBy(x => x.EspeciePagamento.Descricao)
                .Select(g => new DocumentosAuxiliaresPorPeriodoResumoPagamentosDto()
                {
                    Descricao = g.Key,
                    Total = g.Sum(x => x.Valor)
                });

            // Returned as a deferred LINQ query, so the grouping runs again on each enumeration by
            // the caller.
            return result;
        }

        /// <summary>
        /// Same installment totals per payment kind, with VendedorSpecification narrowing the
        /// documents to the logged user's id before ApenasNaoFaturadosSpecification.
        /// </summary>
        public async Task<
            IEnumerable<DocumentosAuxiliaresPorPeriodoResumoPagamentosDto>>
            OrcamentosResumoPagamentosPorUsuarioLogado(DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacoes = await
                SaidaSpecification
                    .TodasSaidasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .VendedorSpecification(
                        usuarioIdentity.Usuario.Usuario.Id)
                    .ApenasNaoFaturadosSpecification()
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                        .AsParaDocumentoAuxiliarPeriodoMovimentacaoDto(),
                        x => x.EmpresaOperacao,
                        x => x.OperacaoFiscal,
                        x => x.PagamentoRecebimento,
                        x => x.PagamentoRecebimento.Parcelas.Select(p => p.EspeciePagamento));


            // Grouping and sum match OrcamentosResumoPagamentos, so both reports agree on how
            // payment kinds are merged.
            var result = movimentacoes
                .SelectMany(x => x.PagamentoRecebimento.Parcelas)
                .GroupBy(x => x.EspeciePagamento.Descricao)
                .Select(g => new DocumentosAuxiliaresPorPeriodoResumoPagamentosDto()
                {
                    Descricao = g.Key,
                    Total = g.Sum(x => x.Valor)
                });

            return result;
        }

        /// <summary>
        /// Installment totals per payment kind, with pre-sales in the period as the base set
        /// instead of all outputs.
        /// </summary>
        public async Task<IEnumerable<DocumentosAuxiliaresPorPeriodoResumoPagamentosDto>> PreVendaResumoPagamentos(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            // Non-invoiced pre-sales only; the trailing paths reach the installments and their
            // EspeciePagamento used by the grouping.
            var movimentacoes = await
                SaidaSpecification
                    .TodasPreVendasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ApenasNaoFaturadosSpecification()
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsParaDocumentoAuxiliarPeriodoMovimentacaoDto(),
                        x => x.EmpresaOperacao,
                        x => x.OperacaoFiscal,
                        x => x.PagamentoRecebimento,
                        x =>
                          x.PagamentoRecebimento.Parcelas.Select(p => p.EspeciePagamento));


            // Sums Valor per payment kind description; a kind that appears once yields its single
            // installment value.
            var result = movimentacoes
                .SelectMany(movimentacao => movimentacao.PagamentoRecebimento.Parcelas)
                .GroupBy(x => x.EspeciePagamento.Descricao)
                .Select(g => new DocumentosAuxiliaresPorPeriodoResumoPagamentosDto()
                {
                    Descricao = g.Key,
                    Total = g.Sum(x => x.Valor)
                });

            return result;
        }
        /// <summary>
        /// Pre-sale installment totals limited to the logged user's id through
        /// VendedorSpecification.
        /// </summary>
        public async Task<IEnumerable<DocumentosAuxiliaresPorPeriodoResumoPagamentosDto>> PreVendaResumoPagamentosPorUsuarioLogado(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacoes = await
                SaidaSpecification
                    .TodasPreVendasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .VendedorSpecification(
                        usuarioIdentity.Usuario.Usuario.Id)
                    .ApenasNaoFaturadosSpecification()
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsParaDocumentoAuxiliarPeriodoMovimentacaoDto(),
                        x => x.EmpresaOperacao,
                        x => x.OperacaoFiscal,
                        x => x.PagamentoRecebimento,
                        x =>
                            x.PagamentoRecebimento.Parcelas.Select(p => p.EspeciePagamento));


            // Same flatten, group and sum as the other payment summaries; grouping keys are
            // compared with default case-sensitive string equality.
            var result = movimentacoes
                .SelectMany(x => x.PagamentoRecebimento.Parcelas)
                .GroupBy(x => x.EspeciePagamento.Descricao)
                .Select(g => new DocumentosAuxiliaresPorPeriodoResumoPagamentosDto()
                {
                    Descricao = g.Key,
                    Total = g.Sum(x => x.Valor)
                });

            return result;
        }

        /// <summary>
        /// Lists pending future-delivery items for the filter, one DTO per operating company with
        /// that company's items nested in ItensEntregaFutura.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> ProdutosComEntregaFuturaPendente(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro, IUsuarioIdentity usuarioIdentity)
        {
            // The filter's person document, supplier document, product code, product description,
            // group and subgroup go into the specification, the period is added with
            // SaidaEntreDatasSpecification, and filtro.ToExpression() serves as the projection.
            var movimentacoes = await
                ItemSaidaProdutoEntregaFuturaSpecification
                    .ListarComSaidaEmpresaPessoaNotaProdutoServicoEntregaFutura(
                        filtro.NonDocumentoPessoa,
                        filtro.NonDocumentoFornecedor,
                        filtro.NonCodigoProduto,
                        filtro.NonDescricaoProduto,
                        filtro.CodigoGrupo,
                        filtro.CodigoSubGrupo
                    )
                        .SaidaEntreDatasSpecification(filtro.DataInicial, filtro.DataFinal)
                        .ObterTodosComExpressionAsync(filtro.ToExpression());

            // Each company group becomes one DTO: Transacao carries the company's
            // PessoaCidade.Nome and Status its Cidade, both null when PessoaEmpresaVisao is null.
            // Per item, person document and name come from the consumer note first and the
            // electronic invoice second, the document falling back to "N.info"; TipoDocumento is
            // "Nota de Consumidor" whenever NotaFiscalEletronica is null; NotaFiscal takes the
            // consumer note number, else the invoice number, else null. Supplier name and CPF/CNPJ
            // come from the first entry of the product's PagamentosRecebimentos.
            var result = movimentacoes.GroupBy(i => i.Saida.EmpresaOperacao)
                .Select(empresa => new DocumentoAuxiliarPeriodoMovimentacaoDto
                {
                    Transacao = empresa.Key.PessoaEmpresaVisao?.PessoaCidade.Nome,
                    Status = empresa.Key.PessoaEmpresaVisao?.PessoaCidade.Cidade,
                    ItensEntregaFutura = empresa.Select(entregaFutura => new EntregaFuturaPendentesFilterDto
                    {
                        DocumentoPessoa = entregaFutura.Saida.NotaConsumidor?.Pessoa?.Documento ?? entregaFutura.Saida.NotaFiscalEletronica?.Pessoa?.Documento ?? "N.info",
                        DataEmissao = entregaFutura.Saida.DataInclusao,
                        NomeFornecedor = entregaFutura.ProdutoServico.PagamentosRecebimentos.Select(f => f.Pessoa.Nome).FirstOrDefault(),
                        NomePessoa = entregaFutura.Saida.NotaConsumidor?.Pessoa?.Nome ?? entregaFutura.Saida.NotaFiscalEletronica?.Pessoa?.Nome,
                        ProdutoServicoCodigo = entregaFutura.ProdutoServicoEmpresa.Codigo.ToString(),
                        ProdutoServicoNome = entregaFutura.ProdutoServicoEmpresa.ProdutoServico.Nome,
                        Quantidade = entregaFutura.Quantidade,
                        Valor = entregaFutura.TotalFinal,
                        TipoDocumento = entregaFutura.Saida.NotaFiscalEletronica == null ? "Nota de Consumidor" : "Nota Fiscal Eletronica",
                        Emitente = entregaFutura.ProdutoServico.PagamentosRecebimentos
                            .FirstOrDefault(c => c.Pessoa.Nome == c.Pessoa.Nome)?.Pessoa.PessoaEmpresaVisao
                            .PessoaCidade.Nome.ToUpperOrNull(),
                        CpfCnpjEmisente = entregaFutura.ProdutoServico.PagamentosRecebimentos
                            .Select(c => c.Pessoa.PessoaEmpresaVisao.PessoaCidade.CnpjCpfFormatado).FirstOrDefault(),
                        NotaFiscal = entregaFutura.Saida.NotaConsumidor != null
                            ? entregaFutura.Saida.NotaConsumidor.Numero.ToString()
                            : entregaFutura.Saida.NotaFiscalEletronica?.Numero.ToString()
                    }).ToList()
                });

            return result;
        }



        #region Relatórios Auxiliares de Movimentação sem Estoque

        /// <summary>
        /// Merges product output lines from invoices and from quotes and totals them per product,
        /// state, person document and description.
        /// </summary>
        public async Task<IEnumerable<VendasPorUfDetalhadoDto>> VendasPorUf(
            FiltroVendasPorUfDto filtro)
        {
            // Holds both sources together so a single grouping covers invoice and quote lines
            // alike.
            var listaSaidasProdutosConsolidadas = new List<VendasPorUfDetalhadoDto>();

            // Invoice-side lines, built from the report filter with false as the second
            // constructor argument and projected by FiltroOperacaoDetalhado.
            var saidasProdutosEmNotaFiscal =
                await ItemSaidaProdutoSpecification
                    .BuscarPorFiltros(new
                        ItemSaidaProdutoSpecificationFiltro(filtro, false))
                    .ObterTodosComExpressionAsync(
                        CursorRelatorioItemSaidaProduto
                            .FiltroOperacaoDetalhado());

            // Quote-side lines, projected with the same FiltroOperacaoDetalhado so both lists
            // share one DTO shape and can be combined.
            var saidasProdutosEmOrcamentoFiscal =
                await ItemOrcamentoSpecification
                    .BuscarPorFiltrosSaidaProduto(
                        new ItemOrcamentoSpecificationFiltro(filtro))
                    .ObterTodosComExpressionAsync(
                        CursorRelatorioItemSaidaProduto
                            .FiltroOperacaoDetalhado());

            // Invoice lines go in first; order does not change the sums, but NomePessoa below is
            // taken from the first row of each group.
            listaSaidasProdutosConsolidadas
                .AddRange(saidasProdutosEmNotaFiscal);

            listaSaidasProdutosConsolidadas
                .AddRange(saidasProdutosEmOrcamentoFiscal);

            // Rows with equal Codigo, Uf, DocumentoPessoa and Descricao merge: quantities,
            // discounts, surcharges, sales and costs are summed, Preco is the plain average of the
            // rows' prices, and ValorLucro is total sales minus total cost. PercentualLucro is
            // profit over cost times 100, e.g. sales 150 and cost 100 give (150 - 100) / 100 * 100
            // = 50; when total cost is zero or less it is set to 100.
            var listaSaidasProdutosAgrupadas =
                listaSaidasProdutosConsolidadas
                    .GroupBy(
                        x => new
                        {
                            x.Codigo,
                            x.Uf,
                            x.DocumentoPessoa,
                            x.Descricao
                        }
                    )
                    .Select(g => new VendasPorUfDetalhadoDto
                    {
                        DocumentoPessoa = g.Key.DocumentoPessoa,
                        NomePessoa = g.FirstOrDefault().NomePessoa,
                        Uf = g.Key.Uf,
                        Codigo = g.Key.Codigo,
                        Descricao = g.Key.Descricao,
                        Quantidade = g.Sum(a => a.Quantidade),
                        Desconto = g.Sum(a => a.Desconto),
                        Acrescimo = g.Sum(a => a.Acrescimo),
                        Preco = g.Average(a => a.Preco),
                        VendaTotal = g.Sum(a => a.VendaTotal),
                        CustoTotal = g.Sum(a => a.CustoTotal),
                        ValorLucro = g.Sum(a => a.VendaTotal) - g.Sum(a => a.CustoTotal),
                        PercentualLucro =
                            g.Sum(a => a.CustoTotal) > decimal.Zero
                                ? (g.Sum(a => a.VendaTotal) - g.Sum(a => a.CustoTotal)) / g.Sum(a => a.CustoTotal) *
                                  100
                                : 100
                    });

            return listaSaidasProdutosAgrupadas;
        }
        #endregion

        #region Relatórios Auxiliares de Direcionadores

        /// <summary>
        /// Returns non-invoiced outputs of the period as DTOs, using the base projection combined
        /// with the filter's own expression through Union.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioOticaVendas(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            // Union merges the base projection with filtro.ToExpression(), so the extra fields
            // selected by the filter come back in the same DTOs.
            var saidas = await
                SaidaSpecification
                    .TodasSaidasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ApenasNaoFaturadosSpecification()
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsParaDocumentoAuxiliarPeriodoMovimentacaoDto()
                            .Union(filtro.ToExpression()));
            return saidas;
        }

        /// <summary>
        /// Non-invoiced outputs of the period projected with
        /// AsDocumentoAuxiliarPeriodoMovimentacaoDto, with no filter expression merged in.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioVendasHonorarios(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            var saidas = await
                   SaidaSpecification
                       .TodasSaidasPorPeriodoESituacao(
                           filtro.SituacaoFiltro,
                           filtro.DataInicial,
                           filtro.DataFinal)
                       .SaidaEntreDatasSpecification(
                           filtro.DataInicial,
                           filtro.DataFinal)
                       .ApenasNaoFaturadosSpecification()
                       .ObterTodosComExpressionAsync(CursorSaidaRelatorioProjection.AsDocumentoAuxiliarPeriodoMovimentacaoDto());

            return saidas;
        }

        /// <summary>
        /// Service-order documents in the period and situation, projected with
        /// AsRelatorioDocumentosOsNoPeriodoDto merged with the filter's expression.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>>
            RelatorioDocumentosOsNoPeriodo(
                DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            // DocumentosOsNoPeriodoSpecification takes the period itself, so no separate
            // SaidaEntreDatasSpecification is chained here.
            var movimentacoes = await
                SaidaSpecification
                    .DocumentosOsNoPeriodoSpecification(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsRelatorioDocumentosOsNoPeriodoDto()
                            .Union(filtro.ToExpression()));

            return movimentacoes;
        }

        /// <summary>
        /// Runs the same service-order query and projection as RelatorioDocumentosOsNoPeriodo, so
        /// any narrowing comes from filtro.ToExpression().
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioDocumentosOsSemPeca(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            var movimentacoes = await
                SaidaSpecification
                    .DocumentosOsNoPeriodoSpecification(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsRelatorioDocumentosOsNoPeriodoDto()
                            .Union(filtro.ToExpression()));

            return movimentacoes;
        }

        /// <summary>
        /// Non-invoiced outputs of the period with the base projection only; the filter contributes
        /// its situation and dates but no expression.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioComandaMesa(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            var saidas = await
                       SaidaSpecification
                           .TodasSaidasPorPeriodoESituacao(
                               filtro.SituacaoFiltro,
                               filtro.DataInicial,
                               filtro.DataFinal)
                           .SaidaEntreDatasSpecification(
                               filtro.DataInicial,
                               filtro.DataFinal)
                           .ApenasNaoFaturadosSpecification()
                           .ObterTodosComExpressionAsync(CursorSaidaRelatorioProjection.AsParaDocumentoAuxiliarPeriodoMovimentacaoDto());

            return saidas;
        }

        /// <summary>
        /// Pre-sale documents of the period that are not invoiced, still open and not converted
        /// into a pre-sale, projected for the pending-quotes report.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>>
            RelatorioOrcamentosPendenteVenda(
                DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            // The three Apenas specifications narrow the set step by step; removing one would
            // bring back invoiced, closed or converted documents.
            var saidas = await
                SaidaSpecification
                    .TodasPreVendasPorPeriodoESituacao(
                        filtro.SituacaoFiltro,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .SaidaEntreDatasSpecification(
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ApenasNaoFaturadosSpecification()
                    .ApenasOrcamentosAbertosSpecification()
                    .ApenasNaoConvertidosEmPreVendaSpecification()
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsRelatorioOrcamentosPendentesVendaDto()
                            .Union(filtro.ToExpression()));

            return saidas;
        }

        /// <summary>
        /// Summarises output item lines per CFOP for the period, over one chosen CFOP or every
        /// output operation's CFOP.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>>
            RelatorioResumoVendasPorCfop(
                DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            // Passed as false into AsParaRelatorioResumoPorCfop below.
            var totalizarQuantidade = false;

            // Loads only Id, Nome and Cfop of the output fiscal operations, since only the CFOP
            // codes are used.
            var operacoesFiscaisVendas = await
                OperacaoFiscalSpecification
                     .OperacoesFiscaisSaida()
                    .Somente(x => x.Id, x => x.Nome, x => x.Cfop)
                    .ObterTodosAsync();

            // CFOP codes handed to the item query; it holds either all output codes or the single
            // code taken from the filter.
            var cfops = new List<int>();

            // When NonFiltersText reports true for ValorFiltro, every output operation's CFOP is
            // used, sorted ascending; otherwise only the value parsed with ToInt, so a ValorFiltro
            // of "5405" gives a one-element list.
            if (filtro.ValorFiltro.NonFiltersText(StringComparison.OrdinalIgnoreCase))
            {
                cfops.AddRange(operacoesFiscaisVendas
                    .Select(f => f.Cfop.Codigo));

                // Sort keeps the codes in ascending order; duplicates from operations sharing a
                // CFOP stay in the list.
                cfops.Sort();
            }
            else
            {
                cfops.Add(filtro.ValorFiltro.ToInt());
            }

            // The item query receives the period, the filter's TipoDocumentoFiltro as the date
            // type, and the CFOP list, and projects straight to the summary DTO.
            var todosMovimentos = await
                ItemDocumentoFiscalProdutoSpecification
                    .FiltrarItemSaidaPorPeriodoCfops(new FiltroItemSaidaPorPeriodoCfopsParameter
                    {
                        DataInicialFiltro = filtro.DataInicial,
                        DataFinalFiltro = filtro.DataFinal,
                        TipoDataFiltro = filtro.TipoDocumentoFiltro,
                        Cfops = cfops
                    })
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsParaRelatorioResumoPorCfop(totalizarQuantidade));

            return todosMovimentos;
        }

        /// <summary>
        /// CFOP summary that also sets IncluirDataSaidaPratica on the item query, otherwise built
        /// like RelatorioResumoVendasPorCfop.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>>
            RelatorioVendasPorCfopFornecedor(
                DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            var totalizarQuantidade = false;
            // Only Id, Nome and Cfop are fetched from the output fiscal operations, as the codes
            // are all that is read.
            var operacoesFiscaisVendas =
                await OperacaoFiscalSpecification.OperacoesFiscaisSaida()
                    .Somente(x => x.Id, x => x.Nome, x => x.Cfop)
                    .ObterTodosAsync();

            var cfops = new List<int>();

            // Uses the NonFiltersText overload without a comparison argument, then falls back to
            // the single parsed code as in the other CFOP reports.
            if (filtro.ValorFiltro.NonFiltersText())
            {
                cfops.AddRange(operacoesFiscaisVendas
                    .Select(f => f.Cfop.Codigo));

                cfops.Sort();
            }
            else
            {
                cfops.Add(filtro.ValorFiltro.ToInt());
            }

            // IncluirDataSaidaPratica = true is the one parameter that differs from the plain CFOP
            // summary query.
            var todosMovimentos = await
                ItemDocumentoFiscalProdutoSpecification
                    .FiltrarItemSaidaPorPeriodoCfops(new FiltroItemSaidaPorPeriodoCfopsParameter
                    {
                        DataInicialFiltro = filtro.DataInicial,
                        DataFinalFiltro = filtro.DataFinal,
                        TipoDataFiltro = filtro.TipoDocumentoFiltro,
                        IncluirDataSaidaPratica = true,
                        Cfops = cfops
                    })
                .ObterTodosComExpressionAsync(
                    CursorSaidaRelatorioProjection
                        .AsParaRelatorioResumoPorCfop(totalizarQuantidade));

            return todosMovimentos;
        }

        /// <summary>
        /// CFOP summary overload that forwards produtoFiltro to AsParaRelatorioResumoPorCfop along
        /// with the same CFOP selection.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>>
            RelatorioResumoVendasPorCfop(
                DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro,
                ObjectId produtoFiltro)
        {
            var totalizarQuantidade = false;
            var operacoesFiscaisVendas =
                await OperacaoFiscalSpecification.OperacoesFiscaisSaida()
                    .Somente(x => x.Id, x => x.Nome, x => x.Cfop)
                    .ObterTodosAsync();

            var cfops = new List<int>();

            // Same CFOP choice as the other overload: every output code sorted, or just the parsed
            // ValorFiltro.
            if (filtro.ValorFiltro.NonFiltersText())
            {
                cfops.AddRange(operacoesFiscaisVendas
                    .Select(f => f.Cfop.Codigo));

                cfops.Sort();
            }
            else
            {
                cfops.Add(filtro.ValorFiltro.ToInt());
            }

            // The product id is given only to the projection, not to
            // FiltrarItemSaidaPorPeriodoCfops, so the item query itself is the same as in the
            // other overload.
            var todosMovimentos = await
                ItemDocumentoFiscalProdutoSpecification
                    .FiltrarItemSaidaPorPeriodoCfops(new FiltroItemSaidaPorPeriodoCfopsParameter
                    {
                        DataInicialFiltro = filtro.DataInicial,
                        DataFinalFiltro = filtro.DataFinal,
                        TipoDataFiltro = filtro.TipoDocumentoFiltro,
                        Cfops = cfops,
                    })
                    .ObterTodosComExpressionAsync(
                        CursorSaidaRelatorioProjection
                            .AsParaRelatorioResumoPorCfop(totalizarQuantidade,produtoFiltro));

            return todosMovimentos;
        }

        /// <summary>
        /// Non-invoiced outputs of the period with the base projection merged with the filter's
        /// expression.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioVendasReboquesPorPeriodo(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            var saidas = await
                       SaidaSpecification
                           .TodasSaidasPorPeriodoESituacao(
                               filtro.SituacaoFiltro,
                               filtro.DataInicial,
                               filtro.DataFinal)
                           .SaidaEntreDatasSpecification(
                               filtro.DataInicial,
                               filtro.DataFinal)
                           .ApenasNaoFaturadosSpecification()
                           .ObterTodosComExpressionAsync(CursorSaidaRelatorioProjection.AsParaDocumentoAuxiliarPeriodoMovimentacaoDto()
                               .Union(filtro.ToExpression()));

            return saidas;
        }

        /// <summary>
        /// Non-invoiced outputs of the period, optionally kept only when their additional values
        /// mention a vehicle plate or a mileage.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioResumoVendasTransportadora(
            DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro, bool relatorioPlacaVeiculo,
            bool relatorioQuilometragem)
        {
            // Query and projection match RelatorioVendasReboquesPorPeriodo; the flag filtering
            // happens afterwards in memory.
            var saidas = await
                       SaidaSpecification
                           .TodasSaidasPorPeriodoESituacao(
                               filtro.SituacaoFiltro,
                               filtro.DataInicial,
                               filtro.DataFinal)
                           .SaidaEntreDatasSpecification(
                               filtro.DataInicial,
                               filtro.DataFinal)
                           .ApenasNaoFaturadosSpecification()
                            .ObterTodosComExpressionAsync(CursorSaidaRelatorioProjection.AsParaDocumentoAuxiliarPeriodoMovimentacaoDto()
                                .Union(filtro.ToExpression()));

            // Collects the outputs that pass the flag checks below, in query order.
            var saidasFiltradas = new List<DocumentoAuxiliarPeriodoMovimentacaoDto>();

            foreach (var saida in saidas)
            {
                // Outputs without ListaValoresAdicionaisMovimentacao are dropped even when both
                // flags are false.
                if (saida.ListaValoresAdicionaisMovimentacao == null)
                    continue;

                // With the plate flag set, an output is kept when any additional value contains
                // "Placa", matched case-sensitively.
                if (relatorioPlacaVeiculo)
                {
                    var placa = saida.ListaValoresAdicionaisMovimentacao
                        .Where(x => x.Contains("Placa")).Select(x => x);

                    if (placa.Any())
                    {
                        saidasFiltradas.Add(saida);
                    }
                }

                // With the mileage flag set, an output is kept when any additional value contains
                // "Quilometragem".
                if (relatorioQuilometragem)
                {
                    var placa = saida.ListaValoresAdicionaisMovimentacao
                        .Where(x => x.Contains("Quilometragem")).Select(x => x);

                    if (placa.Any())
                    {
                        saidasFiltradas.Add(saida);
                    }
                }

                // With both flags false, every output that has an additional-values list is kept.
                if (!relatorioPlacaVeiculo && !relatorioQuilometragem)
                {
                    saidasFiltradas.Add(saida);
                }
            }

            return saidasFiltradas;
        }

        /// <summary>
        /// Lists stock per deposit for products found by barcode, deposit, product code or
        /// description, one DTO per product name.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioProdutosEnderecoProduto(
            FiltroProdutosEnderecoDto filtro)
        {
            // CodigoProduto goes through ToInt before reaching the specification; each row keeps
            // only product name, deposit name and stock.
            var enderecosPorProduto =
                await EstoqueMovimentacaoSpecification.ListarEnderecosPorProduto(new EnderecoMovimentacaoParameter
                {
                    CodigoBarra = filtro.ValorFiltro,
                    DepositoReferencia = filtro.FiltroDepositoReferencia,
                    CodigoProdutoServico = filtro.CodigoProduto.ToInt(),
                    Descricao = filtro.DescricaoProduto
                })
                    .ObterTodosComExpressionAsync(
                        x => new
                        {
                            Produto = x.ProdutoServicoEmpresa.ProdutoServico.Nome,
                            Deposito = x.Deposito.Nome,
                            x.Estoque
                        },
                        x => x.ProdutoServicoEmpresa.ProdutoServico);

            // Rows are grouped by product name, so two products with the same name share one DTO.
            // Transacao holds the name, Status the number of deposit rows as text, and the nested
            // list is ordered by stock, largest first: stocks 5, 12 and 0 come out as 12, 5, 0.
            var result = enderecosPorProduto.GroupBy(x => x.Produto)
                .Select(g => new DocumentoAuxiliarPeriodoMovimentacaoDto
                {
                    Transacao = g.Key,
                    Status = g.Count().ToString(),
                    ItensProdutosEnderecos = g
                        .OrderByDescending(x => x.Estoque)
                        .Select(p => new ProdutosEnderecoPorProdutoDto()
                        {
                            DepositoNome = p.Deposito,
                            EstoqueAtual = p.Estoque
                        }).ToList()
                });

            return result;
        }

        /// <summary>
        /// Loads item lines matching the filter and group reference, projected for the
        /// profit-by-group report, and hands them to
        /// GerarListaEntregaFuturaPendenteAgrupadaPorEmpresaOperacao.
        /// </summary>
        public async Task<
            IEnumerable<ItemDocumentoAuxiliarPorPeriodoDto>>
            RelatorioLucroGrupoFiltro(
                DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro,
                string grupoReferencia,
                bool somarQuantidadeProdutoComoCritario = false)
        {
            // groupKey stays null and is passed unchanged to the grouping helper.
            string groupKey = default(string);

            // ItemDocumentoAuxiliarPeriodoFilterSpecification combines the report filter with
            // grupoReferencia into a single specification.
            var saidas = await
                ItemDocumentoFiscalProdutoSpecification
                    .BuscarPorFiltro(new ItemDocumentoAuxiliarPeriodoFilterSpecification(filtro, grupoReferencia))
                    .ObterTodosComExpressionAsync(CursorRelatorioItemSaidaProduto
                        .AsRelatorioLucroGrupo());

            // somarQuantidadeProdutoComoCritario is forwarded as given, false by default.
            return GerarListaEntregaFuturaPendenteAgrupadaPorEmpresaOperacao(saidas, somarQuantidadeProdutoComoCritario,
                groupKey);
        }


        /// <summary>
        /// Computes, per product, the quantity sold on electronic invoices with the given CFOPs
        /// minus the quantity returned against those invoices, then keeps only products whose
        /// subgroup belongs to grupoReferencia.
        /// </summary>
        public async Task<IEnumerable<SaldoEstoqueEntregaFuturaDto>> RelatorioEstoquePorEntregaFutura(
            List<int> cfops,
            string grupoReferencia,
            string produtoServicoEmpresaReferencia,
            IUsuarioIdentity usuarioIdentity,
            bool filtrarPorDataEmissao = false, DateTime dataEmissaoInicial = default(DateTime),
            DateTime dataEmissaoFinal = default(DateTime), int codigoNaturezaOperacao = 0,
            int codigoSituacaoCobertura = 2)
        {
            // With a null or empty reference produtoFiltro stays ObjectId.Empty, and the Where on
            // itensVenda then keeps every product.
            var produtoFiltro = ObjectId.Empty;
            if (!string.IsNullOrEmpty(produtoServicoEmpresaReferencia))
                ObjectId.TryParse(produtoServicoEmpresaReferencia, out produtoFiltro);

            // The specification already takes the cover situation, CFOPs, product reference,
            // optional emission-date range and nature code; Active() narrows it further before all
            // items load.
            var todosOsSaidasProdutos = await
                ItemDocumentoFiscalProdutoSpecification
                    .ListarSaidasProdutosCfopGrupoProdutoEmpresaDevolucaoFaturamentoNaoCancelado(
                        codigoSituacaoCobertura,
                        cfops, produtoServicoEmpresaReferencia,
                        filtrarPorDataEmissao,
                        dataEmissaoInicial, dataEmissaoFinal,
                        codigoNaturezaOperacao)
                    .Active()
                    .ObterTodosAsync();

            // Ids of the sale invoices themselves, used later so a sale is never counted as its
            // own return.
            var idsVendas = new HashSet<ObjectId>();
            // Maps an invoice access key to the products sold on it and the invoice of each; the
            // keys drive the return lookups below.
            var vendaPorProdutoDaRemessa = new Dictionary<string, Dictionary<ObjectId, NotaFiscalEletronicaSaida>>();
            // Running quantity per product reference, increased by sales and decreased by returns.
            var quantidadePorProduto = new Dictionary<ObjectId, decimal>();

            // Drops cancelled items and items whose CFOP is not in the list; a missing operation
            // or CFOP counts as code 0, kept only if 0 is in cfops.
            var itensVenda = todosOsSaidasProdutos
                .Where(i => !i.Cancelado && cfops.Contains(i.OperacaoFiscal?.Cfop?.Codigo ?? 0))
                .Where(i => produtoFiltro == ObjectId.Empty || i.ProdutoServicoEmpresaReferencia.Equals(produtoFiltro));

            foreach (var item in itensVenda)
            {
                // Only items whose operation moves stock or finance count towards the balance.
                if (item.OperacaoFiscal.MovimentaEstoque || item.OperacaoFiscal.MovimentaFinanceiro)
                {
                    // Items whose output is not a NotaFiscalEletronicaSaida, or that have no
                    // access key, are skipped, since returns are found by access key.
                    var venda = item.Saida as NotaFiscalEletronicaSaida;
                    if (venda == null || string.IsNullOrEmpty(item.ChaveDeAcesso))
                        continue;

                    idsVendas.Add(venda.Id);

                    Dictionary<ObjectId, NotaFiscalEletronicaSaida> produtosDaVenda;
                    // Creates the per-invoice product map on the first item carrying a given
                    // access key.
                    if (!vendaPorProdutoDaRemessa.TryGetValue(item.ChaveDeAcesso, out produtosDaVenda))
                    {
                        produtosDaVenda = new Dictionary<ObjectId, NotaFiscalEletronicaSaida>();
                        vendaPorProdutoDaRemessa.Add(item.ChaveDeAcesso, produtosDaVenda);
                    }

                    // A later item for the same product on the same invoice overwrites the entry
                    // with the same invoice, so the map holds one entry per product.
                    produtosDaVenda[item.ProdutoServicoEmpresaReferencia] = venda;

                    // TryGetValue leaves quantidade at 0 for a new product, so quantities add up:
                    // lines of 6 and 4 for one product give 10.
                    decimal quantidade;
                    quantidadePorProduto.TryGetValue(item.ProdutoServicoEmpresaReferencia, out quantidade);
                    quantidadePorProduto[item.ProdutoServicoEmpresaReferencia] = quantidade + item.Quantidade;
                }
            }

            // Keys are copied with ToList before the loop, and one query per distinct access key
            // fetches the returns that reference it.
            foreach (var chaveDeAcesso in vendaPorProdutoDaRemessa.Keys.ToList())
            {
                var devolucoes = await SaidaSpecification
                    .ListarDevolucaoPorChaveReferencia(chaveDeAcesso)
                    .ObterTodosAsync();

                // Only electronic invoices that are not one of the sales collected above are
                // treated as returns.
                foreach (var devolucao in devolucoes
                    .OfType<NotaFiscalEletronica>()
                    .Where(x => !idsVendas.Contains(x.Id)))
                {
                    foreach (var item in devolucao.ItensBase.OfType<IItemDocumentoFiscalProduto>())
                    {
                        // Return lines for products not sold on any collected invoice are ignored;
                        // every product that passes has an entry in quantidadePorProduto, so the
                        // subtraction never meets a missing key.
                        if (!vendaPorProdutoDaRemessa.Keys.Any(c => vendaPorProdutoDaRemessa[c].ContainsKey(item.ProdutoServicoEmpresaReferencia)))
                            continue;

                        // Subtracts the returned quantity: 10 sold and 3 returned leave 7; the
                        // balance can go negative if returns exceed sales.
                        quantidadePorProduto[item.ProdutoServicoEmpresaReferencia] -= item.Quantidade;
                    }
                }
            }

            // Product references with a balance, used to load the matching product records in one
            // query.
            List<ObjectId> referenciasProduto = quantidadePorProduto.Keys.ToList();

            // Indexed by the id string so the lookups below can use saldo.Key.ToString() and
            // l.ProdutoServicoEmpresaReferencia.
            var produtoEmpresaPorReferencia = (await ProdutoServicoEmpresaSpecification
                           .ListarPorIdsReferencias(referenciasProduto)
                           .ObterTodosAsync())
                .ToDictionary(x => x.Id.ToString(), StringComparer.Ordinal);

            // Ids of the subgroups under grupoReferencia, the set used by the final filter.
            var subGruposDoGrupo = new HashSet<ObjectId>(await SubGrupoSpecification
                .ListarPorGrupoReferencia(grupoReferencia)
                .ObterTodosComExpressionAsync(x => x.Id));

            var saldoPorProdutosEntregasFuturas = new List<SaldoEstoqueEntregaFuturaDto>();

            // Products whose record was not found are skipped; minimum stock and last entry cost
            // are filled with 0 and the group reference with an empty string.
            foreach (var saldo in quantidadePorProduto)
            {
                ProdutoServicoEmpresa produtoEmpresa;
                if (!produtoEmpresaPorReferencia.TryGetValue(saldo.Key.ToString(), out produtoEmpresa))
                    continue;

                saldoPorProdutosEntregasFuturas.Add(new SaldoEstoqueEntregaFuturaDto
                {
                    Codigo = produtoEmpresa.Codigo.ToString(),
                    CodigoBarras = produtoEmpresa.ProdutoServico.CodigoBarra,
                    CodigoReferencia = produtoEmpresa.ProdutoServico.CodigoReferencia,
                    EstoqueMinimo = 0,
                    GrupoReferencia = "",
                    Nome = produtoEmpresa.ProdutoServico.Nome,
                    QuantidadeProduto = saldo.Value,
                    SubGrupoReferencia = produtoEmpresa.ProdutoServico.SubGrupoReferencia,
                    UltimoCustoEntrada = 0,
                    UnidadeMedidaEstoqueSigla = produtoEmpresa.ProdutoServico.UnidadeMedidaVenda?.Sigla,
                    ProdutoServicoEmpresaReferencia = saldo.Key.ToString()
                });
            }

            // Keeps only products whose subgroup is in subGruposDoGrupo; the Where is deferred and
            // runs when the caller enumerates the result.
            var result = saldoPorProdutosEntregasFuturas
                                .Where(l =>
                                {
                                    ProdutoServicoEmpresa produtoEmpresa;
                                    return produtoEmpresaPorReferencia.TryGetValue(l.ProdutoServicoEmpresaReferencia, out produtoEmpresa) &&
                                           subGruposDoGrupo.Contains(produtoEmpresa.ProdutoServico.SubGrupoReferencia);
                                });

            return result;
        }
        /// <summary>
        /// Loads one movement by id with its items projected for the service-order profit report
        /// and returns those items.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoItemDto>> RelatorioLucroOficinaPorOs(
            FiltroPorMovimentacaoDto filtroPorMovimentacaoDto,
            Guid idOperacaoFiscal)
        {
            // The search is shaped by the filter's module and search type, and the projection
            // reads the movement's ItensBase.
            var movimentacao = await MovimentacaoSpecification
                .BuscarMovimentacao(filtroPorMovimentacaoDto.Modulo,
                    filtroPorMovimentacaoDto.tipoPesquisaMovimentacao)
                .ObterComIdComItensComExpressionAsync(idOperacaoFiscal,x=>x.ItensBase, CursorMovimentacaoItemSpecification.ProjectionMovimentacaoItemGeracaoOsDto());

            // When no movement matches, the method returns null rather than an empty sequence, so
            // callers must check for it.
            if (movimentacao == null)
                return default(IEnumerable<MovimentacaoItemDto>);

            // From copies the projected movement into a MovimentacaoItemDto, whose ItensBase list
            // is the returned value.
            MovimentacaoItemDto item = new MovimentacaoItemDto().From(movimentacao);

            return item.ItensBase;
        }

        /// <summary>
        /// Returns pre-sales projected for the pre-sale movement report, selected by the filter's
        /// open, concluded and cancelled flags, seller and optional period.
        /// </summary>
        public async Task<IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>> RelatorioMovimentacaoPreVenda(
            FiltroMovimentacaoPreVenda filtro)
        {
            // Every filter flag and both dates go to TodasPreVendasPorPeriodo, so any rule
            // combining them lives there.
            var saidas = await
                PreVendaSpecification
                    .TodasPreVendasPorPeriodo(
                        filtro.PreVendaAbertas,
                        filtro.PreVendaConcluidas,
                        filtro.PreVendaCanceladas,
                        filtro.PreVendasVendedor,
                        filtro.PorPeriodo,
                        filtro.DataInicial,
                        filtro.DataFinal)
                    .ObterTodosComExpressionAsync(CursorMovimentacaoPreVendaRelatorioProjection
                                                                .AsProjection());


            return saidas;
        }

        /// <summary>
        /// Counts, per product and customer, how many item lines appear on the output movements of
        /// the period for one fiscal operation.
        /// </summary>
        public async Task<IEnumerable<VendasPorUfDetalhadoDto>> RelatorioQuantidadeItemPedido(
            FiltroPorMovimentacaoImpressao filtro)
        {
            // The module description is turned into ParametroModuloMovimentacao with
            // GetEnumFromDescription, then the period and the output operation reference narrow
            // the movements.
            var movimentacoes = await MovimentacaoSpecification
                .BuscarMovimentacao(filtro.Modulo.GetEnumFromDescription<ParametroModuloMovimentacao>(), filtro.TipoPesquisaMovimentacao, filtro.SituacaoMovimentacao)
                .MovimentacaoBetweenAsync(filtro.DataInicial, filtro.DataFinal, TipoPesquisaEntradaSaida.Saida)
                .SaidaPorOperacaoFiscalPorReferencia(filtro.OperacaoFiscalSaida)
                .ObterTodosComExpressionAsync(CursorFinalizadoraProjectionSpecification.ListarCabecalhoItem());

            // Each item is paired with its movement's customer, and Quantidade is the number of
            // item lines per product and customer, not the sum of their quantities: three lines of
            // the same product for one customer give 3.
            var result = movimentacoes.SelectMany(x => x.Itens, (m, i) => new VendasPorUfDetalhadoDto
            {
                Codigo = i.Codigo.ToString(),
                DocumentoPessoa = m.Pessoa.Documento,
                NomePessoa = m.Pessoa.Nome,
                Descricao = i.Descricao
            })
                .GroupBy(x => new
                {
                    x.Codigo,
                    x.DocumentoPessoa,
                    x.Descricao,
                    x.NomePessoa
                })
                .Select(g => new VendasPorUfDetalhadoDto
                {
                    Codigo = g.Key.Codigo,
                    DocumentoPessoa = g.Key.DocumentoPessoa,
                    NomePessoa = g.Key.NomePessoa,
                    Descricao = g.Key.Descricao,
                    Quantidade = g.Count()
                });

            return result;
        }

        /// <summary>
        /// Returns movements of the chosen module and type that are referenced by a cashback debit
        /// item.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>>
            RelatorioMovimentacaoCashback(
                FiltroPorMovimentacaoDto filtro)
        {
            // The search type arrives as a description string and is turned into
            // TipoPesquisaMovimentacaoDto before querying.
            var tipoPesquisaMovimentacao = filtro
                .tipoPesquisaMovimentacao
                .GetEnumFromDescription<TipoPesquisaMovimentacaoDto>();

            // The concluded, to-conclude and not-concluded flags from ExibirDados go to
            // ChequeCompensadoSpecification to pick which movements are listed.
            var movimentacoes = await MovimentacaoSpecification
                .BuscarMovimentacao(
                    filtro.Modulo,
                    tipoPesquisaMovimentacao)
                .ChequeCompensadoSpecification(
                    filtro.ExibirDados.Concluido,
                    filtro.ExibirDados.AConcluir,
                    filtro.ExibirDados.NaoConcluido)
                .ObterTodosComExpressionAsync(
                    CursorMovimentacaoDto
                        .ParaDocumentoAuxiliarPeriodoMovimentacaoComCabecalhoDto());

            // Loads only the item lists of the cashback transaction histories, one list per
            // history.
            var itensCashBack =
                await TransacaoHistoricoSpecification
                    .ItensCreditoDebitoCashBackComMovimentacaoReferenciaSpecification()
                    .ObterTodosComExpressionAsync(t => t.Itens);

            // Flattens all lists, keeps ItemDebitoCashback entries, and takes their distinct
            // MovimentacaoReferencia values.
            var todosItensCreditadosPeloCashBack = itensCashBack
                .SelectMany(itens => itens)
                .OfType<ItemDebitoCashback>()
                .Select(x => x.MovimentacaoReferencia)
                .Distinct()
                .ToList();

            // Keeps movements whose Id is one of those references; List.Contains runs once per
            // movement.
            var resultado = movimentacoes
                .Where(x => todosItensCreditadosPeloCashBack.Contains(x.Id));

            return resultado;
        }

        /// <summary>
        /// Lists non-invoiced, non-returned documents of the period and situation for the service
        /// schedule report.
        /// </summary>
        public async Task<
            IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto>>
            RelatorioAgendaServicos(
                DocumentoAuxiliarPorPeriodoSituacaoAcumuladoFilter filtro)
        {
            // The period is applied by the base specification and again by
            // SaidaEntreDatasSpecification, both with the filter's dates.
            var saida = await SaidaSpecification
                .TodosOsDocumentosNaoFaturadosNaoDevolvidos(filtro.SituacaoFiltro, filtro.DataInicial, filtro.DataFinal)
                .SaidaEntreDatasSpecification(filtro.DataInicial, filtro.DataFinal)
                .ObterTodosComExpressionAsync(
                    CursorSaidaRelatorioProjection
                        .ParaDocumentoAuxiliarPeriodoMovimentacoesDto());

            return saida;
        }
        #endregion
    }
}
