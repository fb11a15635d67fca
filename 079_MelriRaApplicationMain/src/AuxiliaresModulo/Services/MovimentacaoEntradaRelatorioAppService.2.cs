/*
 * Builds purchase reports of items moved in by concluded purchase invoices and inbound electronic
 * invoices, leaving out returns. Each method first loads the matching products, then loads
 * movements limited to those product ids, a date window, a company scope and an optional supplier,
 * and last groups the movements' items into ItemMovimentadoDto rows summing quantities and money.
 * Rows are built per company taken from the movements, so the same recipient and product can
 * appear once for each company. ObterItensCompradosPorLinha follows the same steps but picks
 * products by line and also keys rows by product reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Main;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        /// <summary>
        /// Returns purchased-item rows for the period; codigoTipoItem of -1 means any item type,
        /// and consolidado true reads movements from every company instead of only
        /// usuarioIdentity.IdEmpresa.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensComprados(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int codigoTipoItem, bool consolidado, int codigoTipoFiltroData, string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            ISpecification<ProdutoServico> specProdutos = ProdutoServicoSpecifications.Ativo();

            // -1 is the sentinel for no item-type filter; any other code narrows the
            // active-products spec.
            if (codigoTipoItem != -1)
            {
                specProdutos = ProdutoServicoEmpresaSpecifications.PorTipoItem(specProdutos, codigoTipoItem);
            }

            // A product reference replaces the spec built so far rather than adding to it, so the
            // active and item-type filters no longer apply to the product query.
            if (!string.IsNullOrEmpty(produtoServicoReferencia))
            {
                specProdutos = ProdutoServicoSpecifications.PorProdutoServicoId(produtoServicoReferencia);
            }

            // The ids of these products become the product filter on the movements below.
            var produtos = _produtoServicoRepositoryRead.Find(specProdutos);

            // Nested specs: the company scope (one company or all active) is narrowed to concluded
            // movements, then to the date window of the chosen filter type from the start of
            // dataInicial's day to dataFinal through HelperDate.ToFinalDia, then to the product
            // ids; that result is ANDed with "not a return" over NotaFiscalCompra or
            // NotaFiscalEletronicaEntrada types.
            ISpecification<Movimentacao> specMovimentacao = 
                MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorProdutoServicoReferencia(
                        MovimentacaoSpecification.PorData(
                            MovimentacaoSpecification.PorSituacaoConcluido(
                                !consolidado
                                    ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                    : EntitySpecification<Movimentacao>.Ativo()), tipoFiltroData, dataInicial.Date, HelperDate.ToFinalDia(dataFinal)), produtos.Select(x => x.Id).ToArray()),
                        MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(
                                MovimentacaoSpecification.PorTipo<NotaFiscalCompra>())));

            // An optional supplier filter; ObjectId.Parse throws FormatException when
            // pessoaReferencia is not a valid ObjectId string.
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                specMovimentacao = MovimentacaoSpecification.And(specMovimentacao, new DirectSpecification<Movimentacao>(s => s.Pessoa.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia))));
            }

            var movimentacoes = _movimentacaoRepositoryRead.Find(specMovimentacao);

            // Gives one entry per distinct pair of company reference and formatted CPF/CNPJ; the
            // Empresa is cast to PessoaHistorico to read both fields.
            var empresas = movimentacoes.GroupBy(movimentacao => new { ((PessoaHistorico)movimentacao.Empresa).PessoaReferencia, ((PessoaHistorico)movimentacao.Empresa).CpfCnpjFormatado },
                    movimentacao => movimentacao,
                        (x, y) => new { PessoaReferencia = x.PessoaReferencia, CpfCnpjFormatado = x.CpfCnpjFormatado});

            var itens = new List<ItemMovimentadoDto>();

            // With no movements there are no companies and an empty list is returned.
            foreach (var empresa in empresas)
            {
                // Items of this company's movements are grouped by recipient name, CPF/CNPJ,
                // internal code, description and unit price, so one product bought at two prices
                // gives two rows. TotalItem subtracts other expenses from the net for Debito stock
                // movements and adds them otherwise: net 100 with expenses 10 gives 90 for Debito
                // and 110 for any other value.
                itens.AddRange(movimentacoes.Where((x) => x.Empresa.PessoaReferencia == empresa.PessoaReferencia)
                    .SelectMany(x => x.Itens)
                    .Select(item => new
                    {
                        Nome = item.Destinatario.Nome,
                        CpfCnpjFormatado = item.Destinatario.CpfCnpjFormatado,
                        CodigoInterno = item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        Quantidade = item.Quantidade,
                        PrecoUnitario = item.PrecoUnitario,
                        TotalDesconto = item.TotalDesconto,
                        TotalLiquido = item.TotalLiquido,
                        EstoqueMovimentacao = item.EstoqueMovimentacao,
                        TotalOutrasDespesas = item.TotalOutrasDespesas
                    })
                    .GroupBy(x => new
                    {
                        x.Nome,
                        x.CpfCnpjFormatado,
                        x.CodigoInterno,
                        x.Descricao,
                        x.PrecoUnitario
                    }, x => x,
                        (x, y) => new ItemMovimentadoDto
                        {
                            CpfCnpjDestinatario = x.CpfCnpjFormatado,
                            RazaoSocialDestinatario = x.Nome,
                            CodigoItem = x.CodigoInterno,
                            DescricaoItem = x.Descricao,
                            PrecoUnitario = x.PrecoUnitario,

                            Quantidade = y.Sum(yy => yy.Quantidade),
                            TotalDesconto = y.Sum(yy => yy.TotalDesconto),
                            TotalLiquido = y.Sum(yy => yy.TotalLiquido),
                            TotalDespesasAcessorias = y.Sum(yy => yy.TotalOutrasDespesas),
                            TotalItem = y.Sum(yy =>
                                yy.EstoqueMovimentacao == EstoqueMovimentacao.Debito
                                    ? Checked<decimal>.TrySubtract(yy.TotalLiquido, yy.TotalOutrasDespesas)
                                    : Checked<decimal>.TryAdd(yy.TotalLiquido, yy.TotalOutrasDespesas))
                        }));
            }

            // Rows come company by company in the grouping's order; nothing is sorted here.
            return itens;
        }

        /// <summary>
        /// Same report as ObterItensComprados but filtered by product line instead of item type or
        /// single product, with no item-type parameter.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensCompradosPorLinha(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string linhaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            ISpecification<ProdutoServico> specProdutos = ProdutoServicoSpecifications.Ativo();

            // When a line reference is given the active-products spec is replaced by one built
            // from the parsed line reference.
            if (!string.IsNullOrEmpty(linhaReferencia))
            {
                specProdutos = ProdutoServicoSpecifications.AtivoPorLinha(HelperObjectId.TryParseReferencia(linhaReferencia));
            }

            var produtos = _produtoServicoRepositoryRead.Find(specProdutos);

            // Same movement filter as in ObterItensComprados: company scope, concluded, date
            // window, product ids, and purchase or inbound electronic invoice that is not a
            // return.
            ISpecification<Movimentacao> specMovimentacao =
                MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorProdutoServicoReferencia(
                        MovimentacaoSpecification.PorData(
                            MovimentacaoSpecification.PorSituacaoConcluido(
                                !consolidado
                                    ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                    : EntitySpecification<Movimentacao>.Ativo()), tipoFiltroData, dataInicial.Date, HelperDate.ToFinalDia(dataFinal)), produtos.Select(x => x.Id).ToArray()),
                        MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(
                                MovimentacaoSpecification.PorTipo<NotaFiscalCompra>())));

            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                specMovimentacao = MovimentacaoSpecification.And(specMovimentacao, new DirectSpecification<Movimentacao>(s => s.Pessoa.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia))));
            }

            var movimentacoes = _movimentacaoRepositoryRead.Find(specMovimentacao);

            // One entry per distinct company reference and formatted CPF/CNPJ pair, as in
            // ObterItensComprados.
            var empresas = movimentacoes.GroupBy(movimentacao => new { ((PessoaHistorico)movimentacao.Empresa).PessoaReferencia, ((PessoaHistorico)movimentacao.Empresa).CpfCnpjFormatado },
                    movimentacao => movimentacao,
                        (x, y) => new { PessoaReferencia = x.PessoaReferencia, CpfCnpjFormatado = x.CpfCnpjFormatado });

            var itens = new List<ItemMovimentadoDto>();

            foreach (var empresa in empresas)
            {
                // The group key also holds ProdutoServicoReferencia, so two products that share
                // code, description and price but differ in reference stay as separate rows, and
                // the reference is copied into the DTO; totals follow the same Debito rule as in
                // ObterItensComprados.
                itens.AddRange(movimentacoes.Where((x) => x.Empresa.PessoaReferencia == empresa.PessoaReferencia)
                    .SelectMany(x => x.Itens)
                    .Select(item => new
                    {
                        Nome = item.Destinatario.Nome,
                        CpfCnpjFormatado = item.Destinatario.CpfCnpjFormatado,
                        CodigoInterno = item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        ProdutoServicoReferencia = item.ProdutoServico.ProdutoServicoReferencia,
                        Quantidade = item.Quantidade,
                        PrecoUnitario = item.PrecoUnitario,
                        TotalDesconto = item.TotalDesconto,
                        TotalLiquido = item.TotalLiquido,
                        EstoqueMovimentacao = item.EstoqueMovimentacao,
                        TotalOutrasDespesas = item.TotalOutrasDespesas
                    })
                    .GroupBy(x => new
                    {
                        x.Nome,
                        x.CpfCnpjFormatado,
                        x.CodigoInterno,
                        x.Descricao,
                        x.ProdutoServicoReferencia,
                        x.PrecoUnitario
                    }, x => x,
                        (x, y) => new ItemMovimentadoDto
                        {
                            CpfCnpjDestinatario = x.CpfCnpjFormatado,
                            RazaoSocialDestinatario = x.Nome,
                            CodigoItem = x.CodigoInterno,
                            DescricaoItem = x.Descricao,
                            ProdutoServicoReferencia = x.ProdutoServicoReferencia,
                            PrecoUnitario = x.PrecoUnitario,

                            Quantidade = y.Sum(yy => yy.Quantidade),
                            TotalDesconto = y.Sum(yy => yy.TotalDesconto),
                            TotalLiquido = y.Sum(yy => yy.TotalLiquido),
                            TotalDespesasAcessorias = y.Sum(yy => yy.TotalOutrasDespesas),
                            TotalItem = y.Sum(yy =>
                                yy.EstoqueMovimentacao == EstoqueMovimentacao.Debito
                                    ? Checked<decimal>.TrySubtract(yy.TotalLiquido, yy.TotalOutrasDespesas)
                                    : Checked<decimal>.TryAdd(yy.TotalLiquido, yy.TotalOutrasDespesas))
                        }));
            }

            // Empty when no movement matched; otherwise rows are listed per company without
            // sorting.
            return itens;
        }
    }
}
