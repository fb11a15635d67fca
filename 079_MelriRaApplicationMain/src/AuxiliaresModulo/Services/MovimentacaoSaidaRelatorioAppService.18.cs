/*
 * Produces three sales reports. Each one builds a Movimentacao specification, runs it through
 * _movimentacaoRepositoryRead, and shapes the result in memory with LINQ. Every method starts from
 * either all active records (consolidado) or only the active records of the caller's company, then
 * narrows by concluded status and emission date before applying its own filter. The location
 * report groups sold items per company and per code, description and unit price. The agreement
 * report groups movements per customer and agreement. The seller report hands the filtered
 * movements straight to a projection extension.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosCaixa;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns one ItemMovimentadoDto per company and per distinct code, description and unit
        /// price among active products at the given location sold in the period. A product sold at
        /// 10 and at 12 therefore yields two rows for the same company.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorLocalizacao(
            DateTime dataInicial,
            DateTime dataFinal,
            string localizacaoReferencia,
            bool consolidado,
            IUsuarioIdentity usuarioIdentity)
        {
            // The active products at the location are used three ways: their ids narrow the query,
            // their ids filter the items again in memory, and their stock is summed per internal
            // code for QuantidadeEstoqueAtual.
            var ProdutosServicosEmpresaPorLocalizacao =
                _produtoServicoEmpresaRepositoryRead.Find(
                    ProdutoServicoEmpresaSpecifications.PorLocalizacao(
                        ProdutoServicoEmpresaSpecifications.PorAtivo(),
                        localizacaoReferencia
                    )
                );

            // Read the specification from the inside out. The base is active records (all, or the
            // caller's company), then concluded movements, then the emission date range, then
            // movements referencing a location product. That is ANDed with an OR chain of seven
            // sale document types, and the result is wrapped by the devolution-nature filter and
            // the outermost filter as named.
            ISpecification<Movimentacao> specification = 
                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                        MovimentacaoSpecification.And(
                            MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                                MovimentacaoSpecification.PorDataEmissao(
                                    MovimentacaoSpecification.PorSituacaoConcluido(
                                        consolidado ? 
                                            EntitySpecification<Movimentacao>.Ativo() : 
                                            EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                                        dataInicial, 
                                        dataFinal),
                                        ProdutosServicosEmpresaPorLocalizacao.Select(x => x.Id).ToArray()),
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                            MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                            MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                            MovimentacaoSpecification.PorTipo<CupomFiscal>()
            )))))))));

            // These movements are enumerated once for the company grouping and again for each
            // company in the loop below.
            IEnumerable<Movimentacao> movimentacoesPorProdutosServicosEmpresa = _movimentacaoRepositoryRead.Find(specification);

            // Groups by the company's PessoaReferencia, reached through a cast of Empresa to
            // PessoaHistorico; a non-PessoaHistorico company throws InvalidCastException. The
            // CPF/CNPJ and name come from the last movement in each group.
            var empresas = HelperIEnumerable.ToListEmptyWhenNull(movimentacoesPorProdutosServicosEmpresa.GroupBy(movimentacao => new { PessoaReferencia = ((PessoaHistorico)movimentacao.Empresa).PessoaReferencia })
                .Select(x => new { CpfCnpj = ((PessoaHistorico)x.Last().Empresa).CpfCnpjFormatado,
                                   RazaoSocial = ((PessoaHistorico)x.Last().Empresa).Nome,
                                   PessoaReferencia = x.Key.PessoaReferencia })
            );

            // Stays empty, and is returned empty, when no movement matched.
            var dataSourceItemMovimentado = new List<ItemMovimentadoDto>();

            // Rows are appended company by company, so the output follows the company grouping
            // order.
            foreach (var empresa in empresas)
            {
                // Items must be IItemDocumentoFiscal, not cancelled, with a fiscal operation that
                // moves both stock and finance, and reference a location product.
                // To<ItemDocumentoFiscalSaidaProduto>()?. leaves EstoqueMovimentacao null for
                // other item types, which makes their cost terms 0. The cost fields are sums, not
                // averages: two items with unit cost 5 give CustoUnitario 10. For each item,
                // average cost is TotalCustoMedio / TotalEntrada when TotalEntrada > 0 (100 / 4 =
                // 25); otherwise it is the stored CustoMedioUnitario.
                dataSourceItemMovimentado.AddRange(
                    movimentacoesPorProdutosServicosEmpresa.
                        Where(m => m.Empresa.Pessoa.PessoaReferencia == empresa.PessoaReferencia).
                            SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.ProdutoServicoEmpresaReferencia.In(ProdutosServicosEmpresaPorLocalizacao.Select(x => x.Id).ToArray())))
                                .Select(item => new
                                {
                                    item.ProdutoServico.CodigoInterno,
                                    item.ProdutoServico.Descricao,
                                    item.Quantidade,
                                    item.PrecoUnitario,
                                    item.TotalDesconto,
                                    item.Total,
                                    item.To<ItemDocumentoFiscalSaidaProduto>()?.EstoqueMovimentacao,
                                    item.TotalOutrasDespesas
                            })
                            .GroupBy(g => new { g.CodigoInterno, g.Descricao, g.PrecoUnitario })
                            .Select(x => new ItemMovimentadoDto
                            {
                                CodigoInterno = x.Key.CodigoInterno,
                                Descricao = x.Key.Descricao,
                                Quantidade = x.Sum(pss => pss.Quantidade),
                                  ValorUnitario = x.Key.PrecoUnitario,
                                  TotalDespesaAcessoria = x.Sum(pss => pss.TotalOutrasDespesas),
                                  ValorTotal = x.Sum(pss => pss.Total),
                                CustoUnitario = x.Sum(pss => pss.EstoqueMovimentacao != null ? pss.EstoqueMovimentacao.CustoUnitario : 0),
                                CustoTotal = x.Sum(pss => pss.EstoqueMovimentacao != null ? pss.EstoqueMovimentacao.CustoTotal : 0),
                                CustoMedioUnitario = x.Sum(pss => pss.EstoqueMovimentacao != null ? (pss.EstoqueMovimentacao.TotalEntrada > 0 ?
                                                                                                    pss.EstoqueMovimentacao.TotalCustoMedio / pss.EstoqueMovimentacao.TotalEntrada :
                                                                                                    pss.EstoqueMovimentacao.CustoMedioUnitario) : 0),
                                QuantidadeEstoqueAtual = ProdutosServicosEmpresaPorLocalizacao.Where(p => p.CodigoInterno == x.Key.CodigoInterno).Sum(p => p.QuantidadeEstoqueAtual),
                                ResumoEmpresa = new ResumoEmpresaItemMovimentadoDto
                                {
                                    RazaoSocial = empresa.RazaoSocial,
                                    CpfCnpj = empresa.CpfCnpj
                                }
                            })
                );
            }

            // Each company contributes zero or more rows, each tagged with that company's name and
            // document.
            return dataSourceItemMovimentado;
        }

        /// <summary>
        /// Returns one MovimentacaoPorConvenioDto per customer and agreement. Each carries contact
        /// data and that customer's movements in the period.
        /// </summary>
        public IEnumerable<MovimentacaoPorConvenioDto> ObterMovimentacoesPorConvenio(
            DateTime dataInicial,
            DateTime dataFinal,
            string convenioReferencia,
            bool consolidado,
            IUsuarioIdentity usuarioIdentity)
        {
            // With consolidado, every company's active movements are included; otherwise only
            // those of usuarioIdentity.IdEmpresa.
            ISpecification<Movimentacao> specification = consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // A null or empty reference selects any movement that has an agreement; otherwise only
            // movements of that agreement are kept. Both branches also require concluded status.
            if (string.IsNullOrEmpty(convenioReferencia))
                specification = MovimentacaoSpecification.PorSituacaoConcluido(
                    MovimentacaoSpecification.ComConvenio(specification));
            else
                specification = MovimentacaoSpecification.PorSituacaoConcluido(
                    MovimentacaoSpecification.PorConvenio(specification, convenioReferencia));

            // The range is applied to the emission date here, while the seller report filters on
            // emission date and time.
            specification = MovimentacaoSpecification.PorDataEmissao(specification, dataInicial, dataFinal);

            // The grouping key is customer name plus agreement reference. Two customers with the
            // same name under one agreement therefore land in one group.
            return _movimentacaoRepositoryRead.Find(specification)
                                              .GroupBy(g => new { Nome = g.Pessoa.Nome,
                                                                  ConvenioReferencia = g.To<IMovimentacaoConvenio>().Convenio.PessoaReferencia })
                                              .Select(arg =>
                                              {
                                                  // A group from GroupBy always has at least one
                                                  // element, so this is never null here. Telephone,
                                                  // customer reference and agreement details are all
                                                  // taken from this first movement.
                                                  var primeiraMovimentacao = arg.FirstOrDefault();

                                                  // The agreement name has non-printable characters
                                                  // removed. The group's movements are projected with
                                                  // the argument 1.
                                                  return new MovimentacaoPorConvenioDto
                                                  {
                                                      Cliente = arg.Key.Nome.ToStringEmptyWhenNull(),
                                                      Telefone = primeiraMovimentacao.Pessoa.TelefonePrincipal.ToStringEmptyWhenNull(),
                                                      ClienteReferencia = primeiraMovimentacao.Pessoa.PessoaReferencia.ToString(),
                                                      Convenio = primeiraMovimentacao.To<IMovimentacaoConvenio>().Convenio.Nome.RemoverCaracteresNaoImprimiveis(),
                                                      ConvenioDocumento = primeiraMovimentacao.To<IMovimentacaoConvenio>().Convenio.CpfCnpjFormatado,
                                                      Movimentacoes = arg.ProjectedAsCollectionMovimentacaoRelatorioBaseDto(1)
                                                  };
                                              })
                                              .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Returns the movements of one seller in the period, projected to report rows, filtered by
        /// the search origin matching origemDto.Codigo.
        /// </summary>
        public IEnumerable<MovimentacaoRelatorioBaseDto> ObterMovimentacoesPorVendedor(
            DateTime dataInicial,
            DateTime dataFinal,
            string vendedorReferencia,
            CodigoDescricaoDto origemDto,
            bool consolidado,
            IUsuarioIdentity usuarioIdentity)
        {
            // OrigensPesquisaMovimentacao.Dados is searched by code, and the matching entry's
            // Codigo feeds the origin filter below.
            var origemPesquisaMovimentacao = OrigensPesquisaMovimentacao.Dados.FirstOrDefault(x => x.Codigo == origemDto.Codigo);
            // Same starting point as the other reports: all active records when consolidado,
            // otherwise those of the caller's company.
            ISpecification<Movimentacao> specification = consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // Evaluated inner first: emission date-time range, concluded status, origin, normal
            // emission purpose, then the outermost filter. Each inner assignment is overwritten by
            // the outer one, so the result equals one nested expression.
            specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                specification = MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    specification = MovimentacaoSpecification.PorOrigem(
                        specification = MovimentacaoSpecification.PorSituacaoConcluido(
                            specification = MovimentacaoSpecification.PorDataHoraEmissao(specification, dataInicial, dataFinal)), origemPesquisaMovimentacao.Codigo)));
            
            // Applied last, narrowing the composed specification to the given seller reference.
            specification = MovimentacaoSpecification.PorVendedor(specification, vendedorReferencia);

            // Runs the fully composed specification through the read repository.
            var movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            // The seller reference is passed along with 1 to the projection that builds the report
            // rows.
            return movimentacoes.ProjectedAsCollectionMovimentacaoRelatorioBaseDto(1, vendedorReferencia);                                            
        }                                      
    }
}
