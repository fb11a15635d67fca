/*
 * Pushes a quick-menu item's complement groups and add-ons to the iFood catalog API. For each
 * group not yet linked to iFood, it obtains an option group and creates or updates an iFood
 * product for each unlinked add-on. It then adds that product to the group and finally links the
 * group to the parent product. Linking posts an association that carries the service's merchant
 * id.
 */
using System;
using System.Linq;
using MongoDB.Bson;
using MoreLinq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
  public partial class ApiIfoodServiceMenu : IDisposable
  {
    #region [ MONTAR MENU ]
    public async Task AtualizarInformacoesProdutos(ProdutosIfood produtosIfood, ItemMenuRapido itemMenu, Product productRetornado, ProdutoServicoEmpresa[] produtos)
    {
      // Any runs over the projected collections, one per group, so this returns early only when
      // the item has no groups; a group whose add-on list is empty still passes.
      if (!itemMenu.GruposMenu.Select(a => a.Adicionais).Any())
        return;

      // Only groups without an iFood reference are sent; already linked groups are skipped.
      foreach (var grupoComplementoMenu in itemMenu.GruposMenu.Where(a => a.GrupoMenu.IdReferenciaIfood.IsNull()))
      {
        var optionGroup = await ObterOptionGroupParaCriar(grupoComplementoMenu.GrupoMenu.Descricao, itemMenu.ProdutoEmpresaReferencia, itemMenu.Ordem, TipoGrupoMenu.Complemento);

        foreach (var itemAdicionalMenuRapido in grupoComplementoMenu.Adicionais.Where(a => a.IdReferenciaIfood.IsNull()))
        {
          // An existing iFood product is matched when its first resource's external code equals
          // the company product id as text.
          var product = produtosIfood.elements.FirstOrDefault(a => a.resources[0].externalCode.Equals(itemAdicionalMenuRapido.ProdutoEmpresaReferencia.ToString()));
          var produtoEmpresa = produtos.FirstOrDefault(a => a.Id.Equals(itemAdicionalMenuRapido.ProdutoEmpresaReferencia));

          if (product.IsNull())
            product = await CriarProduto(produtoEmpresa, itemAdicionalMenuRapido.DescricaoTela);
          else
            await AtualizarProduto(product, produtoEmpresa, itemAdicionalMenuRapido.DescricaoTela);

          // Without an option group, the add-on product is still created or updated but not added
          // to any group.
          if (optionGroup == null)
            continue;

          await AdicionarProduto(optionGroup, product, itemAdicionalMenuRapido.Ordem, produtoEmpresa.Id.ToStringEmptyWhenDefault(), produtoEmpresa.Preco.PrecoVendaVigente);
        }

        // A maximum of 0 is sent as 1000, so minimum 0 and maximum 0 becomes a range of 0 to 1000.
        await AssociarGrupoOpcoes(optionGroup, productRetornado, grupoComplementoMenu.QuantidadeMinima, grupoComplementoMenu.QuantidadeMaxima.Equals(0) ? 1000 : grupoComplementoMenu.QuantidadeMaxima, itemMenu.Ordem);
      }
    }

    public async Task AssociarGrupoOpcoes(OptionGroup optionGroup, Product product, int minimo, int maximo, int ordem)
    {
      var associacao = new CreateOrUpdateAssociationOptionGroup()
        .ComMerchant(_merchantId)
        .ComOptionGroup(optionGroup.id)
        .ComProduto(product.id)
        .ComMinimo(minimo)
        .ComMaximo(maximo)
        .ComOrdem(ordem);

      await _apiIfood.PostAsync<CreateOrUpdateAssociationOptionGroup, OptionGroup>(associacao);
    }

    #endregion
  }
}
