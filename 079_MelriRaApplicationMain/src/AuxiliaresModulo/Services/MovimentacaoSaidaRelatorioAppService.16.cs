/*
 * Builds a per-item PIS/COFINS tax report of sales documents in a date range, limited to products
 * or services of one type. The method first loads the matching products, then uses their ids to
 * query completed, active sale movements, scoped to the user's company unless the report is
 * consolidated. It groups those movements by company and, for each company, keeps the items that
 * are not cancelled and whose product is in the loaded set. Each item becomes a row of display
 * fields, and identical rows are merged into one DTO per distinct combination.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.SituacoesTributarias;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// The result is a new list, so it is empty, not null, when no movement or item matches.
        /// When consolidado is false, usuarioIdentity must be non-null because its IdEmpresa is
        /// read while building the query; when true it is not read.
        /// </summary>
        public IEnumerable<ItemMovimentadoTributacaoPisCofinsDto> ObterItensVendidosComTributacaoPisCofins(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            // These products drive both the movement query and the later item filter, so a type
            // with no products yields no ids to match.
            var produtosServicos = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(tipo));
            // The specification is built from the inside out. It starts from an active filter,
            // either across all companies or for the user's company, then adds the
            // completed-status, emission-date and product-reference filters. The resulting
            // specification is ANDed with an OR of seven sale document types. Last come the
            // non-return operation filter and the NFC-e versus financial-item filter.
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(MovimentacaoSpecification.And(
                                                                    MovimentacaoSpecification.PorProdutoServicoReferencia(
                                                                    MovimentacaoSpecification.PorDataEmissao(
                                                                    MovimentacaoSpecification.PorSituacaoConcluido(consolidado
                                                                                                                   ? Domain.Core.EntitySpecification<Movimentacao>.Ativo()
                                                                                                                   : Domain.Core.EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                                                                                                                      usuarioIdentity.IdEmpresa)), dataInicial, dataFinal), produtosServicos.Select(x => x.Id).ToArray())),
                                                                    MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.NotaFiscalConsumidorEletronica>(
                                                                                                                          MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.RegistroVenda>(
                                                                                                                          MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.NotaFiscalServico>(
                                                                                                                          MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.NotaFiscalEletronicaSaida>(
                                                                                                                          MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.NotaFiscalManual>(
                                                                                                                          MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscalEletronico>(
                                                                                                                          MovimentacaoSpecification.PorTipo<
                                                                                                                             Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscal>())))))))));
            // Builds one entry per company, keyed by its PessoaReferencia; the CNPJ and name come
            // from the last movement in each group.
            var empresas = movimentacoes.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia })
                                                .Select(x => new
                                                {
                                                    Cnpj = x.Last().Empresa.CpfCnpjFormatado,
                                                    Nome = x.Last().Empresa.Nome,
                                                    Id = x.Key.PessoaReferencia
                                                }).ToListEmptyWhenNull();

            // Rows are appended company by company and are never merged across companies. If the
            // same product sells on the same day in two companies, it therefore gives two rows.
            var resultado = new List<ItemMovimentadoTributacaoPisCofinsDto>();
            // Runs once per company that has at least one matching movement, so the number of
            // companies equals the number of distinct PessoaReferencia values found.
            foreach (var empresa in empresas)
            {
                // The product check is repeated per item so that items of a matching movement
                // whose product is outside the chosen type are dropped. Cancelled items, and items
                // that do not implement IItemDocumentoFiscal, are skipped as well.
                var items = movimentacoes.Where(x => x.Empresa.PessoaReferencia == empresa.Id)
                                           .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado && i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x => x.Id).ToArray())));

                // DataHora is cut to its date, so items sold at different times on one day share a
                // key. The barcode is filled only when the product converts to ProdutoHistorico.
                // The specifier code and CST/CSOSN are filled only when the item converts to
                // IItemDocumentoAuxiliarProduto. When that conversion yields null, CstCsosn
                // becomes an empty string and CstCsosnToText becomes " - ", because the null on
                // the right interpolates as empty.
                resultado.AddRange(items.Select(item => new
                                                        {
                                                            CodigoInterno = item.ProdutoServico.CodigoInterno,
                                                            CodigoBarras = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras,
                                                            Descricao = item.ProdutoServico.Descricao,
                                                            DataHora = item.DataHora.Date,
                                                            NcmnbsCodigo = item.NCMNBS.Codigo,
                                                            CodigoEspecificadorSubstituicaoTributaria = item.To<IItemDocumentoAuxiliarProduto>()?.CodigoEspecificadorSubstituicaoTributaria,
                                                            Cfop = item.OperacaoFiscal.Cfop.Codigo,
                                                            Quantidade = item.Quantidade,
                                                            Total = item.Total,
                                                            CstPisToText = $"{item.PIS.CstPISCOFINS.Codigo.ToStringLeftZero(2)} - {item.PIS.CstPISCOFINS.Descricao}",
                                                            CstCofinsToText = $"{item.COFINS.CstPISCOFINS.Codigo.ToStringLeftZero(2)} - {item.COFINS.CstPISCOFINS.Descricao}",
                                                            CstCsosnToText = $"{item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.SituacaoTributaria.Codigo.ToStringOrEmpty() ?? string.Empty} - {item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.SituacaoTributaria.Descricao}",
                                                            CstPis = item.PIS.CstPISCOFINS.Codigo.ToStringLeftZero(2),
                                                            CstCofins = item.COFINS.CstPISCOFINS.Codigo.ToStringLeftZero(2),
                                                            CstCsosn = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.SituacaoTributaria.Codigo.ToStringOrEmpty() ?? string.Empty
                                                        })
                                                        .GroupBy(g => new
                                                        {
                                                            g.CodigoInterno,
                                                            g.CodigoBarras,
                                                            g.Descricao,
                                                            g.DataHora,
                                                            g.NcmnbsCodigo,
                                                            g.CodigoEspecificadorSubstituicaoTributaria,
                                                            g.Cfop,
                                                            g.CstPisToText,
                                                            g.CstCofinsToText,
                                                            g.CstCsosnToText,
                                                            g.CstPis,
                                                            g.CstCofins,
                                                            g.CstCsosn
                                                        })
                                                        .Select(x => new ItemMovimentadoTributacaoPisCofinsDto(x.Key.CodigoInterno, x.Key.CodigoBarras, x.Key.Descricao, x.Key.DataHora, x.Key.NcmnbsCodigo, x.Key.CodigoEspecificadorSubstituicaoTributaria, x.Key.Cfop, x.Key.CstPisToText,
                                                                                                               x.Key.CstCofinsToText, x.Key.CstCsosnToText, x.Key.CstPis, x.Key.CstCofins, x.Key.CstCsosn)));
            }

            // The result holds one DTO per distinct key combination per company. For example, two
            // sales of one product on the same day with the same CFOP and CST codes give one row,
            // while a different day or CFOP gives a second row.
            return resultado;
        }
    }
}
