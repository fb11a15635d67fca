/*
 * Builds report data about sales movements of one company from stored Movimentacao records.
 * ConsultarAgrupadoFiltroCompletoMesmoPreco groups sold items by product into rows with average
 * prices, totals, stock entries, component items and fuel-dispensing records; the two private
 * helpers at the end build those last two lists. ConsultarMovimentacaoGetNomeNumero and
 * ConsultarMovimentacaoGetByKeyNfce return sale documents with their instalments (Parcelas) folded
 * into one payment entry per payment code, plus a separate entry for the GerarPagamentoSTI code.
 * Each public method first writes an EmpresaDto into its filter and then opens a repository
 * through RepositoryFactory, blocking on each query with .Result.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.Contadores;
using MelriRa.Application.Core.Projections.EmpresasComplementacoes;
using MelriRa.Application.Core.Projections.Financeiros;
using MelriRa.Application.Core.Projections.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Base;
using MelriRa.Application.Main.Dto.Cadastros.Fornecedores;
using MelriRa.Application.Main.Dto.Cadastros.FuncionariosUsuarios;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.Adquirentes;
using MelriRa.Application.Main.Dto.Financeiros.Pagamentos;
using MelriRa.Application.Main.Dto.MenuccaHelper;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.CaixaGeral;
using MelriRa.Application.Main.Dto.Movimentacoes.Financeiros.Parcelas;
using MelriRa.Application.Main.Dto.Movimentacoes.Gets.Nfce;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core.Extensions;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Volumes;
using MelriRa.Domain.Main.Definitions.CadastrosDefs.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Definitions.MovimentacoesDefs;
using MelriRa.Domain.Main.Definitions.MovimentacoesDefs.FinanceiroMov.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Repositories;
using MoreLinq;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Produces one row per product sold in the period, with price and quantity figures summed
        /// over every matching sale. When filtroItens is given, rows are limited to its
        /// CodigoProdutoServico. FiltroFornecedorCliente decides which sales count: every sale,
        /// only client sales, or only supplier sales. Any other value leaves the item list empty,
        /// so the method returns an empty list.
        /// </summary>
        public List<ItemMovimentadoDto> ConsultarAgrupadoFiltroCompletoMesmoPreco(MovimentacaoSaidaRelatorioFiltroDto filtroMovimentacoes, ItemMovimentadoFiltroDto filtroItens)
        {
            var movimentacoes = new List<Movimentacao>();
            var estoques = new List<Estoque>();
            // Company data is read once here, and only its Nome and CpfCnpjFormatado are copied
            // into every output row.
            var empresa = EmpresaComplementacaoByIdEmpresaProjection.ProjectedAsDto(new EmpresaComplementacao(), filtroMovimentacoes.IdEmpresa);

            // The repository queries below read Empresa.IdEmpresaReferencia, not the flat Id
            // fields, so the DTO has to be set before any query runs.
            filtroMovimentacoes.Empresa = new EmpresaDto()
            {
                IdEmpresa = filtroMovimentacoes.IdEmpresa,
                IdEmpresaReferencia = filtroMovimentacoes.IdEmpresaReferencia
            };

            if (filtroItens != null)
            {
                filtroItens.Empresa = new EmpresaDto()
                {
                    IdEmpresa = filtroMovimentacoes.IdEmpresa,
                    IdEmpresaReferencia = filtroMovimentacoes.IdEmpresaReferencia
                };
            }

            var repositorio = RepositoryFactory.CreateMain();
            var repositorioAbastecimento = RepositoryFactory.CreateAuxiliares();

            // Fuel-dispensing records for the same filter; each output row later keeps only the
            // records whose IdProduto matches its product.
            var abastecimentos = repositorioAbastecimento.FilterAbastecimentoRelatorio(filtroMovimentacoes);

            // Both filters were given the same Empresa values above, so the choice only decides
            // which object is read.
            var empresaVM = filtroItens == null ? filtroMovimentacoes.Empresa : filtroItens.Empresa;

            // The query uses the match-all predicate i => true and a projection string that
            // fetches only the listed fields, so company and date filtering happen in memory just
            // below.
            var retorno = repositorio.ConsultarVendasEPerdasMovimentacoes(i => true, "{_id:0,IdReferencia:1, DataHoraEmissao:1, DataHoraEntradaSaida:1, EmpresaReferencia:1, ItensDocumentoFiscal:1}")
                .Result.ToList();

            if (retorno != null)
            {
                // A null DataInicial or DataFinal leaves that end of the range open. Example:
                // DataInicial = 1st, DataFinal = null keeps every sale issued on or after the 1st.
                var filtro = retorno.Where(i => i.EmpresaReferencia.Equals(empresaVM.IdEmpresaReferencia)
                                        && ((filtroMovimentacoes.DataInicial == null || i.DataHoraEmissao >= filtroMovimentacoes.DataInicial) && (filtroMovimentacoes.DataFinal == null || i.DataHoraEmissao <= filtroMovimentacoes.DataFinal))).ToList();

                movimentacoes = filtro.Select(MovimentacaoImpressaoProjection.ProjectedAsEntity).ToList();
            }

            var produtosServicos = new List<ProdutoServico>();

            // With a positive CodigoProdutoServico only that one product is loaded; otherwise
            // every product of the company whose type is TenderTypes.Produto is loaded. Without
            // filtroItens the list stays empty, so no group finds a product and every Componentes
            // list comes back empty.
            if (filtroItens != null)
            {
                if (filtroItens.CodigoProdutoServico > 0)
                    produtosServicos.Add(repositorio.ConsultarProdutosServicos(i => i.CodigoInterno == filtroItens.CodigoProdutoServico).Result.FirstOrDefault());
                else
                    produtosServicos.AddRange(repositorio.ConsultarProdutosServicos(i => i.EmpresaReferencia == filtroItens.Empresa.IdEmpresaReferencia && i.ProdutoServico.TipoProdutoServico == TenderTypes.Produto).Result);
            }

            var produtosProcessar = movimentacoes.SelectMany(i => i.ItensDocumentoFiscal)
                .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x => x.Id).ToArray())).ToList();

            List<PessoaDto> pessoas = new List<PessoaDto>();

            var movimentacaoItensVendidos = new List<MovimentacaoItem>();
            var itemMovimentadoDto = new List<ItemMovimentadoDto>();

            switch (filtroMovimentacoes.FiltroFornecedorCliente)
            {
                case FiltroClienteFornecedor.Todos:
                    // TipoMovimentacao[0] requires at least one movement type in the filter. The
                    // people found here are looked up by reference and projected to PessoaDto
                    // before the sales are split.
                    var idPessoa = repositorio.ConsultarDocumentosFiscaisPessoasReferencias(null, filtroMovimentacoes.TipoMovimentacao[0],
                        filtroMovimentacoes.DataInicial, filtroMovimentacoes.DataFinal).Result;

                    var pessoa = repositorio.ConsultarPessoas(null, null, null, idPessoa, null, null).Result;
                    if (pessoa != null)
                        pessoas = pessoa.Select(PessoaProjection.ProjectedAsDto).ToList();
                    // movimentacaoItensVendidos is created empty just above and is the only source
                    // of items for the grouping below, so whatever this call adds becomes the
                    // report.
                    DivideMovimentacoesVendidasPorNota(movimentacoes, pessoas, movimentacaoItensVendidos);
                    break;
                case FiltroClienteFornecedor.TodosClientes:
                    // Person types are compared after ToLower on both sides, so a type stored as
                    // "CLIENTE" or "cliente" matches either way. A sale with no Vendas.Pessoa
                    // yields null and is dropped.
                    movimentacoes = movimentacoes.Where(i => i.Vendas.Pessoa?.Tipo.ToLower() == NaturezaPessoaHelper.Cliente.ToLower()).ToList();
                    // Unlike the in-memory filter above, these comparisons treat a null
                    // DataInicial or DataFinal as no match, so with an open bound no person
                    // reference is collected.
                    idPessoa = movimentacoes.Where(i => i.DataHoraEmissao >= filtroMovimentacoes.DataInicial && i.DataHoraEmissao <= filtroMovimentacoes.DataFinal).Select(i => i.Vendas.Pessoa.PessoaReferencia).ToList();
                    pessoa = repositorio.ConsultarPessoas(null, null, null, idPessoa, null, null).Result;

                    if (pessoa != null)
                        pessoas = pessoa.Select(PessoaProjection.ProjectedAsDto).ToList();
                    DivideMovimentacoesVendidasPorNota(movimentacoes, pessoas, movimentacaoItensVendidos);
                    break;
                case FiltroClienteFornecedor.TodosFornecedores:
                    movimentacoes = movimentacoes.Where(i => i.Vendas.Pessoa?.Tipo.ToLower() == NaturezaPessoaHelper.Fornecedor.ToLower()).ToList();

                    idPessoa = movimentacoes.Where(i => i.DataHoraEmissao >= filtroMovimentacoes.DataInicial && i.DataHoraEmissao <= filtroMovimentacoes.DataFinal).Select(i => i.Vendas.Pessoa.PessoaReferencia).ToList();
                    pessoa = repositorio.ConsultarPessoas(null, null, null, idPessoa, null, null).Result;

                    if (pessoa != null)
                        pessoas = pessoa.Select(PessoaProjection.ProjectedAsDto).ToList();

                    DivideMovimentacoesVendidasPorNota(movimentacoes, pessoas, movimentacaoItensVendidos);
                    break;
                default:
                    break;
            }

            // An item is kept only when its CodigoInterno equals the requested code exactly, so a
            // filter with code 0 keeps only items whose CodigoInterno is 0.
            if (filtroItens != null)
                itemMovimentadoDto = movimentacaoItensVendidos.Where(i => i.CodigoInterno == filtroItens.CodigoProdutoServico).Select(i => i.AsItemMovimentacao()).ToList();
            else
                itemMovimentadoDto = movimentacaoItensVendidos.Select(i => i.AsItemMovimentacao()).ToList();

            // Items are grouped by product reference, internal code and description, so the same
            // code with two different descriptions gives two rows. Preco is the summed Total
            // divided by the summed Quantidade, with the divisor never below 1. Example: totals
            // 10.00 and 5.00 for quantities 2 and 1 give 15.00 / 3 = 5.00; a group holding a
            // quantity of 0.5 with a total of 4.00 divides by 1 and gives 4.00.
            var itensAgrupados = itemMovimentadoDto.GroupBy(i => new { i.ProdutoServicoEmpresaReferencia, i.CodigoInterno, i.Descricao }).Select(i => new ItemMovimentadoDto()
            {
                CodigoInterno = i.Key.CodigoInterno,
                Descricao = i.Key.Descricao,
                Preco = HelperDecimal.TruncarDuasCasasDecimais(i.Sum(x => x.Total) / Math.Max(1, i.Sum(x => x.Quantidade))),
                PrecoBruto = HelperDecimal.TruncarDuasCasasDecimais(i.Sum(x => x.TotalBruto) / Math.Max(1, i.Sum(x => x.Quantidade))),
                Quantidade = i.Sum(x => x.Quantidade),
                Desconto = i.Sum(x => x.TotalDesconto),
                OutrasDespesas = i.Sum(x => x.TotalOutrasDespesas),
                Total = i.Sum(x => x.Total),
                AgruparPorValorUnitario = false,
                Estoque = i.Select(es => EstoqueProjection.ProjectedAsDto(es.EstoqueMovimentacao)).ToList(),
                Saldo = estoques.FirstOrDefault(x => x.Id == i.FirstOrDefault()?.EstoqueMovimentacao?.Id)?.QuantidadeSaldo ?? decimal.Zero,
                Empresa = empresa.Nome,
                CnpjEmpresa = empresa.CpfCnpjFormatado,
                Componentes = ObterComponentesItensVendidos(produtosServicos.FirstOrDefault(x => x.CodigoInterno == i.Key.CodigoInterno), i.Sum(x => x.Quantidade)),
                Abastecimentos = ObterAbastecimentosItensVendidos(abastecimentos.Where(x => x.Abastecimento.IdProduto.Equals(i.Key.ProdutoServicoEmpresaReferencia.ToString())), HelperDecimal.TruncarDuasCasasDecimais(i.Sum(x => x.Total) / Math.Max(1, i.Sum(x => x.Quantidade)))),
                QuantidadeMovimentacoes = i.Count()
            }.ProcessarEstoque().AgruparEstoque()).ToList();

            return itensAgrupados;
        }

        /// <summary>
        /// Returns the sale documents of the company issued between DataInicial and DataFinal,
        /// newest number first. Each returned document carries a FormaPagamento list built from its
        /// instalments. DataInicial must have a value, because .Value on a null nullable throws
        /// InvalidOperationException.
        /// </summary>
        public List<MovimentacaoNomeNumeroRetorno> ConsultarMovimentacaoGetNomeNumero(FiltroMovimentacoesGetDto filtro)
        {

            filtro.Empresa = new EmpresaDto()
            {
                IdEmpresa = filtro.IdEmpresa,
                IdEmpresaReferencia = filtro.IdEmpresaReferencia
            };

            var movimentacoesAgg = RepositoryFactory.CreateMain();

            // The repository receives Pagina * 100 and the document number next to the predicate.
            // Example: Pagina = 2 passes 200.
            var movimentacoesVM = movimentacoesAgg.ConsultarMovimentacoesGetPeloNumero(i => i.EmpresaReferencia == filtro.Empresa.IdEmpresaReferencia && i.TipoMovimentacao == TipoMovimentacaoHelper.GetVendas && i.DataHoraEmissao >= filtro.DataInicial.Value && i.DataHoraEmissao <= filtro.DataFinal, filtro.Pagina * 100, filtro.NumeroDocumentoFiscal).Result.ToList();

            // Only documents with Vendas set are projected. Sorting by Numero descending happens
            // in memory after projection.
            List<MovimentacaoNomeNumeroRetorno> movimentacoesNomeNumeroVM = movimentacoesVM.Where(i => i.Vendas != null).Select(MovimentacaoAbstractProjection.ProjectedAsDtoGetNomeNumero).OrderByDescending(i => i.Numero).ToList();

            decimal vlrCredenciadoraSTI = 0M;
            decimal vlrRestituir = 0M;

            foreach (MovimentacaoNomeNumeroRetorno movimentacao in movimentacoesNomeNumeroVM)
            {
                movimentacao.FormaPagamento = new List<FormaPagamentoDto>();
                List<FormaPagamentoDto> lFormaPagamento = new List<FormaPagamentoDto>();
                movimentacao.ConsultouFormasPagamentos = false;
                movimentacao.LiberalCancelamentoPdv = false;

                // Both accumulators restart for every document, so STI amounts and returned change
                // never carry over from one document to the next.
                vlrCredenciadoraSTI = 0;
                vlrRestituir = 0;

                // A document without Parcelas keeps the empty FormaPagamento list set above and
                // gets no STI entry.
                if (movimentacao.Parcelas == null)
                    continue;


                foreach (var parcela in movimentacao.Parcelas.Where(x => x.FormaPagamento != null))
                {
                    // Cancelled instalments are skipped. So is the only instalment that has a
                    // payment method, when that method's lower-cased name contains the literal
                    // checked here.
                    if ((parcela.Cancelado) || (movimentacao.Parcelas.Where(x => x.FormaPagamento != null).Count() == 1 && parcela.FormaPagamento.Nome.ToLower().Contains("hel")))
                        continue;

                    #region STI - Software para Tablete Inc.

                    // Outside version 1, a positive net value on the GerarPagamentoSTI code is
                    // added to the STI total instead of being listed under its own code.
                    if (VersaoMenuccaHelper.VersaoAtual != 1 && parcela.FormaPagamento.Codigo == filtro.GerarPagamentoSTI && parcela.VlrLiquido > 0)
                    {
                        vlrCredenciadoraSTI += parcela.VlrLiquido;
                        continue;
                    }
                    else if (
                       VersaoMenuccaHelper.VersaoAtual != 1 &&
                       movimentacao.VlrTroco > 0 && parcela.FormaPagamento.Codigo == filtro.GerarPagamentoSTI &&
                       (
                           parcela.Tefs?.Where(x => x.StatusTransacao != 0).Count() > 0 || movimentacao.Recebidos?.Count == 0 ||
                           movimentacao.Recebidos?.Where(r => r.VlrPagto > 0)?.Count() == 0
                       )
                   )
                    {
                        // This branch is reached only when the STI instalment's VlrLiquido is zero
                        // or less, because positive values are taken by the branch above.
                        // vlrRestituir holds how much change has already been counted against
                        // earlier STI instalments of the same document.
                        if ((movimentacao.VlrTroco - vlrRestituir) > 0)
                        {
                            decimal troco = 0;

                            if (VersaoMenuccaHelper.VersaoAtual == 3)
                            {
                                troco = (movimentacao.VlrTroco - vlrRestituir);
                                vlrCredenciadoraSTI += parcela.VlrLiquido - troco;
                            }
                            else
                            {
                                // The amount taken is the smaller of the remaining change and the
                                // instalment's VlrLiquido. Whatever is taken is added both to the
                                // STI total and to vlrRestituir.
                                troco = (movimentacao.VlrTroco - vlrRestituir) >= parcela.VlrLiquido ? parcela.VlrLiquido : (movimentacao.VlrTroco - vlrRestituir);
                                vlrCredenciadoraSTI += troco;
                                vlrRestituir += troco;
                            }

                            continue;
                        }
                    }

                    #endregion STI - Software para Tablete Inc.

                    //Validação: ignora a Carteira Digital do Menucca e as demais movimentações do tipo 'Carteira'
                    if (parcela.FormaPagamento.TipoMovimentacaoCaixa == TipoMovimentacaoCaixaHelper.Credenciadora && movimentacao.Vendas.ModalidadeFrete == "CapitaNaoSIGC" && !parcela.FormaPagamento.Nome.ToLower().Contains("rede"))
                        continue;

                    // Instalments are merged by payment code. Example: two instalments with code 3
                    // of 10.00 and 15.00 give one entry with VlrPagto 25.00, and the card list
                    // keeps the TipoPagamento of the first one.
                    if (lFormaPagamento.Any(x => x.Codigo == parcela.FormaPagamento.Codigo))
                    {
                        decimal valor = lFormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).VlrPagto;
                        valor += parcela.VlrParcela;

                        lFormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).VlrPagto = valor;

                        if (parcela.FormaPagamento.TipoMovimentacaoCaixa == TipoMovimentacaoCaixaHelper.Credenciadora)
                        {
                            valor = lFormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).VlrPagto;
                            valor += parcela.VlrParcela;

                            lFormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).ListaTipoCartao.Find(x => x.TipoCartao == (int)parcela.TipoPagamento).VlrPagto = valor;
                        }
                    }
                    else
                    {
                        // A new code starts an entry whose only card line mirrors this instalment.
                        // VlrLiquido is left at 0 here and is not filled anywhere in this file.
                        lFormaPagamento.Add(
                            new FormaPagamentoDto()
                            {
                                Codigo = parcela.FormaPagamento.Codigo,
                                Nome = parcela.FormaPagamento.Nome,
                                VlrPagto = parcela.VlrParcela,
                                TipoMovimentacaoCaixa = parcela.FormaPagamento.TipoMovimentacaoCaixa,
                                VlrLiquido = 0,
                                ListaTipoCartao = new List<TipoCartaoDto>
                                {

                                    new TipoCartaoDto()
                                    {
                                        TipoCartao = (int)parcela.TipoPagamento,
                                        VlrPagto = parcela.VlrParcela
                                    }
                                }
                            });
                    }
                }

                #region STI - Software para Tablete Inc.

                /*
                Em caso de cancelamento de pagamento STI de uma nota de levar madrugadeiro da Conveniência, Adiciona o pgto STI
                mesmo com o troco maior que o valor do pagamento.
               */

                if (
                    VersaoMenuccaHelper.VersaoAtual != 1 && vlrCredenciadoraSTI == 0 &&
                        movimentacao.VlrTroco > 0 && filtro.GerarPagamentoSTI > 0 &&
                        movimentacao.Parcelas.Where(p => p.FormaPagamento?.Codigo == filtro.GerarPagamentoSTI)?.Count() > 0 &&
                        movimentacao.Recebidos.Where(r => r.VlrPagto > 0).Count() == 0
                    )
                {
                    // Instalments whose payment code is 0 are moved into the STI total and taken
                    // off the change. Example: VlrTroco 20.00 with a code-0 instalment of 5.00
                    // leaves VlrTroco 15.00 and an STI total of 5.00.
                    foreach (var itemPagamento in movimentacao.Parcelas.Where(p => p.FormaPagamento?.Codigo == 0))
                    {
                        movimentacao.VlrTroco -= itemPagamento.VlrParcela;
                        vlrCredenciadoraSTI += itemPagamento.VlrParcela;
                    }
                }

                // The STI amount is reported as one credit-acquirer entry for the
                // GerarPagamentoSTI code with card type 0. It is added after the loop, so it
                // always comes last in the list.
                if (vlrCredenciadoraSTI > 0)
                {
                    lFormaPagamento.Add(
                                new FormaPagamentoDto()
                                {
                                    Codigo = filtro.GerarPagamentoSTI,
                                    Nome = "STI - Software para Tablete Inc.",
                                    VlrPagto = vlrCredenciadoraSTI,
                                    TipoMovimentacaoCaixa = TipoMovimentacaoCaixaHelper.Credenciadora,
                                    VlrLiquido = 0,
                                    ListaTipoCartao = new List<TipoCartaoDto>
                                    {
                                        new TipoCartaoDto()
                                        {
                                            TipoCartao = 0,
                                            VlrPagto = vlrCredenciadoraSTI
                                        }
                                    }
                                }
                            );
                }
                #endregion STI - Software para Tablete Inc.

                // The finished list replaces the empty one assigned at the start of the loop, and
                // only after every instalment has been handled.
                movimentacao.FormaPagamento = lFormaPagamento;
            }

            // Cancellation filtering runs after payment assembly, so the work is also done for
            // documents dropped here. With ConsultarCanceladas true, only documents cancelled on
            // or after DataInicial remain. Otherwise a document remains when it was never
            // cancelled or was cancelled before DataInicial.
            var filtrarRequisicoesCanceladas = filtro.ConsultarCanceladas.HasValue ? filtro.ConsultarCanceladas.Value : false;
            if (filtrarRequisicoesCanceladas)
                movimentacoesNomeNumeroVM = movimentacoesNomeNumeroVM.Where(i => i.DataHoraCancelamento.HasValue && i.DataHoraCancelamento >= filtro.DataInicial).ToList();
            else
                movimentacoesNomeNumeroVM = movimentacoesNomeNumeroVM.Where(i => !i.DataHoraCancelamento.HasValue || (i.DataHoraCancelamento.HasValue && i.DataHoraCancelamento < filtro.DataInicial)).ToList();

            // A positive document number narrows the result to exact matches, even though the
            // number was already passed to the repository query.
            if (filtro.NumeroDocumentoFiscal > 0)
                movimentacoesNomeNumeroVM = movimentacoesNomeNumeroVM.Where(i => i.Numero == filtro.NumeroDocumentoFiscal).ToList();

            return movimentacoesNomeNumeroVM;
        }

        /// <summary>
        /// Looks up one sale of the company by its NFC-e key (filtro.Key) and returns it with
        /// payments grouped by code. It returns null when nothing matches. When several records
        /// share the key, only the first one is used. The payment rules follow
        /// ConsultarMovimentacaoGetNomeNumero, except for where the version check is applied to the
        /// STI entry.
        /// </summary>
        public MovimentacaoNomeNumeroRetorno ConsultarMovimentacaoGetByKeyNfce(FiltroMovimentacoesGetDto filtro)
        {
            filtro.Empresa = new EmpresaDto()
            {
                IdEmpresa = filtro.IdEmpresa,
                IdEmpresaReferencia = filtro.IdEmpresaReferencia
            };

            var movimentacoesAgg = RepositoryFactory.CreateMain();

            var movimentacoesResult = movimentacoesAgg.ConsultarMovimentacoes(i => i.ChaveNFce == filtro.Key && i.EmpresaReferencia == filtro.Empresa.IdEmpresaReferencia && i.TipoMovimentacao == TipoMovimentacaoHelper.GetVendas).Result.ToList();

            if (!movimentacoesResult.Any())
                return null;

            MovimentacaoNomeNumeroRetorno movimentacao = MovimentacaoAbstractProjection.ProjectedAsDtoGetNomeNumero(movimentacoesResult.First());

            movimentacao.FormaPagamento = new List<FormaPagamentoDto>();

            decimal vlrCredenciadoraSTI = 0;
            decimal vlrRestituir = 0;

            // Here every instalment is visited, including those without FormaPagamento. The
            // single-instalment test counts all Parcelas, not only those that have a payment
            // method.
            if (movimentacao.Parcelas != null)
            {
                foreach (var parcela in movimentacao.Parcelas)
                {
                    if (parcela.Cancelado || (movimentacao.Parcelas.Count == 1 && parcela.FormaPagamento.Nome.ToLower().Contains("hel")))
                        continue;

                    #region STI - Software para Tablete Inc.

                    // A positive VlrLiquido on the GerarPagamentoSTI code goes to the STI total,
                    // outside version 1, and is not listed under its own code.
                    if (VersaoMenuccaHelper.VersaoAtual != 1 && parcela.FormaPagamento.Codigo == filtro.GerarPagamentoSTI && parcela.VlrLiquido > 0)
                    {
                        vlrCredenciadoraSTI += parcela.VlrLiquido;
                        continue;
                    }
                    else if (
                        VersaoMenuccaHelper.VersaoAtual != 1 &&
                        movimentacao.VlrTroco > 0 && parcela.FormaPagamento.Codigo == filtro.GerarPagamentoSTI &&
                        (
                            parcela.Recebidos?.Where(x => x.StatusTransacao != 0).Count() > 0 || movimentacao.Recebidos?.Count == 0 ||
                            movimentacao.Recebidos?.Where(r => r.VlrPagto > 0)?.Count() == 0 || parcela.Tefs?.Where(x => x.StatusTransacao != 0).Count() > 0 ||
                            movimentacao.Parcelas.Where(p => p.FormaPagamento?.Codigo == filtro.GerarPagamentoSTI)?.Count() > 0
                        )
                    )
                    {
                        if ((movimentacao.VlrTroco - vlrRestituir) > 0)
                        {
                            decimal troco = 0;

                            if (VersaoMenuccaHelper.VersaoAtual == 3)
                            {
                                troco = (movimentacao.VlrTroco - vlrRestituir);
                                vlrCredenciadoraSTI += parcela.VlrLiquido - troco;
                            }
                            else
                            {
                                // The amount taken is the smaller of the remaining change and this
                                // instalment's VlrLiquido, and it raises both the STI total and
                                // vlrRestituir. Only instalments with VlrLiquido of zero or less
                                // get here.
                                troco = (movimentacao.VlrTroco - vlrRestituir) >= Convert.ToDecimal(parcela.VlrLiquido) ? Convert.ToDecimal(parcela.VlrLiquido) : (movimentacao.VlrTroco - vlrRestituir);
                                vlrCredenciadoraSTI += troco;
                                vlrRestituir += troco;
                            }

                            continue;
                        }
                    }

                    #endregion STI - Software para Tablete Inc.

                    //Validação: ignora a Carteira Digital do Menucca e as demais movimentações do tipo 'Carteira'
                    if (parcela.FormaPagamento.TipoMovimentacaoCaixa == TipoMovimentacaoCaixaHelper.Credenciadora && movimentacao.Vendas.ModalidadeFrete == "CapitaNaoSIGC" && !parcela.FormaPagamento.Nome.ToLower().Contains("rede"))
                        continue;

                    // Payments are merged straight into movimentacao.FormaPagamento by code,
                    // instead of into a local list.
                    if (movimentacao.FormaPagamento.Any(x => x.Codigo == parcela.FormaPagamento.Codigo))
                    {
                        decimal valor = movimentacao.FormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).VlrPagto;

                        valor += parcela.VlrParcela;

                        movimentacao.FormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).VlrPagto = valor;

                        if (parcela.FormaPagamento.TipoMovimentacaoCaixa == TipoMovimentacaoCaixaHelper.Credenciadora)
                        {
                            valor = movimentacao.FormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).VlrPagto;

                            valor += parcela.VlrParcela;

                            movimentacao.FormaPagamento.Find(x => x.Codigo == parcela.FormaPagamento.Codigo).ListaTipoCartao.Find(x => x.TipoCartao == (int)parcela.TipoPagamento).VlrPagto = valor;
                        }
                    }
                    else
                    {
                        movimentacao.FormaPagamento.Add(
                            new FormaPagamentoDto()
                            {
                                Codigo = parcela.FormaPagamento.Codigo,
                                Nome = parcela.FormaPagamento.Nome,
                                VlrPagto = parcela.VlrParcela,
                                TipoMovimentacaoCaixa = parcela.FormaPagamento.TipoMovimentacaoCaixa,
                                VlrLiquido = 0,
                                ListaTipoCartao = new List<TipoCartaoDto>
                                {
                                    new TipoCartaoDto()
                                    {
                                        TipoCartao = (int)parcela.TipoPagamento,
                                        VlrPagto = parcela.VlrParcela
                                    }
                                }
                            });
                    }
                }

                #region STI - Software para Tablete Inc.

                /*
                 Em caso de cancelamento de pagamento STI de uma nota de levar madrugadeiro da Conveniência, Adiciona o pgto STI
                 mesmo com o troco maior que o valor do pagamento.
                */
                if (
                    vlrCredenciadoraSTI == 0 &&
                        movimentacao.VlrTroco > 0 && filtro.GerarPagamentoSTI > 0 &&
                        movimentacao.Parcelas.Where(p => p.FormaPagamento?.Codigo == filtro.GerarPagamentoSTI)?.Count() > 0 &&
                        movimentacao.Recebidos.Where(r => r.VlrPagto > 0).Count() == 0
                    )
                {
                    // Instalments with payment code 0 shift their value from the change into the
                    // STI total. Example: VlrTroco 12.00 with a code-0 instalment of 2.00 leaves
                    // VlrTroco 10.00 and an STI total of 2.00.
                    foreach (var itemPagamento in movimentacao.Parcelas.Where(p => p.FormaPagamento?.Codigo == 0))
                    {
                        movimentacao.VlrTroco -= itemPagamento.VlrParcela;
                        vlrCredenciadoraSTI += itemPagamento.VlrParcela;
                    }
                }

                // Outside version 1, any positive STI total becomes one extra credit-acquirer
                // entry with card type 0, placed last.
                if (VersaoMenuccaHelper.VersaoAtual != 1 && vlrCredenciadoraSTI > 0)
                {
                    movimentacao.FormaPagamento.Add(
                       new FormaPagamentoDto()
                       {
                           Codigo = filtro.GerarPagamentoSTI,
                           Nome = "STI - Software para Tablete Inc.",
                           VlrPagto = vlrCredenciadoraSTI,
                           TipoMovimentacaoCaixa = TipoMovimentacaoCaixaHelper.Credenciadora,
                           VlrLiquido = 0,
                           ListaTipoCartao = new List<TipoCartaoDto>
                           {
                                new TipoCartaoDto()
                                {
                                    TipoCartao = 0,
                                    VlrPagto = vlrCredenciadoraSTI
                                }
                           }
                       });
                }
                #endregion STI - Software para Tablete Inc.
            }

            return movimentacao;
        }

        /// <summary>
        /// Expands a product sold as a kit into one MovimentacaoItem per child component. The child
        /// quantity is the group quantity times the component quantity, so selling 3 kits of a
        /// component with quantity 0.5 gives 1.5. A null product or a null component list yields an
        /// empty list.
        /// </summary>
        private List<MovimentacaoItem> ObterComponentesItensVendidos(ProdutoServico produtoComponente, decimal quantidade)
        {
            var itensVendidos = new List<MovimentacaoItem>();

            if (produtoComponente != null && produtoComponente.ProdutoServicoFilhoComponente != null)
            {
                foreach (var componente in produtoComponente.ProdutoServicoFilhoComponente)
                {
                    itensVendidos.Add(new MovimentacaoItem
                    {
                        CodigoInterno = componente.ProdutoServicoFilho.CodigoInterno,
                        CodigoBarras = componente.ProdutoServicoFilho.CodigoBarras,
                        Quantidade = HelperDecimal.TruncarDuasCasasDecimais(quantidade * componente.Quantidade),
                        Desconto = 0M,
                        OutrasDespesas = 0M,
                        Valor = componente.ProdutoServicoFilho.ValorVenda1,
                    });
                }
            }

            return itensVendidos;
        }

        /// <summary>
        /// Turns each fuel-dispensing record into a MovimentacaoItem. Its quantity is
        /// valorMovimentacao divided by the record's sale price, so an average of 50.00 at a price
        /// of 5.00 gives 10. A null or empty sequence returns an empty list.
        /// </summary>
        private List<MovimentacaoItem> ObterAbastecimentosItensVendidos(IEnumerable<RegistroAbastecimento> abastecimentos, decimal valorMovimentacao)
        {
            var itensVendidos = new List<MovimentacaoItem>();

            if (abastecimentos != null && abastecimentos.Any())
            {
                foreach (var abastecimento in abastecimentos)
                {
                    itensVendidos.Add(new MovimentacaoItem
                    {
                        CodigoInterno = abastecimento.Abastecimento.NumeroBomba + (abastecimento.Abastecimento.NumeroBico ?? 0),
                        CodigoBarras = string.Empty,
                        Quantidade = HelperDecimal.TruncarDuasCasasDecimais(valorMovimentacao / abastecimento.Abastecimento.ValorVenda.Value),
                        Desconto = 0M,
                        OutrasDespesas = 0M,
                        Valor = abastecimento.Abastecimento.ValorVenda.Value,
                        ComissionadoReferencia = abastecimento.FuncionarioReferencia
                    });
                }
            }

            return itensVendidos;
        }
    }
}
