/*
 * Builds two sales reports for a date range: one groups items by product line and the other by
 * brand. Each method loads active company product/service records, narrowed by line or brand when
 * a reference is given, and uses their ids with situation, seller, origin, operation-nature and
 * date criteria to fetch matching movements. It then splits the movements by issuing company and
 * flattens their items. Items are grouped per company and product key, with quantities and
 * monetary totals summed into ItemMovimentadoDto rows. Both methods hand the complete list to
 * PreencherSubgrupos before returning it.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Identity;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Entidades.Documentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Esta classe Serve para implementar os métodos da interface IMovimentacaoSaidaRelatorioAppService
    /// </summary>
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns one row per company and per distinct item key. Each item's line description
        /// comes from a dictionary built from the product query, not from the movement item. Every
        /// monetary field is a sum over all matching items of that company.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorLinha(System.DateTime dataInicial,
            System.DateTime dataFinal, string linhaReferencia, string vendedorReferencia, bool consolidado,
            int tipoFiltroData, int codigoOrigem, int situacao, int naturezaOperacao, bool agruparPorPessoa,
            IUsuarioIdentity usuarioIdentity)
        {
            // An empty or null line reference selects every active product/service record.
            // Otherwise only active records of that line are selected. The ids of this set become
            // the product filter for movements below, so the line choice limits both the
            // descriptions and which items are found.
            var resultado = (HelperString.IsNullOrEmpty(linhaReferencia)
                ? _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorAtivo())
                : _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorLinha(ProdutoServicoEmpresaSpecifications.PorAtivo(), linhaReferencia)));

            // Maps each record id to its product line description. When the conversion to Produto
            // yields null, or the product has no line or description, the fixed fallback text is
            // stored instead. ToDictionary throws if two records share an Id.
            var linhasPorProdutoServicoEmpresa = resultado.ToDictionary(x => x.Id,
                        x => (HelperObject.To<Produto>(x.ProdutoServico)?.Linha?.Descricao ?? "Sem linha de produto definida"));

            // The specification is built from the inside out. consolidado picks all active
            // movements (true) or only active movements of the user's company (false). Situation,
            // seller, the product id list and origin are then applied, with the
            // NFC-e/financial-item rule as the outermost filter.
            ISpecification<Movimentacao> movimentacaoEspecificacao = MovimentacaoSpecification
                .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorOrigem(
                        MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                            MovimentacaoSpecification.PorVendedor(MovimentacaoSpecification.PorSituacao(
                                    consolidado ? EntitySpecification<Movimentacao>.Ativo() :
                                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                    situacao),
                                vendedorReferencia),
                            resultado.Select(x => x.Id).ToArray()),
                        codigoOrigem));

            // A value of zero or below means no operation-nature filter is added.
            if (naturezaOperacao > 0)
            {
                movimentacaoEspecificacao = MovimentacaoSpecification.PorNaturezaOperacao(movimentacaoEspecificacao,
                    naturezaOperacao);
            }

            // Only the value 1 filters by forecast date. Any other value, including 0, falls
            // through to emission date. Both branches pass the end date through ToFinalDia before
            // filtering.
            if (tipoFiltroData == 1)
            {
                movimentacaoEspecificacao = MovimentacaoSpecification.PorDataPrevisao(movimentacaoEspecificacao,
                    dataInicial, dataFinal.ToFinalDia());
            }
            else
            {
                movimentacaoEspecificacao = MovimentacaoSpecification.PorDataEmissao(movimentacaoEspecificacao,
                    dataInicial, dataFinal.ToFinalDia());
            }

            // This result is enumerated once to list companies and again for each company in the
            // loop below.
            var movimentos = _movimentacaoRepositoryRead.Find(movimentacaoEspecificacao);

            // Groups movements by the company's PessoaReferencia. Name and CPF/CNPJ are read from
            // the last movement in each group. Example: movements from companies A, A, B give two
            // entries, with A's data taken from its second movement.
            var listaEmpresas = movimentos.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia }).Select(x => new {
                CpfCnpj = x.Last().Empresa.CpfCnpjFormatado,
                Nome = x.Last().Empresa.Nome,
                empresaRef = x.Key.PessoaReferencia
            }).ToListEmptyWhenNull();

            // Accumulates rows for all companies so the whole set can be post-processed together.
            var listaMovimentados = new List<ItemMovimentadoDto>();

            foreach (var empresa in listaEmpresas)
            {
                // For this company, flattens the items of its movements and groups them by code,
                // description, line, product reference, company name and CPF/CNPJ. Example: two
                // movements each carrying item code 10 with Qtde 2 and 3 give one row with Qtde 5.
                // A product reference missing from the dictionary gets a null line.
                // TotalBrutoLiquido is filled from the summed TotalLiquido, TotalCusto is fixed at
                // 0 and CodigoAuxiliar is empty.
                listaMovimentados.AddRange(movimentos.Where(movimentacao => movimentacao.Empresa.PessoaReferencia == empresa.empresaRef)
                                                .SelectMany(movimentacao => movimentacao.Itens)
                                                .Select(estoqueMovimentacao => new
                                                {
                                                    estoqueMovimentacao.CodigoInterno,
                                                    estoqueMovimentacao.Descricao,
                                                    Linha = linhasPorProdutoServicoEmpresa.GetValueOrDefault(estoqueMovimentacao.ProdutoServicoEmpresaReferencia),
                                                    estoqueMovimentacao.ProdutoServicoEmpresaReferencia,
                                                    Nome = empresa.Nome,
                                                    CpfCnpjFormatado = empresa.CpfCnpj,
                                                    estoqueMovimentacao.Qtde,
                                                    estoqueMovimentacao.TotalBruto,
                                                    estoqueMovimentacao.TotalDespesaAcessoria,
                                                    estoqueMovimentacao.TotalSeguro,
                                                    estoqueMovimentacao.TotalLiquido,
                                                    estoqueMovimentacao.TotalFrete,
                                                    estoqueMovimentacao.TotalIpi,
                                                    estoqueMovimentacao.TotalImpostos,
                                                    estoqueMovimentacao.TotalDesconto,
                                                    estoqueMovimentacao.TotalSt,
                                                    estoqueMovimentacao.TotalImpostoImportacao,
                                                    estoqueMovimentacao.PisValor,
                                                    estoqueMovimentacao.CofinsValor,
                                                    estoqueMovimentacao.TotalVaf,
                                                    estoqueMovimentacao.TotalFunrural
                                                })
                                                .GroupBy(x => new {
                                                    x.CodigoInterno,
                                                    x.Descricao,
                                                    x.Linha,
                                                    x.ProdutoServicoEmpresaReferencia,
                                                    x.Nome,
                                                    x.CpfCnpjFormatado
                                                })
                                                .Select(x => new ItemMovimentadoDto
                                                {
                                                    CodigoInterno = x.Key.CodigoInterno,
                                                    Descricao = x.Key.Descricao,
                                                    Linha = x.Key.Linha,
                                                    ProdutoServicoEmpresaReferencia = x.Key.ProdutoServicoEmpresaReferencia,
                                                    Qtde = x.Sum(e => e.Qtde),
                                                    TotalBruto = x.Sum(e => e.TotalBruto),
                                                    TotalBrutoLiquido = x.Sum(e => e.TotalLiquido),
                                                    TotalDespesaAcessoria = x.Sum(e => e.TotalDespesaAcessoria),
                                                    TotalSeguro = x.Sum(e => e.TotalSeguro),
                                                    TotalFrete = x.Sum(e => e.TotalFrete),
                                                    TotalIpi = x.Sum(e => e.TotalIpi),
                                                    TotalCusto = 0,
                                                    TotalDesconto = x.Sum(e => e.TotalDesconto),
                                                    TotalImpostos = x.Sum(e => e.TotalImpostos),
                                                    TotalSt = x.Sum(e => e.TotalSt),
                                                    Nome = x.Key.Nome,
                                                    CodigoAuxiliar = "",
                                                    TotalImpostoImportacao = x.Sum(e => e.TotalImpostoImportacao),
                                                    PisValor = x.Sum(e => e.PisValor),
                                                    CofinsValor = x.Sum(e => e.CofinsValor),
                                                    TotalVaf = x.Sum(e => e.TotalVaf),
                                                    TotalFunrural = x.Sum(e => e.TotalFunrural),
                                                }));
            }

            // Runs only after every company's rows have been added, so it receives the full list.
            PreencherSubgrupos(listaMovimentados);

            // The concrete List is returned through the IEnumerable signature.
            return listaMovimentados;
        }

        /// <summary>
        /// Mirrors the line report, but items are grouped by the brand stored on each movement
        /// item. No product-to-description dictionary is built. The filtering, company split and
        /// summing rules are the same.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorMarca(System.DateTime dataInicial,
            System.DateTime dataFinal, string marcaReferencia, string vendedorReferencia, bool consolidado,
            int tipoFiltroData, int codigoOrigem, int situacao, int naturezaOperacao, bool agruparPorPessoa,
            IUsuarioIdentity usuarioIdentity)
        {
            // An empty or null brand reference keeps every active product/service record.
            // Otherwise only active records of that brand are kept. Their ids limit which movement
            // items can appear in the report.
            var resultado = (HelperString.IsNullOrEmpty(marcaReferencia)
                ? _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorAtivo())
                : _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorMarca(ProdutoServicoEmpresaSpecifications.PorAtivo(), marcaReferencia)));
            // The chain is the same as in the line report. consolidado chooses all active
            // movements or those of the user's company, then situation, seller, the product ids
            // from the brand query, origin and the NFC-e/financial-item rule are layered on.
            ISpecification<Movimentacao> movimentacaoEspecificacao = MovimentacaoSpecification
                .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorOrigem(
                        MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                            MovimentacaoSpecification.PorVendedor(MovimentacaoSpecification.PorSituacao(
                                    consolidado ? EntitySpecification<Movimentacao>.Ativo() :
                                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                    situacao),
                                vendedorReferencia),
                            resultado.Select(x => x.Id).ToArray()),
                        codigoOrigem));

            // A non-positive value leaves the operation nature unfiltered.
            if (naturezaOperacao > 0)
            {
                movimentacaoEspecificacao = MovimentacaoSpecification.PorNaturezaOperacao(movimentacaoEspecificacao,
                    naturezaOperacao);
            }

            // Value 1 selects the forecast-date range. Every other value uses the emission-date
            // range, with the end date passed through ToFinalDia in both cases.
            if (tipoFiltroData == 1)
            {
                movimentacaoEspecificacao = MovimentacaoSpecification.PorDataPrevisao(movimentacaoEspecificacao,
                    dataInicial, dataFinal.ToFinalDia());
            }
            else
            {
                movimentacaoEspecificacao = MovimentacaoSpecification.PorDataEmissao(movimentacaoEspecificacao,
                    dataInicial, dataFinal.ToFinalDia());
            }

            // These movements are enumerated again in the per-company loop.
            var movimentos = _movimentacaoRepositoryRead.Find(movimentacaoEspecificacao);

            // Groups by company reference and takes name and CPF/CNPJ from the last movement in
            // each group. The result is one entry per distinct company found.
            var listaEmpresas = movimentos.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia }).Select(x => new {
                CpfCnpj = x.Last().Empresa.CpfCnpjFormatado,
                Nome = x.Last().Empresa.Nome,
                empresaRef = x.Key.PessoaReferencia
            }).ToListEmptyWhenNull();

            // Holds rows from every company for the final PreencherSubgrupos call.
            var listaMovimentados = new List<ItemMovimentadoDto>();

            foreach (var empresa in listaEmpresas)
            {
                // Groups this company's items by code, description, brand, product reference, name
                // and CPF/CNPJ, and sums quantities and totals. Example: items with the same code
                // but different Marca values stay as separate rows. TotalBrutoLiquido receives the
                // summed TotalLiquido, TotalCusto is 0 and CodigoAuxiliar is empty.
                listaMovimentados.AddRange(movimentos.Where(movimentacao => movimentacao.Empresa.PessoaReferencia == empresa.empresaRef)
                                                .SelectMany(movimentacao => movimentacao.Itens)
                                                .Select(estoqueMovimentacao => new
                                                {
                                                    estoqueMovimentacao.CodigoInterno,
                                                    estoqueMovimentacao.Descricao,
                                                    estoqueMovimentacao.Marca,
                                                    estoqueMovimentacao.ProdutoServicoEmpresaReferencia,
                                                    Nome = empresa.Nome,
                                                    CpfCnpjFormatado = empresa.CpfCnpj,
                                                    estoqueMovimentacao.Qtde,
                                                    estoqueMovimentacao.TotalBruto,
                                                    estoqueMovimentacao.TotalDespesaAcessoria,
                                                    estoqueMovimentacao.TotalSeguro,
                                                    estoqueMovimentacao.TotalLiquido,
                                                    estoqueMovimentacao.TotalFrete,
                                                    estoqueMovimentacao.TotalIpi,
                                                    estoqueMovimentacao.TotalImpostos,
                                                    estoqueMovimentacao.TotalDesconto,
                                                    estoqueMovimentacao.TotalSt,
                                                    estoqueMovimentacao.TotalImpostoImportacao,
                                                    estoqueMovimentacao.PisValor,
                                                    estoqueMovimentacao.CofinsValor,
                                                    estoqueMovimentacao.TotalVaf,
                                                    estoqueMovimentacao.TotalFunrural
                                                })
                                                .GroupBy(x => new {
                                                    x.CodigoInterno,
                                                    x.Descricao,
                                                    x.Marca,
                                                    x.ProdutoServicoEmpresaReferencia,
                                                    x.Nome,
                                                    x.CpfCnpjFormatado
                                                })
                                                .Select(x => new ItemMovimentadoDto
                                                {
                                                    CodigoInterno = x.Key.CodigoInterno,
                                                    Descricao = x.Key.Descricao,
                                                    Marca = x.Key.Marca,
                                                    ProdutoServicoEmpresaReferencia = x.Key.ProdutoServicoEmpresaReferencia,
                                                    Qtde = x.Sum(e => e.Qtde),
                                                    TotalBruto = x.Sum(e => e.TotalBruto),
                                                    TotalBrutoLiquido = x.Sum(e => e.TotalLiquido),
                                                    TotalDespesaAcessoria = x.Sum(e => e.TotalDespesaAcessoria),
                                                    TotalSeguro = x.Sum(e => e.TotalSeguro),
                                                    TotalFrete = x.Sum(e => e.TotalFrete),
                                                    TotalIpi = x.Sum(e => e.TotalIpi),
                                                    TotalCusto = 0,
                                                    TotalDesconto = x.Sum(e => e.TotalDesconto),
                                                    TotalImpostos = x.Sum(e => e.TotalImpostos),
                                                    TotalSt = x.Sum(e => e.TotalSt),
                                                    Nome = x.Key.Nome,
                                                    CodigoAuxiliar = "",
                                                    TotalImpostoImportacao = x.Sum(e => e.TotalImpostoImportacao),
                                                    PisValor = x.Sum(e => e.PisValor),
                                                    CofinsValor = x.Sum(e => e.CofinsValor),
                                                    TotalVaf = x.Sum(e => e.TotalVaf),
                                                    TotalFunrural = x.Sum(e => e.TotalFunrural),
                                                }));
            }

            // Called once with the complete list after the loop, matching the line report.
            PreencherSubgrupos(listaMovimentados);

            return listaMovimentados;
        }
    }
}
