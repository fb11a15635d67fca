/*
 * Builds a report of how a supplier's purchased products sold over a period. It loads the
 * supplier, gathers product items from that supplier's concluded movements as the purchases, then
 * finds concluded sale-type fiscal documents in the date range that carry those products.
 * Non-cancelled sale items are grouped by product reference, and each group yields bought and sold
 * quantities and totals, cost, price, stock and last dates from the product record, and a share of
 * all sales. The list is then ordered by the requested criterion. When there are no purchase items
 * or no matching sale items, the result holds only the supplier label.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Services;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.VendasAgg.Ordenado;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{

    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        public FornecedorProdutosComercializadosDto ProdutosComercializadosPorFornecedor(DateTime dataInicial, DateTime dataFinal, string fornecedorReferencia, CodigoDescricaoDto ordenacao, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // The reference must parse as an ObjectId. The person found here supplies the name and
            // formatted document used in the label of every return path.
            var fornecedor = _pessoaRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(fornecedorReferencia));

            // No date or company filter applies here, so purchase quantities and costs cover every
            // concluded movement of this person, while the sales below are limited by date and,
            // optionally, by company.
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorPessoa(MovimentacaoSpecification.PorSituacao<Concluido>(),
                                                                  fornecedorReferencia));

            // Items that do not implement IItemProduto are dropped, so only they count as
            // purchases.
            IEnumerable<IItemProduto> itensCompras = movimentacoes.SelectMany(c => c.Itens.OfType<IItemProduto>());

            // The distinct set is what restricts sale items to purchased products further down.
            var produtosServicosEmpresaReferenciasCompras = itensCompras.Select(i => i.ProdutoServicoEmpresaReferencia).Distinct().ToArray();

            if (!itensCompras.Any())
            {
                return new FornecedorProdutosComercializadosDto()
                {
                    Forncedor = HelperString.ToStringEmptyWhenNull($"{fornecedor.Nome}  {fornecedor.CpfCnpjFormatado}")
                };
            }


            // Unlike the array above, this sequence is not deduplicated. It feeds both the product
            // lookup and the sales specification.
            IEnumerable<MongoDB.Bson.ObjectId> produtosServicoEmpresaReferencia = itensCompras.Select(x => x.ProdutoServicoEmpresaReferencia);

            IEnumerable<ProdutoServicoEmpresa> produtosServicos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, produtosServicoEmpresaReferencia);

            // When consolidado is false the sales are limited to active movements of the user's
            // company; when true, active movements of any company count. Date of issue, product
            // references and six fiscal document types, combined with OR, narrow the result
            // further.
            var especificacao =
                MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                        MovimentacaoSpecification.PorDataEmissao(
                            MovimentacaoSpecification.PorSituacaoConcluido(consolidado == false ?
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                : EntitySpecification<Movimentacao>.Ativo()),
                            dataInicial, dataFinal),
                        produtosServicoEmpresaReferencia),
                    MovimentacaoSpecification.PorTipo<CupomFiscal>()
                    .OrPorTipo<CupomFiscalEletronico>()
                    .OrPorTipo<NotaFiscalManual>()
                    .OrPorTipo<NotaFiscalEletronicaSaida>()
                    .OrPorTipo<NotaFiscalServico>()
                    .OrPorTipo<NotaFiscalConsumidorEletronica>());

            var vendas = _movimentacaoRepositoryRead.Find(especificacao);

            // A sale document can hold other products, so each item is kept only if its product
            // was bought from this supplier and it is not cancelled.
            IEnumerable<IItemProduto> itensVendas = vendas.SelectMany(v => v.Itens.OfType<IItemProduto>()
                .Where(x => x.ProdutoServicoEmpresaReferencia.In(produtosServicosEmpresaReferenciasCompras) && !x.Cancelado));

            if (!itensVendas.Any())
            {
                return new FornecedorProdutosComercializadosDto()
                {
                    Forncedor = HelperString.ToStringEmptyWhenNull($"{fornecedor.Nome}  {fornecedor.CpfCnpjFormatado}")
                };
            }

            // Code, description and unit come from the first sale item of the group. Cost, price,
            // stock and last purchase and sale dates come from the product record converted to
            // ProdutoEmpresa, falling back to 0 or DateTime.MinValue when the record is not found
            // or the conversion gives null. Participacao is this product's sales total over the
            // total of all kept sale items: 250 out of 1000 gives 250 * 100 / 1000 = 25.
            List<ProdutoComercializadoPorFornecedorDto> produtos = itensVendas.GroupBy(g => new { g.ProdutoServicoEmpresaReferencia })
                .Select(item => new ProdutoComercializadoPorFornecedorDto()
                {
                    CodigoInterno = HelperString.ToStringEmptyWhenNull(itensVendas.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).ProdutoServico.CodigoInterno),
                    Descricao = HelperString.ToStringEmptyWhenNull(itensVendas.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).ProdutoServico.Descricao),
                    UnidadeMedida = HelperString.ToStringEmptyWhenNull(itensVendas.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).ProdutoServico.UnidadeMedida.Sigla),
                    PrecoCusto = produtosServicos.FirstOrDefault(x => x.Id.Equals(item.Key.ProdutoServicoEmpresaReferencia))?.To<ProdutoEmpresa>()?.ValorCusto ?? 0,
                    PrecoVenda = produtosServicos.FirstOrDefault(x => x.Id.Equals(item.Key.ProdutoServicoEmpresaReferencia))?.To<ProdutoEmpresa>()?.Preco.PrecoVendaVigente ?? 0,
                    QuantidadeAtualNoEstoque = produtosServicos.FirstOrDefault(x => x.Id.Equals(item.Key.ProdutoServicoEmpresaReferencia))?.To<ProdutoEmpresa>()?.Estoque.Quantidade ?? 0,
                    QuantidadeComprada = itensCompras.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).Sum(x => x.Quantidade),
                    QuantidadeVendida = itensVendas.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).Sum(x => x.Quantidade),
                    CustoTotal = itensCompras.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).Sum(x => x.Total),
                    VendaTotal = itensVendas.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).Sum(x => x.Total),

                    UltimaCompra = produtosServicos.FirstOrDefault(x => x.Id.Equals(item.Key.ProdutoServicoEmpresaReferencia))?.To<ProdutoEmpresa>()?.Estoque.DataUltimaCompra ?? DateTime.MinValue,
                    UltimaVenda = produtosServicos.FirstOrDefault(x => x.Id.Equals(item.Key.ProdutoServicoEmpresaReferencia))?.To<ProdutoEmpresa>()?.Estoque.DataUltimaVenda ?? DateTime.MinValue,

                    Participacao = itensVendas.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(item.Key.ProdutoServicoEmpresaReferencia)).Sum(x => x.Total) * 100 / itensVendas.Sum(x => x.Total)
                }).ToListEmptyWhenNull();

            // The label is the name, two spaces, then the formatted CPF or CNPJ, with
            // ToStringEmptyWhenNull applied to the combined text.
            var produtosComercializadosDto = new FornecedorProdutosComercializadosDto()
            {
                Forncedor = HelperString.ToStringEmptyWhenNull($"{fornecedor.Nome}  {fornecedor.CpfCnpjFormatado}")
            };

            // The choice matches the description text exactly. Any other description, including a
            // near match, falls to the default and sorts by product description in ascending
            // order.
            switch (ordenacao.Descricao)
            {
                case "Participação (%) - Maior Para Menor":
                    produtosComercializadosDto.Itens = produtos.OrderByDescending(a => a.Participacao).ToListEmptyWhenNull();
                    break;
                case "Participação (%) - Menor Para Maior":
                    produtosComercializadosDto.Itens = produtos.OrderBy(a => a.Participacao).ToListEmptyWhenNull();
                    break;
                default:
                    produtosComercializadosDto.Itens = produtos.OrderBy(a => a.Descricao).ToListEmptyWhenNull();
                    break;
            }
            return produtosComercializadosDto;
        }
    }
}
