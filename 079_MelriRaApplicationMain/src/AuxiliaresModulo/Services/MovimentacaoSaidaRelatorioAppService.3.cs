/*
 * Builds report rows about outgoing sales. One helper creates a future-delivery balance row from a
 * sale, a delivering document and one of its items. Another helper finds which sale a delivery
 * item settles, using a referenced access key if the item has one and otherwise the header keys.
 * VendasComLucro queries concluded outgoing documents for a company and period, loads their
 * products in one batch, and sums net sales against cost for each document. The cost source
 * depends on the chosen price option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        private static SaldoEstoqueEntregaFuturaDto CriarLinhaEntregaFutura(NotaFiscalEletronicaSaida venda,
            Movimentacao documento, IItemDocumentoFiscalProduto item, string tipoMovimento, decimal quantidadeVendida, decimal quantidadeEntregue)
        {
            // Quantidade is the balance still owed, so 10 sold and 4 delivered gives 6. A sale
            // with no Pessoa yields empty person fields, and a missing CFOP falls back to 0.
            return new SaldoEstoqueEntregaFuturaDto
            {
                PessoaReferencia =
                    venda.Pessoa?.PessoaReferencia
                        .ToString() ?? string.Empty,
                NomePessoa = venda.Pessoa?.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                CpfCnpjPessoa = venda.Pessoa?.CpfCnpjFormatado ?? string.Empty,
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToString(),
                CodigoInterno = item.ProdutoServico?.CodigoInterno.ToStringEmptyWhenNull() ?? string.Empty,
                DescricaoProduto = item.ProdutoServico?.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                Unidade = item.ProdutoServico?.UnidadeMedida?.Sigla ?? string.Empty,
                DataEmissao = documento.DataHoraEmissao,
                Numero = documento.Numero,
                Serie = documento.To<DocumentoFiscal>()?.Serie ?? string.Empty,
                TipoMovimento = tipoMovimento,
                Cfop = item.OperacaoFiscal?.Cfop?.Codigo ?? default(int),
                Quantidade = quantidadeVendida - quantidadeEntregue,
                QuantidadeVendida = quantidadeVendida,
                QuantidadeEntregue = quantidadeEntregue
            };
        }
        private static NotaFiscalEletronicaSaida ObterVendaAlvoEntregaFutura(IItemDocumentoFiscalProduto item, IList<string> chavesCabecalho, IDictionary<string, NotaFiscalEletronicaSaida> vendasPorChave, IDictionary<string, HashSet<ObjectId>> produtosPorChave)
        {
            // A null referenced key becomes an empty string here, so null and empty both take the
            // header-key path below.
            var chaveReferenciada = item.ChaveAcessoDfeReferenciado.ToStringEmptyWhenNull();

            if (!string.IsNullOrEmpty(chaveReferenciada))
            {
                // A referenced key that is not among the loaded sales yields null instead of
                // falling back to the header keys.
                if (!vendasPorChave.ContainsKey(chaveReferenciada)) return null;

                return vendasPorChave[chaveReferenciada];
            }

            // Without a referenced key, the helper keeps only header keys whose product set holds
            // this item's product. It then takes the oldest such sale by emission date, then by
            // number, and returns null if none match.
            return chavesCabecalho.Where(c => produtosPorChave[c].Contains(item.ProdutoServicoEmpresaReferencia)).Select(c => vendasPorChave[c]).OrderBy(v => v.DataHoraEmissao).ThenBy(v => v.Numero).FirstOrDefault();
        }
        public async Task<IEnumerable<VendaComLucroDto>> VendasComLucro(DateTime dataInicial, DateTime dataFinal,
            string pessoaReferencia, CodigoDescricaoDto opcaoPreco, IUsuarioIdentity usuarioIdentity)
        {
            // Runs the synchronous repository work and aggregation on a task started through
            // Task.Factory.StartNew. The caller awaits that task.
            var retorno = await Task.Factory.StartNew(() =>
            {

                // The specifications nest from the inside out. They filter by company (active
                // only), then person, then concluded status, then origin 101, then normal issue
                // purpose, then the NFC-e/financial-item condition, then nature of operation 1.
                // Last comes the emission-date range from dataInicial to dataFinal.
                var query = MovimentacaoSpecification.PorData(MovimentacaoSpecification.PorNaturezaOperacao(
                    MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorOrigem(
                                MovimentacaoSpecification.PorSituacaoConcluido(
                                    MovimentacaoSpecification.PorPessoa(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                        pessoaReferencia)), 101))), 1), new TiposFiltroData.Emissao(), dataInicial, dataFinal);

                var saidas = _movimentacaoRepositoryRead.FindSemXmlHistoricos(query);

                // Product references from every document are de-duplicated so all products load in
                // a single GetIn query.
                var idsProdutos = saidas.SelectMany(x => x.ItensBase.Select(i => i.ProdutoServicoEmpresaReferencia)).Distinct();

                var listaLotes = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idsProdutos);
                var produtosServicosEmpresa = PorId(listaLotes);
                // Price history is loaded only for option 4, the only option that reads it. Other
                // options get an empty dictionary.
                var historicosPrecoCusto = opcaoPreco.Codigo == 4
                    ? ObterHistoricosPrecoCusto(listaLotes)
                    : new Dictionary<ObjectId, List<PrecoHistorico>>();

                var lista = new List<VendaComLucroDto>();

                foreach (var saida in saidas)
                {
                    // All returns true for a document with no fiscal items, so such documents are
                    // skipped along with those where no item moves the financial side.
                    var allItensNaoMOvimentamFinanceiro = saida.Itens.OfType<IItemDocumentoFiscal>().All(x => !x.OperacaoFiscal.MovimentaFinanceiro);

                    if (allItensNaoMOvimentamFinanceiro) continue;

                    var totalVenda = decimal.Zero;
                    var totalCusto = decimal.Zero;

                    // Only non-cancelled items that move both stock and the financial side add to
                    // the totals.
                    foreach (var item in saida.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro))
                    {
                        var produtoServico = ObterProdutoServico(produtosServicosEmpresa, item.ProdutoServicoEmpresaReferencia);

                        // An item whose product cannot be resolved is left out of both the sale
                        // and cost totals.
                        if (produtoServico == null) continue;

                        // Services always use ValorCusto. For products, option 1 uses ValorCusto,
                        // option 4 uses the historical cost before the item's date, and option 2
                        // uses ValorCustoMedio. Any other code uses PrecoUltimaCompra.
                        var valorCusto = produtoServico is ServicoEmpresa
                            ? produtoServico.ValorCusto
                            : opcaoPreco.Codigo == 1
                                ? produtoServico.ValorCusto
                                : opcaoPreco.Codigo == 4
                                    ? RetornarPrecoCustoAnteriorADataMovimentacao(historicosPrecoCusto, item.DataHora, produtoServico.Preco.Id)
                                    : opcaoPreco.Codigo == 2
                                        ? produtoServico.To<ProdutoEmpresa>().ValorCustoMedio
                                        : produtoServico.To<ProdutoEmpresa>().PrecoUltimaCompra;

                        totalVenda += item.TotalLiquido;
                        // Sales use the item's net total, while cost is unit cost times quantity.
                        // For example, 3 units at a cost of 20 add 60.
                        totalCusto += valorCusto*item.Quantidade;
                    }

                    var linha = new VendaComLucroDto
                    {
                        Cnpj = saida.Empresa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                        Empresa = saida.Empresa.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                        Data = saida.DataHoraEmissao,
                        Pessoa = saida.Pessoa.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                        Numero = saida.Numero,
                        Origem = saida.Tipo.RetornarDescricao(),
                        CustoTotal = totalCusto,
                        VendaTotal = totalVenda,
                        ValorLucro = totalVenda - totalCusto,
                        PercentualLucro = totalVenda > decimal.Zero
                            ? ((totalVenda - totalCusto)*100)/(totalCusto == decimal.Zero ? decimal.One : totalCusto)
                            : decimal.Zero
                    };

                    // Only fiscal documents replace the emission date with the effective date and
                    // fill Modelo and Serie. Other documents keep the emission date, and those two
                    // fields stay unset.
                    saida.ToDo<DocumentoFiscal>(documentoFiscal =>
                    {
                        linha.Data = documentoFiscal.ObterDataEfetivacao();
                        linha.Modelo = documentoFiscal.Modelo.Modelo.ToStringEmptyWhenNull();
                        linha.Serie = documentoFiscal.Serie.ToStringEmptyWhenNull();
                    });

                    lista.Add(linha);
                }


                return lista;
            });

            return retorno;
        }
    }
}
