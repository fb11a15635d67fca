/*
 * Flattens one company product into a tax-listing DTO, combining product data, stock, price and
 * the IPI, PIS/COFINS, state ICMS and IBS/CBS tax settings into codes and percentages. Every
 * state-dependent field is chosen the same way: find the state entry whose IBGE code equals
 * codigoUf, then call ObterPercentual(classificacao) on it. Non-taxed variants are recognised by
 * type checks and reported as zero. The using alias separates the IBS/CBS taxed-percentual
 * interface from the state one of the same name, since both are used here.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using System;
using System.Linq;
using IPercentualTributadoIbsCbs = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualTributado;
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IProdutoServicoEmpresaRepositoryRead
    {
        private sealed partial class ProjecaoProdutoTributos
        {
            /// <summary>
            /// Every argument except tributacaoIbsCbs is dereferenced directly, so a null there
            /// throws. A null tributacaoIbsCbs is allowed: its fields become an empty string or
            /// zero. State lookups use First or Single. If no state entry matches codigoUf, they
            /// throw InvalidOperationException. Single also throws when more than one entry
            /// matches.
            /// </summary>
            internal ProdutoTributosListaDto Projetar(ProdutoEmpresa produtoEmpresa, Produto produto, Estoque estoque, Preco preco, TributacaoIPI tributacaoIpi, TributacaoPISCOFINS tributacaoPisCofins, TributacaoEstadual tributacaoEstadual, TributacaoIbsCbs tributacaoIbsCbs)
            {
                // Codes are zero-padded by format string. A CFOP of 102 becomes "0102", a CST of 0
                // becomes "00" and an IBS/CBS CST of 10 becomes "010". For each percentage, the
                // rate is read only when the tax object implements the taxed interface; otherwise
                // it is decimal.Zero. The IBS/CBS percentages use ?. on tributacaoIbsCbs, which
                // makes the expression a nullable decimal, so the trailing ?? decimal.Zero turns
                // it back into a plain value. CstIbsCbs still calls First when tributacaoIbsCbs is
                // present, so a missing entry for codigoUf throws there. The natureza-receita
                // codes fall back to an empty string when the cast or its NaturezaReceita yields
                // null.
                var dto = new ProdutoTributosListaDto
                {
                    Id = HelperObjectId.ToStringEmptyWhenDefault(produtoEmpresa.Id),
                    Ativo = produto.Ativo,
                    CodigoInterno = produto.CodigoInterno,
                    CodigoBarras = produto.CodigoBarras,
                    Descricao = HelperString.ToStringEmptyWhenNull(HelperString.RemoverCaracteresNaoImprimiveis(produto.Descricao)),
                    Ncm = produtoEmpresa.NcmNbs.Codigo,
                    Cfop = tributacaoEstadual.UfsTributacao.First(uf => uf.Uf.CodigoIbge == codigoUf).ObterPercentual(classificacao).OperacaoFiscal.Cfop.Codigo.ToString("0000"),
                    CstIpi = tributacaoIpi.IpiSaida.CstIPI.Codigo.ToString("00"),
                    PercentualIpi = tributacaoIpi.IpiSaida is IIPITributado
                        ? HelperObject.To<IIPITributado>(tributacaoIpi.IpiSaida).PercentualIpi
                        : decimal.Zero,
                    CstCofins = tributacaoPisCofins.COFINSSaida.CstPISCOFINS.Codigo.ToString("00"),
                    PercentualCofins = tributacaoPisCofins.COFINSSaida is IPISCOFINSTributado
                        ? HelperObject.To<IPISCOFINSTributado>(tributacaoPisCofins.COFINSSaida)?.Percentual ?? decimal.Zero
                        : decimal.Zero,
                    CstPis = tributacaoPisCofins.PISSaida.CstPISCOFINS.Codigo.ToString("00"),
                    PercentualPis = tributacaoPisCofins.PISSaida is IPISCOFINSTributado
                        ? HelperObject.To<IPISCOFINSTributado>(tributacaoPisCofins.PISSaida)?.Percentual ?? decimal.Zero
                        : decimal.Zero,
                    Cst = tributacaoEstadual.UfsTributacao.First(uf => uf.Uf.CodigoIbge == codigoUf).ObterPercentual(classificacao).SituacaoTributaria.Codigo.ToString("00"),
                    CstIbsCbs = tributacaoIbsCbs?.UfsTributacao?.First(uf => uf.Uf.CodigoIbge == codigoUf)?.ObterPercentual(classificacao)?.SituacaoTributaria?.Codigo.ToString("000") ?? "",
                    ClassificacaoTributariaIbsCbs = HelperObject.IsNull(tributacaoIbsCbs)
                        ? ""
                        : tributacaoIbsCbs?.UfsTributacao
                            .Where(ufTributacao => ufTributacao != null && ufTributacao.Uf?.CodigoIbge == codigoUf)
                            .Select(ufTributacao => new { ufTributacao, percentual = ufTributacao.ObterPercentual(classificacao) })
                            .Select(item => ObterClassificacaoTributariaIbsCbs(item.ufTributacao, item.percentual))
                            .Single(),
                    PercentualBaseIcms = tributacaoEstadual.UfsTributacao
                        .Where(ufTributacao => ufTributacao.Uf.CodigoIbge == codigoUf)
                        .Select(ufTributacao => new { ufTributacao, percentual = ufTributacao.ObterPercentual(classificacao) })
                        .Select(item => item.percentual is IPercentualTributado
                            ? HelperObject.To<IPercentualTributado>(item.percentual)?.PercentualBaseCalculo ?? decimal.Zero
                            : decimal.Zero)
                        .Single(),
                    PercentualBaseIbsCbs = HelperObject.IsNull(tributacaoIbsCbs)
                        ? decimal.Zero
                        : tributacaoIbsCbs?.UfsTributacao
                            .Where(ufTributacao => ufTributacao != null && ufTributacao.Uf?.CodigoIbge == codigoUf)
                            .Select(ufTributacao => new { ufTributacao, percentual = ufTributacao.ObterPercentual(classificacao) })
                            .Select(item => item.percentual is IPercentualTributadoIbsCbs
                                ? HelperObject.To<IPercentualTributadoIbsCbs>(item.percentual)?.PercentualBaseCalculo ?? decimal.Zero
                                : decimal.Zero)
                            .Single() ?? decimal.Zero,
                    PercentualIcms = tributacaoEstadual.UfsTributacao
                        .Where(ufTributacao => ufTributacao.Uf.CodigoIbge == codigoUf)
                        .Select(ufTributacao => new { ufTributacao, percentual = ufTributacao.ObterPercentual(classificacao) })
                        .Select(item => item.percentual is IPercentualTributado
                            ? HelperObject.To<IPercentualTributado>(item.percentual).PercentualIcms
                            : decimal.Zero)
                        .Single(),
                    PercentualIbs = HelperObject.IsNull(tributacaoIbsCbs)
                        ? decimal.Zero
                        : tributacaoIbsCbs?.UfsTributacao
                            .Where(ufTributacao => ufTributacao != null && ufTributacao.Uf?.CodigoIbge == codigoUf)
                            .Select(ufTributacao => new { ufTributacao, percentual = ufTributacao.ObterPercentual(classificacao) })
                            .Select(item => item.percentual is IPercentualTributadoIbsCbs
                                ? HelperObject.To<IPercentualTributadoIbsCbs>(item.percentual)?.AliquotaIbs ?? decimal.Zero
                                : decimal.Zero)
                            .Single() ?? decimal.Zero,
                    PercentualCbs = HelperObject.IsNull(tributacaoIbsCbs)
                        ? decimal.Zero
                        : tributacaoIbsCbs?.UfsTributacao
                            .Where(ufTributacao => ufTributacao != null && ufTributacao.Uf?.CodigoIbge == codigoUf)
                            .Select(ufTributacao => new { ufTributacao, percentual = ufTributacao.ObterPercentual(classificacao) })
                            .Select(item => item.percentual is IPercentualTributadoIbsCbs
                                ? HelperObject.To<IPercentualTributadoIbsCbs>(item.percentual)?.AliquotaCbs ?? decimal.Zero
                                : decimal.Zero)
                            .Single() ?? decimal.Zero,
                    PercentualIcmsEcf = tributacaoEstadual.TributacaoEcf?.Percentual ?? decimal.Zero,
                    TributacaoEcf = tributacaoEstadual.TributacaoEcf?.Tributacao ?? Tributacao.NaoTributado,
                    Cest = produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria,
                    DataUltimaConsultaTributaria = produtoEmpresa.DataUltimaConsultaTributaria,
                    CodigoNaturezaReceitaPis = HelperObject.To<IPisCofinsNaturezaReceita>(tributacaoPisCofins.PISSaida)?.NaturezaReceita?.Codigo.ToString() ?? string.Empty,
                    CodigoNaturezaReceitaCofins = HelperObject.To<IPisCofinsNaturezaReceita>(tributacaoPisCofins.COFINSSaida)?.NaturezaReceita?.Codigo.ToString() ?? string.Empty,
                    EstoqueReferencia = HelperObjectId.ToStringEmptyWhenDefault(estoque.Id),
                    QuantidadeEstoque = estoque.Quantidade,
                    CodigoIMendes = produto.CodigoIMendes,
                    Refeicao = produto.Refeicao,
                    InativarSaneamento = produto.InativarSaneamento,
                    InativarSaneamentoAutomatizado = produto.InativarSaneamentoAutomatizado,
                    CodigoBarrasArtificial = produto.CodigoBarrasArtificial,
                    PrecoCusto = preco.Custo.Valor,
                    PrecoVenda = preco.Venda.Valor,
                    TipoItem = TipoItemProjection.ProjectedAsDto(produto.TipoItem)
                };

                // produtoEmpresa is already typed as ProdutoEmpresa, so this cast is checked for
                // null before any member is read.
                var produtoEmpresaBeneficio = HelperObject.To<ProdutoEmpresa>(produtoEmpresa);
                // The benefit code ends up as an empty string in two cases. Either the cast gave
                // null, or CodigoBeneficioFiscalUf itself is null, which ToStringEmptyWhenNull
                // converts to "". The DTO therefore never carries null here.
                dto.CodigoBeneficioFiscal = (produtoEmpresaBeneficio == null ? null : HelperString.ToStringEmptyWhenNull(produtoEmpresaBeneficio.CodigoBeneficioFiscalUf)) ?? string.Empty;

                // A second cast of the same object feeds the presumed-credit benefit code,
                // following the same null handling as the state benefit code above.
                var produtoEmpresaPresumido = HelperObject.To<ProdutoEmpresa>(produtoEmpresa);
                // This mirrors the line for CodigoBeneficioFiscal. A null cast or a null
                // CodigoBeneficioFiscalCreditoPresumido both produce an empty string.
                dto.CodigoBeneficioFiscalPresumido = (produtoEmpresaPresumido == null ? null : HelperString.ToStringEmptyWhenNull(produtoEmpresaPresumido.CodigoBeneficioFiscalCreditoPresumido)) ?? string.Empty;

                // A null cast gives a presumed-credit percentage of zero rather than a nullable
                // value, consistent with the other percentage fields.
                dto.PercentualPresumido = HelperObject.To<ProdutoEmpresa>(produtoEmpresa)?.PercentualCreditoPresumido ?? decimal.Zero;
                // The returned DTO has been filled by the initializer and the three assignments
                // above. No field is left null except those copied unchanged from the product or
                // the company product.
                return dto;
            }
        }
    }
}
