/*
 * Builds two sales reports from concluded, normal-purpose movements issued within a date range:
 * totals per customer with each customer's share of the grand total, and product sales per issuing
 * company with quantity, average price and a selected cost. Each method wraps specification
 * filters around one another, loads the matching movements once from the read repository, then
 * filters and groups them in memory with LINQ. The consolidado flag chooses between every
 * company's movements and only those of the company in the caller's identity.
 */
namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Application.Core.Contracts.AuxiliaresModulo;
    using Domain.Core;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos; 
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Aggregates.CadastrosAgg.Usuarios; 
    using Domain.Main.Aggregates.MovimentacoesAgg; 
    using Domain.Main.Aggregates.MovimentacoesAgg.Itens; 
    using Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico; 
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MongoDB.Bson;
    using Infrastructure.Crosscutting.Dto;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Interfaces;

    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {

        /// <summary>
        /// Returns one entry per customer, keyed by both the person reference and the name, so one
        /// reference seen under two names yields two entries.
        /// </summary>
        public IEnumerable<MovimentacaoPorPessoaDto> VendasPorCliente(DateTime dataInicial, DateTime dataFinal, int origem, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // Both branches apply the same filters; the non-consolidated one also adds a company
            // filter from usuarioIdentity.IdEmpresa.
            var spec = consolidado
                ? MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                        MovimentacaoSpecification.PorDataEmissao(
                            MovimentacaoSpecification.PorSituacaoConcluido(
                                MovimentacaoSpecification.PorOrigem(origem)), dataInicial, dataFinal)))
                : MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                        MovimentacaoSpecification.PorDataEmissao(
                            MovimentacaoSpecification.PorSituacaoConcluido(
                                MovimentacaoSpecification.PorEmpresa(MovimentacaoSpecification.PorOrigem(origem),
                                    usuarioIdentity.IdEmpresa)), dataInicial, dataFinal)));
            var movimentacao =_movimentacaoRepositoryRead.Find(spec);
            // A movement is kept only if every IItemDocumentoAuxiliar item has a fiscal operation
            // that moves both stock and finance; a null operation excludes it, and a movement with
            // no such items passes. UltimaVenda is the emission time of the last movement in the
            // order the repository returned, not necessarily the latest date.
            var group = movimentacao
                .Where(
                    x => x.Itens.OfType<IItemDocumentoAuxiliar>().All(y => y.OperacaoFiscal?.MovimentaEstoque == true && y.OperacaoFiscal?.MovimentaFinanceiro == true))
                .GroupBy(m => new { m.Pessoa.PessoaReferencia, m.Pessoa.Nome })
                .Select(arg => new { arg.Key.PessoaReferencia, arg.Key.Nome, UltimaVenda = arg.Last().DataHoraEmissao, Total = arg.Sum(x => x.Total) })
                .ToListEmptyWhenNull();

            // Participacao is a percentage of the sum over all groups, recomputed for each group;
            // totals of 300 and 100 give 75 and 25.
            return
                group
                    .Select(
                        g =>
                            new MovimentacaoPorPessoaDto
                            {
                                Total = g.Total,
                                Nome = g.Nome,
                                Participacao = g.Total*100 / @group.Sum(x => x.Total),
                                DataUltimaMovimentacao = g.UltimaVenda
                            });
        }
        /// <summary>
        /// Produces one row per product per issuing company; preco.Codigo picks which cost is
        /// reported and usuarioReferencia optionally restricts the sales to one user.
        /// </summary>
        public IEnumerable<VendasPorProdutoDto> VendasPorProduto(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto preco, bool consolidado, string usuarioReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The starting specification is either every active movement or only the active ones
            // of the caller's company, and the shared filters are then wrapped around it.
            var spec = consolidado ?
                EntitySpecification<Movimentacao>.Ativo() :
                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // Origin is fixed to 101 here, unlike VendasPorCliente, where it comes from a
            // parameter.
            spec = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                        MovimentacaoSpecification.PorDataEmissao(
                        MovimentacaoSpecification.PorSituacaoConcluido(
                            MovimentacaoSpecification.PorOrigem(spec, 101)), dataInicial, dataFinal)));

            var movimentacao = _movimentacaoRepositoryRead.Find(spec);

            // With no user reference, no user filter is applied.
            if (!HelperString.IsNullOrEmpty(usuarioReferencia))
            {
                // ObjectId.Parse throws if the reference is not a valid ObjectId string.
                var usuario = _usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia));

                // Keeps movements with any history entry whose user name matches the user's name
                // or alternative access, ignoring case.
                movimentacao = movimentacao.Where(x => x.Historicos.Any(y => y.NomeUsuario.ToLower().Equals(usuario.Nome.ToLower()) || y.NomeUsuario.ToLower().Equals(usuario.AcessoAlternativo.ToLower()))).ToListEmptyWhenNull();
            }

            // Companies are grouped by the company's person reference; CNPJ/CPF and name come from
            // the last movement of each group.
            var empresas = movimentacao.GroupBy(mov => new { ((PessoaHistorico)mov.Empresa).PessoaReferencia })
                                       .Select(x => new { CnpjCpf = ((PessoaHistorico)x.Last().Empresa).CpfCnpjFormatado, NomeFantasia = ((PessoaHistorico)x.Last().Empresa).Nome, UsuarioId = x.Key.PessoaReferencia })
                                       .ToListEmptyWhenNull();

            var retorno = new List<VendasPorProdutoDto>();

            foreach (var empresa in empresas)
            {
                // Selects the movements whose UsuarioReferencia equals the grouped company
                // reference, and takes their non-cancelled fiscal product items whose operation
                // moves both stock and finance.
                var itensColletion = movimentacao.Where(m => m.UsuarioReferencia == empresa.UsuarioId)
                                                 .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro));
                                     
                // Product records for all selected items are fetched in one call per company and
                // matched to groups below by ProdutoPaiReferencia against CodigoInterno.
                var produtosColletion = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, itensColletion.Select(i => i.ProdutoServicoEmpresaReferencia), usuarioIdentity);
                

                // PrecoMedio is a plain average of unit prices, not weighted by quantity: prices
                // 10 and 20 at quantities 1 and 3 give 15. Custo is ValorCusto for code 1,
                // ValorCustoMedio for code 2, otherwise PrecoUltimaCompra, and 0 when no product
                // record matches.
                var Produtos = itensColletion.GroupBy(g => new { g.ProdutoServico.CodigoInterno, g.ProdutoServico.Descricao })
                                            .Select(s => new { s.Key.CodigoInterno, s.Key.Descricao,CodigoBarra=s.FirstOrDefault(x=>!string.IsNullOrEmpty(x.Produto.CodigoBarras))?.Produto.CodigoBarras, PrecoMedio = s.Average(x => x.PrecoUnitario).ArredondarParaDuasCasasDecimais(), Quantidade = s.Sum(x => x.Quantidade), Total = s.Sum(x => x.Total) })
                                            .ToListEmptyWhenNull()
                                            .Select(g => new { Item = g, produtoEmpresa = produtosColletion.OfType<ProdutoEmpresa>().FirstOrDefault(a => a.ProdutoPaiReferencia == g.CodigoInterno) })
                                            .Select(a => new { a.Item, Custo = preco.Codigo == 1 ? a.produtoEmpresa?.ValorCusto ?? 0 : preco.Codigo==2 ? a.produtoEmpresa?.ValorCustoMedio ?? 0 : a.produtoEmpresa?.PrecoUltimaCompra ?? 0 })
                                            .Select(x => new VendasPorProdutoDto
                                            {
                                                Cnpj = empresa.CnpjCpf,
                                                NomeEmpresa = empresa.NomeFantasia,
                                                CodigoInterno = x.Item.Item.CodigoInterno,
                                                Descricao = x.Item.Item.Descricao,
                                                CodigoBarra = x.Item.Item.CodigoBarra,
                                                Quantidade = x.Item.Item.Quantidade,
                                                Preco = x.Item.Item.PrecoMedio,
                                                Total = x.Item.Item.Total,
                                                CustoMedio = HelperDecimal.ArredondarParaDuasCasasDecimais(x.Custo)
                                            })
                                            .ToList();

                // Rows are appended company by company, so the result is ordered by company
                // grouping.
                retorno.AddRange(Produtos);
            }

            return retorno;
        }
    }
}
