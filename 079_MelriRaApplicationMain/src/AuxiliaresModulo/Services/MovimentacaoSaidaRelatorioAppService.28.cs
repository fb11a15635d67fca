/*
 * Produces sales report rows from movements chosen by chains of MovimentacaoSpecification filters,
 * where each call wraps the previous one so all the filters apply together. VendasPorUf and
 * MovimentacoesPorMunicipio group whole movements and sum their totals, by state or by
 * municipality. VendasPorUfDetalhado works item by item, with cost, profit and margin, and can
 * merge the rows afterwards. The detailed report uses the class's repositories and its lookup
 * helpers for products and cost-price history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ServicosOs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enumerator;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MoreLinq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Groups concluded, normal-purpose movements of origin 101 in the date range by
        /// destination state. A customer whose main address has a non-empty CodigoPostal falls
        /// under "EX"/"Exterior". Otherwise the customer's state is used, and the company's state
        /// when the customer has no main address.
        /// </summary>
        public IEnumerable<MovimentacaoPorUfDto> VendasPorUf(DateTime dataInicial, DateTime dataFinal)
        {
            return _movimentacaoRepositoryRead.Find(MovimentacaoSpecification
                    .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorDataEmissao(MovimentacaoSpecification.PorSituacaoConcluido(
                                    MovimentacaoSpecification.PorOrigem(101)), dataInicial,
                                dataFinal))))
                .GroupBy(m => new
                {
                    Sigla = !string.IsNullOrEmpty(m.Pessoa.EnderecoPrincipal?.CodigoPostal)
                        ? "EX"
                        : m.Pessoa.EnderecoPrincipal?.Municipio.Uf.Sigla ?? m.Empresa.EnderecoPrincipal?.Municipio?.Uf?.Sigla,
                    Nome = !string.IsNullOrEmpty(m.Pessoa.EnderecoPrincipal?.CodigoPostal)
                        ? "Exterior"
                        : m.Pessoa.EnderecoPrincipal?.Municipio.Uf.Nome ?? m.Empresa.EnderecoPrincipal?.Municipio?.Uf.Nome
                })
                .Select(arg => new
                {
                    arg.Key.Sigla,
                    arg.Key.Nome,
                    UltimaVenda = arg.Last()?.DataHoraEmissao ?? DateTime.MinValue,
                    Total = arg.Sum(x => x.Total)
                })
                .ToListEmptyWhenNull()
                .Select(g => new MovimentacaoPorUfDto {Sigla = g.Sigla, Nome = g.Nome, Total = g.Total, DataUltimaMovimentacao = g.UltimaVenda});
        }

        /// <summary>
        /// Builds one row per non-cancelled auxiliary-document item, with sale total, historical
        /// cost and profit, then merges the rows when agrupar is set. The filters add the customer
        /// reference and the destination state to those of VendasPorUf.
        /// </summary>
        public IEnumerable<VendasPorUfDetalhadoDto> VendasPorUfDetalhado(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int uf,
            bool agrupar, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacoes = _movimentacaoRepositoryRead.FindSemXmlHistoricos(
                MovimentacaoSpecification.PorUFDestinatario(
                    MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorDataEmissao(MovimentacaoSpecification.PorPessoa(
                                    MovimentacaoSpecification.PorSituacaoConcluido(
                                        MovimentacaoSpecification.PorOrigem(101)), pessoaReferencia), dataInicial,
                                dataFinal))), uf));

            // Product ids are collected once and made distinct, so every referenced product loads
            // in a single GetIn query instead of one query per item.
            var prodIds = movimentacoes.SelectMany(x => x.ItensBase)
                .Select(i => i.ProdutoServicoEmpresaReferencia)
                .Distinct();

            var produtosServicos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, prodIds);
            // The id lookup and the cost-price history are built once here and reused for every
            // item in the loop.
            var produtosServicosDic = PorId(produtosServicos);
            var precoCustoHistoricoDic = ObterHistoricosPrecoCusto(produtosServicos);

            // The company's state code is the fallback for customers whose address has no state.
            var cidadeEstadoDestinoEmpresa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorId(usuarioIdentity.IdEmpresa)).Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.ToStringEmptyWhenNull();

            var resultado = new List<VendasPorUfDetalhadoDto>();

            foreach (Movimentacao movimentacao in movimentacoes)
            {
                // A movement is skipped only when every auxiliary item moves neither stock nor
                // finance, and a missing OperacaoFiscal counts as moving neither. One item that
                // moves only stock is enough to include the movement.
                bool movimentaEstoqueEFinanceiro = !movimentacao.Itens.OfType<IItemDocumentoAuxiliar>().All(x => !(x.OperacaoFiscal?.MovimentaEstoque ?? false) && !(x.OperacaoFiscal?.MovimentaFinanceiro ?? false));
                if (movimentaEstoqueEFinanceiro)
                {
                    foreach (IItemDocumentoAuxiliar movimentacaoItem in movimentacao.Itens.OfType<IItemDocumentoAuxiliar>().Where(i => !i.Cancelado))
                    {
                        ProdutoServicoEmpresa produtoServico = ObterProdutoServico(produtosServicosDic, movimentacaoItem.ProdutoServicoEmpresaReferencia);

                        // Services take their current ValorCusto. Products take the cost price in
                        // effect before the item's DataHora, looked up by the price id.
                        decimal precoCusto = produtoServico is ServicoEmpresa
                            ? produtoServico.ValorCusto
                            : RetornarPrecoCustoAnteriorADataMovimentacao(precoCustoHistoricoDic,
                                movimentacaoItem.DataHora, produtoServico.Preco.Id);

                        decimal precoVendaTotal = movimentacaoItem.TotalLiquido;
                        // Cost is unit cost times quantity, for example 4 × 3 = 12.
                        decimal precoCustoTotal = precoCusto * movimentacaoItem.Quantidade;


                        var nomePessoa = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull();
                        // The generic consumer name is shown as "Cliente" only when the customer
                        // also has a document.
                        nomePessoa = nomePessoa.ToUpper() == "CLIENTE CONSUMIDOR" && !movimentacao.Pessoa.Documento.IsNullOrEmpty() ? "Cliente" : nomePessoa;

                        var siglaUf = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Uf?.Sigla.ToStringEmptyWhenNull() ?? string.Empty;
                        siglaUf = siglaUf.IsNullOrEmpty() ? cidadeEstadoDestinoEmpresa : siglaUf;

                        // PercentualLucro is markup over cost. A sale of 15 against a cost of 12
                        // gives (15 − 12) / 12 × 100 = 25. A cost of zero or below reports 100.
                        resultado.Add(new VendasPorUfDetalhadoDto
                        {
                            DocumentoPessoa = movimentacao.Pessoa.Documento.IsNullOrEmpty() ? "" : movimentacao.Pessoa.DocumentoFormatado,
                            NomePessoa = nomePessoa,
                            Uf = siglaUf,
                            Codigo = movimentacaoItem.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                            Descricao = movimentacaoItem.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                            Quantidade = movimentacaoItem.Quantidade,
                            Desconto = movimentacaoItem.TotalDesconto,
                            Acrescimo = movimentacaoItem.TotalOutrasDespesas,
                            Preco = movimentacaoItem.PrecoUnitario,
                            VendaTotal = precoVendaTotal,
                            CustoTotal = precoCustoTotal,
                            ValorLucro = precoVendaTotal - precoCustoTotal,
                            PercentualLucro = precoCustoTotal > 0 ? ((precoVendaTotal - precoCustoTotal) / precoCustoTotal) * 100 : 100
                        });
                    }
                }
            }

            // Without grouping, the caller gets one row per item, in movement order.
            if (!agrupar) return resultado;

            // Rows sharing code, state, document and description are merged, and the name comes
            // from the first row. Preco is a plain average of unit prices, not weighted by
            // quantity. Margin is recomputed from the summed totals: rows (10, 8) and (5, 4) give
            // 15 against 12, which is 25.
            return resultado.GroupBy(x => new {x.Codigo, x.Uf, x.DocumentoPessoa, x.Descricao}).Select(g => new VendasPorUfDetalhadoDto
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
                PercentualLucro = g.Sum(a => a.CustoTotal) > 0
                    ? (g.Sum(a => a.VendaTotal) - g.Sum(a => a.CustoTotal))/g.Sum(a => a.CustoTotal)*100
                    : 100
            });
        }

        /// <summary>
        /// Filters by the given origin, situation, salesperson and date range, then sums movement
        /// totals per municipality name. The customer's municipality is used unless the customer
        /// has no main address, and then the company's is used. Movements with no resolvable name
        /// share one null-named group. DataUltimaMovimentacao is again the group's last element in
        /// returned order.
        /// </summary>
        public IEnumerable<MovimentacaoPorMunicipioDto> MovimentacoesPorMunicipio(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, int origem, int situacao)
        {
            return _movimentacaoRepositoryRead.Find(MovimentacaoSpecification
                    .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorDataEmissao(MovimentacaoSpecification.PorVendedor(MovimentacaoSpecification.PorSituacao(MovimentacaoSpecification.PorOrigem(origem), situacao), vendedorReferencia), dataInicial,
                                dataFinal))))
                .GroupBy(m => new
                {
                Municipio = m.Pessoa.EnderecoPrincipal.IsNull() ? m.Empresa.EnderecoPrincipal?.Municipio?.Nome : m.Pessoa.EnderecoPrincipal?.Municipio?.Nome
            })
                .Select(arg => new
            {
                arg.Key.Municipio,
                UltimaVenda = arg.Last()?.DataHoraEmissao ?? DateTime.MinValue,
                Total = arg.Sum(x => x.Total)
            })
                .ToListEmptyWhenNull()
                .Select(g => new MovimentacaoPorMunicipioDto {Nome = g.Municipio, Total = g.Total, DataUltimaMovimentacao = g.UltimaVenda});
        }
    }
}
