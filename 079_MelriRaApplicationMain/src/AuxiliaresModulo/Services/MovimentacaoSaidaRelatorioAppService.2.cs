/*
 * Builds two sales reports from a company's outgoing movements: item rows grouped by seller, and
 * profit per movement. Each method builds its movement filter by nesting specification calls, with
 * the company filter innermost, then loads the matching movements from the read repository. Each
 * then makes one batched lookup, of sellers or of products and optionally their price history, so
 * the per-item loops work from in-memory collections. Items marked cancelled are left out of both
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Base;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Saida;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.ConfiguracoesLocalAgg.MensagensLocais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.CaixasPdv;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ImpostosServicos.Iqr;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ImpostosServicos.Iqr.Calculo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OperacoesFiscais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Pdv;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaciPerere;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.TitulosFinanceiros;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.TransferenciasEstoque;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.VendasEmCartaoCredito.NotasEntregadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.VendasEmCartaoCredito.NotasEntregadas.NotasFaturadas;
using MelriRa.Domain.Main.SubDomains.FontesPagadoras;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.CtrcServices;
using MelriRa.Infrastructure.Crosscutting.Dto.MovimentacoesService;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using TiposFiltroData = MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns one row per non-cancelled item that carries a seller reference, ordered by
        /// movement emission date; seller names are filled in afterwards from a single person
        /// lookup.
        /// </summary>
        public async Task<IEnumerable<DadosRelatorioItensMovimentadosPorVendedorDto>> ObterItensMovimentadosPorVendedor(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origem, CodigoDescricaoDto situacao, string idVendedor, string idEmpresa)
        {
            // Each outer call narrows the result of the call inside it: active records of the
            // company, then emission date range, situation code, origin code, normal issuance
            // purpose and the consumer electronic invoice filter.
            var specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                                    MovimentacaoSpecification.PorOrigem(
                                        MovimentacaoSpecification.PorSituacao(
                                            MovimentacaoSpecification.PorDataHoraEmissao(
                                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa),
                                                dataInicial, dataFinal), situacao.Codigo), origem.Codigo)));

            // The seller filter is added only when an id is given; a null or empty id leaves every
            // seller in.
            if (!string.IsNullOrEmpty(idVendedor))
            {
                specification = MovimentacaoSpecification.PorVendedor(specification, idVendedor);
            }

            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(specification);

            // Each movement yields zero or more rows. Items with a default or empty seller
            // reference are dropped so every row has a seller id to resolve later, which also
            // means Cancelado is false on every row.
            var dadosRelatorio = movimentacoes.SelectMany(movimentacao =>
            {
                return movimentacao.Itens.Where(item => !HelperObjectId.IsDefaultOrEmpty(item.VendedorReferencia) && !item.Cancelado)
                                    .Select(item =>
                                    {
                                        return new DadosRelatorioItensMovimentadosPorVendedorDto
                                        {
                                            Origem = HelperEnum.RetornarDescricao(movimentacao.Tipo),
                                            NaturezaOperacao = ((NotaFiscal)HelperObject.To<DocumentoFiscalEletronico>(movimentacao))?.NaturezaOperacao.Descricao ?? string.Empty,
                                            Data = movimentacao.DataHoraEmissao,
                                            Modelo = HelperObject.To<DocumentoFiscal>(movimentacao)?.Modelo.Modelo ?? string.Empty,
                                            NumeroMovimentacao = movimentacao.Numero,
                                            Serie = HelperObject.To<DocumentoFiscal>(movimentacao)?.Serie ?? string.Empty,
                                            Pessoa = movimentacao.Pessoa?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                                            VendedorId = item.VendedorReferencia.ToStringEmptyWhenDefault(),
                                            NumeroItem = item.Numero,
                                            Codigo = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                                            Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                                            Quantidade = item.Quantidade,
                                            PrecoUnitario = item.PrecoUnitario,
                                            Desconto = item.TotalDesconto,
                                            Outras = item.TotalOutrasDespesas,
                                            TotalLiquido = item.TotalLiquido,
                                            Cancelado = item.Cancelado
                                        };
                                    });
            }).ToListEmptyWhenNull();

         
            // Returning here skips the person lookup when no row survived the item filter.
            if (!dadosRelatorio.Any())
            {
                return Enumerable.Empty<DadosRelatorioItensMovimentadosPorVendedorDto>();
            }

            // References come from every item, including cancelled ones and default references, so
            // the lookup may fetch more people than the rows need.
            var idVendedores = movimentacoes.SelectMany(m => m.Itens.Select(item => item.VendedorReferencia));
            var vendedores = _pessoaRepositoryRead.GetIn(x => x.Id, idVendedores);


            foreach (var item in dadosRelatorio)
            {
                // This is a linear search per row: the stored VendedorId string is parsed back
                // into a reference and compared with each person's Id. A row with no match keeps
                // its VendedorName unset.
                var vendedor = vendedores.FirstOrDefault(vendedor => ((EntityBase)vendedor).Id.Equals(HelperObjectId.TryParseReferencia(item.VendedorId)));
                if (!HelperObject.IsNull(vendedor))
                {
                    item.VendedorNome = vendedor.Nome.ToStringEmptyWhenNull();
                }
            }

            // The specification selects whole movements, while this filter works per row, so a row
            // of another seller inside a matching movement is dropped. The match is an exact
            // string comparison with idVendedor.
            return !string.IsNullOrEmpty(idVendedor) ? dadosRelatorio.Where(item => item.VendedorId.Equals(idVendedor)).OrderBy(item => item.Data) : dadosRelatorio.OrderBy(item => item.Data);
        }

  
        /// <summary>
        /// For each movement, computes every non-cancelled item's sale total, cost and profit.
        /// opcaoPreco.Codigo chooses where the unit cost comes from.
        /// </summary>
        public async Task<IEnumerable<LucroMovimentacaoDto>> LucroMovimentacao(DateTime dataInicial,
            DateTime dataFinal,
            CodigoDescricaoDto opcaoPreco,
            string pessoaReferencia,
            string vendedorReferencia,
            int origem,
            int codigoSituacao,
            int codigoNaturezaOperacao,
            IUsuarioIdentity usuarioIdentity)
        {
            // Wraps, from the inside out: company, situation, origin, normal issuance, consumer
            // invoice, seller and person filters, then the emission date range through
            // TiposFiltroData.Emissao. Unlike the seller report, the seller and person filters are
            // always applied here, even when their references are empty.
            var specification =
                MovimentacaoSpecification.PorData(
                    MovimentacaoSpecification.PorPessoa(
                        MovimentacaoSpecification.PorVendedor(
                            MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                                    MovimentacaoSpecification.PorOrigem(
                                        MovimentacaoSpecification.PorSituacao(
                                            EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                                                usuarioIdentity.IdEmpresa), codigoSituacao), origem))), vendedorReferencia), pessoaReferencia), new TiposFiltroData.Emissao(), dataInicial, dataFinal);

            // The operation nature filter is added only for positive codes; zero or a negative
            // code keeps every nature.
            if (codigoNaturezaOperacao > 0)
            {
                specification = MovimentacaoSpecification.PorNaturezaOperacao(specification, codigoNaturezaOperacao);
            }

            var movimentacoes = await _movimentacaoRepositoryRead.FindSemXmlHistoricosAsync(specification);

            // Distinct references mean each product is loaded once; PorId then indexes the loaded
            // products for the per-item lookup.
            var referenciasProduto = movimentacoes.SelectMany(x => x.ItensBase.Select(i => i.ProdutoServicoEmpresaReferencia)).Distinct();

            var produtos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, referenciasProduto);

            var produtosPorReferencia = PorId(produtos);

            // Price history is loaded only for option 4, the only branch that reads it; every
            // other option gets an empty dictionary.
            var historicosPrecoCusto = opcaoPreco.Codigo == 4 ? ObterHistoricosPrecoCusto(produtos) : new Dictionary<ObjectId, List<PrecoHistorico>>();

            var lucroPorMovimentacao = new List<LucroMovimentacaoDto>();

            foreach (var movimentacao in movimentacoes)
            {
                // A movement is skipped when none of its auxiliary-document items moves stock or
                // finance, and a null fiscal operation counts as moving neither. All returns true
                // on an empty sequence, so a movement with no IItemDocumentoAuxiliar items is
                // skipped too.
                if (movimentacao.Itens.OfType<IItemDocumentoAuxiliar>().All(x => !(x.OperacaoFiscal?.MovimentaEstoque ?? false) && !(x.OperacaoFiscal?.MovimentaFinanceiro ?? false)))
                    continue;
                var itens = new List<LucroMovimentacaoItemDto>();
                foreach (var item in movimentacao.Itens.OfType<IItemDocumentoAuxiliar>().Where(i => !i.Cancelado))
                {

                    // When a seller is given, an item is kept only if, as IItemSaidaProduto, it
                    // has a seller whose PessoaReferencia equals the parsed reference. Items
                    // without a seller are skipped.
                    if (!string.IsNullOrEmpty(vendedorReferencia))
                    {
                        var itemSaidaProduto = item as IItemSaidaProduto;
                        if (HelperObject.IsNull(itemSaidaProduto.Vendedor))
                            continue;

                        if (!itemSaidaProduto.Vendedor.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(vendedorReferencia)))
                            continue;
                    }

                    var produtoServico = ObterProdutoServico(produtosPorReferencia, item.ProdutoServicoEmpresaReferencia);

                    // Services always use ValorCusto. For products, code 1 uses ValorCusto, code 4
                    // uses the historic cost returned for the item's DataHora and the product's
                    // price id, code 2 uses ValorCustoMedio, and any other code falls through to
                    // PrecoUltimaCompra.
                    var precoCusto = produtoServico is ServicoEmpresa ? produtoServico.ValorCusto : opcaoPreco.Codigo == 1 ? produtoServico.ValorCusto : opcaoPreco.Codigo == 4 ?
                        RetornarPrecoCustoAnteriorADataMovimentacao(historicosPrecoCusto, item.DataHora, produtoServico.Preco.Id) : opcaoPreco.Codigo == 2 ?
                        produtoServico.To<ProdutoEmpresa>().ValorCustoMedio : produtoServico.To<ProdutoEmpresa>().PrecoUltimaCompra;

                    var totalLiquido = item.TotalLiquido;
                    // Cost is unit cost times quantity; for example, 3 units at 10.00 give 30.00.
                    var custo = precoCusto * item.Quantidade;

                    // PercentualLucro is the margin on the sale: a total of 200 and a cost of 150
                    // give (50 × 100) / 200 = 25. A zero or negative total gives 0 instead of
                    // dividing.
                    itens.Add(new LucroMovimentacaoItemDto
                    {
                        Codigo = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        Quantidade = item.Quantidade,
                        Desconto = item.TotalDesconto,
                        Acrescimo = item.TotalOutrasDespesas,
                        Preco = item.PrecoUnitario,
                        VendaTotal = totalLiquido,
                        CustoTotal = custo,
                        ValorLucro = totalLiquido - custo,
                        PercentualLucro = totalLiquido > 0 ? ((totalLiquido - custo) * 100) / totalLiquido : 0
                    });
                }

                // The movement row is added even when every item was filtered out, so it can carry
                // an empty Itens list. Non-printable characters are stripped from names, and
                // Vendedor is empty when the movement exposes no seller.
                lucroPorMovimentacao.Add(new LucroMovimentacaoDto
                {
                    Origem = HelperEnum.RetornarDescricao(movimentacao.Tipo),
                    Numero = movimentacao.Numero,
                    Modelo = HelperObject.To<DocumentoFiscal>(movimentacao)?.Modelo.Modelo ?? string.Empty,
                    Serie = HelperObject.To<DocumentoFiscal>(movimentacao)?.Serie ?? string.Empty,
                    Data = movimentacao.DataHoraEmissao,
                    Pessoa = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                    Vendedor = HelperObject.To<IMovimentacaoVendedor>(movimentacao)?.Vendedor?.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                    Itens = itens.ToListEmptyWhenNull()
                });
            }

            return lucroPorMovimentacao;
        }

    }
}
