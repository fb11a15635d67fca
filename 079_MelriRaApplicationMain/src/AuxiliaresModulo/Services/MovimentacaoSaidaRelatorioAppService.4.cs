/*
 * Builds a per-product profit report over the concluded sales of the user's company within a date
 * range. It loads the matching movements, then batch-loads the referenced product/service records,
 * their subgroups and their brands, so items are matched in memory instead of being queried one by
 * one. Each item becomes a row whose sale value is the item's net total and whose cost is a unit
 * cost, chosen by the requested price option, times the quantity. Rows sharing company, product,
 * unit prices, subgroup and brand are then merged by summing their quantities and totals.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using System.Threading.Tasks;
using MoreLinq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Runs the whole report inside Task.Factory.StartNew, so the synchronous repository calls
        /// below run on a task and are awaited by the caller.
        /// </summary>
        public async Task<IEnumerable<LucroProdutoVendidoDto>> LucroProdutoVendido(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia, CodigoDescricaoDto opcaoPreco, IUsuarioIdentity usuarioIdentity) =>
            await Task.Factory.StartNew(() =>
            {


                // Composes the filters from the inside out: active records of the user's company,
                // then concluded situation, then sale origin, then emission date between
                // dataInicial and dataFinal.
                ISpecification<Movimentacao> specification = MovimentacaoSpecification
                                .PorData(
                                    MovimentacaoSpecification.PorOrigem(
                                        MovimentacaoSpecification.PorSituacaoConcluido(
                                            EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                        ), (int)OperacaoFiscal.OperacaoFiscalOrigem.Venda
                                    )
                                    , (TipoFiltroData)new Emissao()
                                    , dataInicial
                                    , dataFinal
                                );

                // With a product reference, the query keeps only movements containing that
                // product/service. Those movements can still hold other items, so the item-level
                // where clause below filters by the same reference again.
                if (!string.IsNullOrEmpty(produtoServicoEmpresaReferencia))
                    specification = MovimentacaoSpecification
                                        .PorProdutoServicoEmpresaReferencia(
                                            specification
                                            , new List<ObjectId>()
                                                    {
                                                        HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia)
                                                    }
                                        );


                IEnumerable<Movimentacao> movimentacaos = _movimentacaoRepositoryRead.FindSemXmlHistoricos(specification);                

                // Distinct references across all items of all movements, so each product/service
                // is fetched once in a single GetIn batch.
                IEnumerable<ObjectId> produtosServicosEmpresaReferencias = movimentacaos
                                                                            .SelectMany(x => x.ItensBase.Select(i => i.ProdutoServicoEmpresaReferencia))
                                                                            .Distinct();
                IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresas = _produtoServicoEmpresaRepositoryRead
                                                                                .GetIn(x => x.Id, produtosServicosEmpresaReferencias);


                // Lookup by Id, read through ObterProdutoServico for each item.
                IDictionary<ObjectId, ProdutoServicoEmpresa> produtosServicosPorId = PorId(produtosServicosEmpresas);

                // Price history is loaded only for the "cost before the movement" option. For any
                // other option an empty dictionary is passed along, since only that branch of
                // precoEntrada reads it.
                IDictionary<ObjectId, List<PrecoHistorico>> historicosPrecoCusto = opcaoPreco.Codigo == (int)OpcaoPreco.PrecoCustoAnteriorMovimentacao ? ObterHistoricosPrecoCusto(produtosServicosEmpresas) : new Dictionary<ObjectId, List<PrecoHistorico>>();

                // Subgroups are loaded for every product/service, but brands only for
                // ProdutoEmpresa entries; a product without a brand contributes a null id to the
                // brand lookup.
                var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, produtosServicosEmpresas.Select(p => p.ProdutoServico.SubGrupoReferencia));
                var produtosEmpresas = produtosServicosEmpresas.OfType<ProdutoEmpresa>();
                var marcas = _marcaRepositoryRead.GetIn(x => x.Id, produtosEmpresas.Select(p => p.Produto.Marca?.Id));


                var lucroProdutoVendidoDto = new List<LucroProdutoVendidoDto>();

                foreach (var documentoFiscal in movimentacaos)
                {

                    // Skips documents where no fiscal item moves finance. All returns true on an
                    // empty sequence, so a document with no IItemDocumentoFiscal items is skipped
                    // as well.
                    if (documentoFiscal.Itens.OfType<IItemDocumentoFiscal>().All(x => !x.OperacaoFiscal.MovimentaFinanceiro))
                        continue;

                    // Unit cost precedence: services always use ValorCusto. Products use
                    // ValorCusto for PrecoCusto, the historical cost before the item's DataHora
                    // for PrecoCustoAnteriorMovimentacao, ValorCustoMedio for PrecoCustoMedio, and
                    // PrecoUltimaCompra for any other code. Cancelled items are dropped. Example:
                    // TotalLiquido 100, unit cost 30, quantity 2 gives custo 60 and valorLucro 40.
                    lucroProdutoVendidoDto.AddRange(
                        from item in documentoFiscal.Itens
                        let produtoServico = ObterProdutoServico(produtosServicosPorId, item.ProdutoServicoEmpresaReferencia)
                        let grupo = subGrupos.FirstOrDefault(g => g.Id.Equals(produtoServico.ProdutoServico.SubGrupoReferencia))
                        let produto = produtoServico.ProdutoServico as Produto
                        let marca = marcas.FirstOrDefault(m => produto != null && produto.Marca != null && produto.Marca.Id.Equals(m.Id))
                        let precoEntrada = produtoServico is ServicoEmpresa ? produtoServico.ValorCusto :
                                           opcaoPreco.Codigo == (int)OpcaoPreco.PrecoCusto ? produtoServico.ValorCusto :
                                           opcaoPreco.Codigo == (int)OpcaoPreco.PrecoCustoAnteriorMovimentacao ? RetornarPrecoCustoAnteriorADataMovimentacao(historicosPrecoCusto, item.DataHora, produtoServico.Preco.Id) :
                                           opcaoPreco.Codigo == (int)OpcaoPreco.PrecoCustoMedio ? produtoServico.To<ProdutoEmpresa>().ValorCustoMedio :
                                           produtoServico.To<ProdutoEmpresa>().PrecoUltimaCompra
                        where produtoServico != null
                              && !item.Cancelado
                        where string.IsNullOrEmpty(produtoServicoEmpresaReferencia) || item.ProdutoServicoEmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia))
                        let venda = item.TotalLiquido
                        let custo = precoEntrada * item.Quantidade
                        let valorLucro = venda - custo
                        select new LucroProdutoVendidoDto
                        {
                            // The document's company is read as a PessoaHistorico to take its
                            // formatted CPF/CNPJ and name. Null text becomes an empty string, and
                            // non-printable characters are removed from the name.
                            Cnpj = ((PessoaHistorico)documentoFiscal.Empresa).CpfCnpjFormatado.ToStringEmptyWhenNull(),
                            Empresa = ((PessoaHistorico)documentoFiscal.Empresa).Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                            CustoTotal = custo,
                            VendaTotal = venda,
                            ValorLucro = valorLucro,
                            Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                            Quantidade = item.Quantidade,
                            CodigoInterno = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                            PrecoUnitarioVenda = item.PrecoUnitario,
                            PrecoUnitarioCusto = precoEntrada,
                            TipoProdutoServico = item.ProdutoServico.Tipo,
                            Subgrupo = grupo?.Descricao ?? string.Empty,
                            SubgrupoReferencia = grupo?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                            Marca = marca?.Descricao ?? string.Empty,
                            MarcaReferencia = marca?.Id.ToStringEmptyWhenDefault() ?? string.Empty
                        }
                    );
                }

                // Merges rows into one per key. The key includes both unit prices, so the same
                // product sold at 10 and at 12 stays as two rows. Rows at the same prices merge:
                // quantities 1 and 2 become 3, and the cost, sale and profit totals are added the
                // same way.
                return lucroProdutoVendidoDto
                            .GroupBy(g => new { g.Cnpj, g.Empresa, g.CodigoInterno, g.Descricao, g.PrecoUnitarioVenda, g.PrecoUnitarioCusto, g.TipoProdutoServico, g.Marca, g.MarcaReferencia, g.Subgrupo, g.SubgrupoReferencia })
                            .Select(arg => new LucroProdutoVendidoDto()
                            {
                                CodigoInterno = arg.Key.CodigoInterno,
                                Descricao = arg.Key.Descricao,
                                TipoProdutoServico = arg.Key.TipoProdutoServico,
                                PrecoUnitarioVenda = arg.Key.PrecoUnitarioVenda,
                                PrecoUnitarioCusto = arg.Key.PrecoUnitarioCusto,
                                Quantidade = arg.Sum(x => x.Quantidade),
                                CustoTotal = arg.Sum(x => x.CustoTotal),
                                VendaTotal = arg.Sum(x => x.VendaTotal),
                                ValorLucro = arg.Sum(x => x.ValorLucro),
                                Empresa = arg.Key.Empresa,
                                Cnpj = arg.Key.Cnpj,
                                Marca = arg.Key.Marca,
                                MarcaReferencia = arg.Key.MarcaReferencia,
                                Subgrupo = arg.Key.Subgrupo,
                                SubgrupoReferencia = arg.Key.SubgrupoReferencia
                            }).ToListEmptyWhenNull();
            });
    }
}
