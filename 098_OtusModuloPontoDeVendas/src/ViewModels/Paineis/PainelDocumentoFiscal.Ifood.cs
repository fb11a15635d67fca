/*
 * Handles iFood orders on the fiscal document panel: choosing a courier, finding the company's
 * product by its iFood code, converting gram and millilitre quantities, and selling an item's
 * priced add-ons. Add-ons are matched to products by id, turned into local products, and run
 * through restaurant composition for stock. Each one that yields stock is then sold through
 * ExecutarVenda.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MongoDB.Bson;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        private Pessoa SelecionarEntregadorPedidoIfood(PedidoIfoodDto pedidoIfoodDto)
        {
            // Only active people registered as couriers are offered, sorted by name.
            var pessoas = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Entregador)).OrderBy(x => x.Nome).ToList();
            // With no couriers, null is returned and no dialog is shown.
            return pessoas.Any() ? DialogoFactory.MostrarDialogoComboBox(string.Format("Selecione um entregador para o pedido iFood {0}.", pedidoIfoodDto.Numero), "Entregador", pessoas, "Nome", true) : null;
        }

        private ProdutoServicoEmpresa ObterProdutoIfoodPorCodigo(string codigo)
        {
            // A null or empty code returns null without querying; otherwise the lookup is limited
            // to the current profile's company.
            return string.IsNullOrEmpty(codigo) ? null : ProdutoServicoEmpresaRepositoryRead.FindOne(ProdutoServicoEmpresaSpecifications.PorEmpresa(ProdutoServicoEmpresaSpecifications.PorCodigoIfood(codigo), _perfilEmpresa.Empresa.Id));
        }

        private static decimal ConverterQuantidadeIfood(decimal quantidade, string unidade)
        {
            // A null unit becomes empty, and trimming plus uppercasing lets " g " match.
            var unidadeNormalizada = HelperString.ToStringEmptyWhenNull(unidade).Trim().ToUpperInvariant();
            if (unidadeNormalizada == "G" || unidadeNormalizada == "ML")
            {
                // For example, 250 G becomes 0.25, and 500 ML becomes 0.5.
                return quantidade / 1000m;
            }

            return quantidade;
        }

        public async Task VenderAdicional(PedidoIfoodItemDto pedidoIfoodItemDto)
        {
            // Every sub-item's reference is parsed, including zero-price ones, so each must be a
            // valid ObjectId string.
            var referencias = pedidoIfoodItemDto.SubItens.Select(x => ObjectId.Parse(x.ItemReferencia));
            var produtos = await ProdutoServicoEmpresaRepositoryRead.AggregateIn(referencias);
            var configuracaoDepartamento = DadosSistema.ObterDepartamentoVenda();

            #region Complemento

            // Add-ons with a price of zero or less are skipped.
            foreach (var itemAdicional in pedidoIfoodItemDto.SubItens.Where(item => item.Preco > 0))
            {
                // Matching compares the product id's string form with the sub-item reference.
                var produtoServicoEmpresa = produtos.FirstOrDefault(x => x.Id.ToString().Equals(itemAdicional.ItemReferencia));
                var produtoServicoLocal = FluentFactory<ProdutoServicoLocalFactory>.Init().ComProdutoServicoEmpresa(produtoServicoEmpresa).Criar();
                // For example, 2 of the item with 3 of the add-on gives 6.
                var quantidade = pedidoIfoodItemDto.Quantidade * itemAdicional.Quantidade;
                // If the local product is not a ProdutoLocal, estoque is null and the add-on is
                // not sold.
                var estoque = HelperObject.To<ProdutoLocal>(produtoServicoLocal)?.ProcessarComposicaoRestaurante(quantidade, Seletor);

                if (!HelperObject.IsNull(estoque))
                {
                    // The sale price comes from the add-on's own price.
                    var itemDocumentoFiscal = HelperObject.To<ItemDocumentoFiscalProduto>(FluentFactory<ItemDocumentoFiscalFactory>.Init().ComProdutoServicoLocal(produtoServicoLocal).Criar()).ComEstoque(estoque).ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto).ComPrecoItemMesaConta(itemAdicional.Preco).ComDepartamentoReferencia(configuracaoDepartamento.DepartamentoVendaReferencia);
                    ExecutarVenda(itemDocumentoFiscal);
                }
            }

            #endregion
        }
    }
}
