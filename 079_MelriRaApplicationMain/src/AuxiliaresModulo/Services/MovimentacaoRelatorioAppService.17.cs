/*
 * Builds two average-ticket report datasets from the same movement query,
 * ObterMovimentacoesPorTipoMovimentacao, which receives every filter argument unchanged. The first
 * rolls whole movements up into one row per company, issue date and movement type, carrying the
 * summed total and the movement count. No average is computed here. The second flattens each
 * movement's items and rolls them up into one row per company, movement type and product, summing
 * net totals and quantities. Each method runs the query itself, no state is kept between calls,
 * and both return a list through ToListEmptyWhenNull.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Domain.Contracts.CadastrosModulo.MarcaModule;
using MelriRa.Domain.Contracts.CadastrosModulo.ClienteModule;
using MelriRa.Domain.Contracts.FiscalModulo.CofinsTributacaoUfModule;
using MelriRa.Domain.Contracts.FiscalModulo.CsosnCstTributacaoUfModule;
using MelriRa.Domain.Contracts.FiscalModulo.CstCofinsModule;
using MelriRa.Domain.Contracts.FiscalModulo.CstIcmsModule;
using MelriRa.Domain.Contracts.FiscalModulo.CstPisModule;
using MelriRa.Domain.Contracts.FiscalModulo.IcmsTributacaoUfModule;
using MelriRa.Domain.Contracts.FiscalModulo.MvaTributacaoModule;
using MelriRa.Domain.Contracts.FiscalModulo.PisTributacaoUfModule;
using MelriRa.Domain.Contracts.CadastrosModulo.DepartamentoModule;
using MelriRa.Domain.Contracts.CadastrosModulo.DepositoModule;
using MelriRa.Domain.Contracts.CadastrosModulo.EmpresaModule;
using MelriRa.Domain.Contracts.CadastrosModulo.FabricanteModule;
using MelriRa.Domain.Contracts.CadastrosModulo.FornecedorModule;
using MelriRa.Domain.Contracts.CadastrosModulo.FuncionarioModule;
using MelriRa.Domain.Contracts.CadastrosModulo.GrupoModule;
using MelriRa.Domain.Contracts.CadastrosModulo.PlanoExportacaoModule;
using MelriRa.Domain.Contracts.CadastrosModulo.ProdutoModule;
using MelriRa.Domain.Contracts.CadastrosModulo.TabelaPrecoModule;
using MelriRa.Domain.Contracts.CadastrosModulo.UsuarioModule;
using MelriRa.Domain.Contracts.EntityGroup.CtaContabilChildModule;
using MelriRa.Domain.Contracts.EntityGroup.CtaSuperiorChildModule;
using MelriRa.Domain.Contracts.EntityGroup.CtaSuperiorParentModule;
using MelriRa.Domain.Contracts.FiscalModulo.CestModule;
using MelriRa.Domain.Contracts.FiscalModulo.IbptModule;
using MelriRa.Domain.Contracts.FiscalModulo.IpiModule;
using MelriRa.Domain.Contracts.FiscalModulo.NcmModule;
using MelriRa.Domain.Contracts.FiscalModulo.RegraModeloDocumentoFiscalModule;
using MelriRa.Domain.Contracts.FiscalModulo.SitTributariaModule;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.FiscalAgg.OperacaoFiscalAgg;
using MelriRa.Domain.Main.Aggregates.FiscalAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.ContasReceberAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        #region TicketMedio

        /// <summary>
        /// Movement-level report: each output row pairs a summed Total with
        /// QuantidadeMovimentacoes, the two figures an average ticket is built from. Example: one
        /// company with three movements of the same type and DataEmissao, with totals 10, 20 and
        /// 30, becomes one row with Total 60 and QuantidadeMovimentacoes 3.
        /// </summary>
        public IEnumerable<TicketMedioRelatorioDto> ObterDadosTicketMedioPorTipoMovimentacao(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity,
                                                                                       bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null)
        {
            // All filtering happens inside the shared query; numeroFabricacao defaults to null and
            // is forwarded as given, and this method only regroups what comes back.
            var result = ObterMovimentacoesPorTipoMovimentacao(pessoaReferencia, situacaoMovimentacao, origemPesquisaMovimentacao, dataInicial, dataFinal, usuarioIdentity, consolidado, vendedorReferencia, codigoTipoFiltro, naturezaOperacao, mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, tipoSegmentacaoReferencia,
                                                                        naoMostrarMovimentacaoItemFinanceiro, numeroFabricacao);

            // The anonymous-type key compares its members by value, so rows merge only when
            // CnpjEmpresa, Empresa, DataEmissao and TipoMovimentacao all match exactly; if
            // DataEmissao carries a time of day, movements on the same day but at different times
            // stay in separate rows. Count() counts movements, not items, and an empty query
            // result gives an empty list.
            return result.GroupBy(g => new {g.CnpjEmpresa, g.Empresa, g.DataEmissao, g.TipoMovimentacao})
                         .Select(x => new TicketMedioRelatorioDto
                                      {
                                          Empresa = x.Key.Empresa,
                                          CnpjEmpresa = x.Key.CnpjEmpresa,
                                          DataEmissao = x.Key.DataEmissao,
                                          TipoMovimentacao = x.Key.TipoMovimentacao,
                                          Total = x.Sum(y => y.Total),
                                          QuantidadeMovimentacoes = x.Count()
                                      })
                         .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Item-level counterpart of the method above, built on the same query and filters. Here
        /// DataEmissao is not part of the grouping key, so one product's sales across the whole
        /// date range merge into one row per company and movement type.
        /// </summary>
        public IEnumerable<TicketMedioItemRelatorioDto> ObterDadosTicketMedioPorTipoMovimentacaoItens(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity,
                                                                                                 bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null)
        {
            // Same call and arguments as in ObterDadosTicketMedioPorTipoMovimentacao, so both
            // reports see the same set of movements for the same filters.
            var movimentacoes = ObterMovimentacoesPorTipoMovimentacao(pessoaReferencia, situacaoMovimentacao, origemPesquisaMovimentacao, dataInicial, dataFinal, usuarioIdentity, consolidado, vendedorReferencia, codigoTipoFiltro, naturezaOperacao, mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, tipoSegmentacaoReferencia,
                                                              naoMostrarMovimentacaoItemFinanceiro, numeroFabricacao);

            // Intermediate list with one DTO per item. The movement's company and type are copied
            // onto each item row so they can serve as grouping keys below.
            var result = new List<TicketMedioItemRelatorioDto>();

            // Total is taken from each item's TotalLiquido, not from the movement's Total, so this
            // report sums item net values. A movement whose Itens is empty adds no rows.
            foreach (var movimentacao in movimentacoes)
                result.AddRange(movimentacao.Itens.Select(item => new TicketMedioItemRelatorioDto
                                                                  {
                                                                      Empresa = movimentacao.Empresa,
                                                                      CnpjEmpresa = movimentacao.CnpjEmpresa,
                                                                      TipoMovimentacao = movimentacao.TipoMovimentacao,
                                                                      CodigoInterno = item.CodigoInterno,
                                                                      Descricao = item.Descricao,
                                                                      Quantidade = item.Quantidade,
                                                                      Total = item.TotalLiquido,
                                                                      Unidade = item.UnidadeMedida,
                                                                  }));

            // Descricao and Unidade are in the key alongside CodigoInterno, so one code sold under
            // a different description or unit yields separate rows. Example: a product sold as 2
            // units for 10 and later 3 units for 15, same company and type, becomes one row with
            // Quantidade 5 and Total 25. DataEmissao is never set on these output rows.
            return result.GroupBy(g => new {g.CnpjEmpresa, g.Empresa, g.TipoMovimentacao, g.CodigoInterno, g.Descricao, g.Unidade})
                         .Select(x => new TicketMedioItemRelatorioDto
                                      {
                                          Empresa = x.Key.Empresa,
                                          CnpjEmpresa = x.Key.CnpjEmpresa,
                                          TipoMovimentacao = x.Key.TipoMovimentacao,
                                          CodigoInterno = x.Key.CodigoInterno,
                                          Descricao = x.Key.Descricao,
                                          Unidade = x.Key.Unidade,
                                          Total = x.Sum(y => y.Total),
                                          Quantidade = x.Sum(y => y.Quantidade)
                                      })
                         .ToListEmptyWhenNull();
        }

        #endregion
    }
}
