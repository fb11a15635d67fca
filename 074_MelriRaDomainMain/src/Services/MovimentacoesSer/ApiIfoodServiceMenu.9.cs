/*
 * For one menu item, creates an iFood option group for each of its menu groups and syncs each
 * selected predefinition as an iFood product. A product is reused when its external code matches
 * the predefinition's id; it is then updated, otherwise created. Each product is added to its
 * group, and the group is then linked to the returned product with the group's quantity limits.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        public async Task CadastrarProdutosIfoodDesteSistema(
            ItemMenuRapido itemMenu
            , IEnumerable<PredefinicaoMenuRapido> predefinicoes
            , Page<Product> produtosIfood
            , Product productRetornado
            )
        {
            // Any here tests whether the item has menu groups at all, so groups with empty
            // selections still go through the loop.
            if (!itemMenu.GruposMenu.Select(y => y.PredefinicoesSelecionadas).Any())
                return;

            // Groups without a GrupoMenu are skipped, since its description names the option
            // group.
            foreach (var grupo in itemMenu.GruposMenu.Where(w => w.GrupoMenu.IsNotNull()))
            {
                //Cadastrando grupo
                var optionGroup = await this.SEoLF0Njtk(
                    grupo.GrupoMenu.Descricao
                    , itemMenu.ProdutoEmpresaReferencia
                    , itemMenu.Ordem
                    , TipoGrupoMenu.Disponibilidade
                    );

                foreach (var itemPredefinicaoSelecionada in grupo.PredefinicoesSelecionadas)
                {
                    // The selected value is compared with the predefinition's origin id parsed to
                    // a string.
                    var observacaoBase = predefinicoes.FirstOrDefault(w => w.ObterObjectIdParseString(w.PredefinicaoOrigem).Equals(itemPredefinicaoSelecionada));

                    // The external code is the predefinition's own id as a string, empty when that
                    // id is the default.
                    var produtoIfood = produtosIfood.elements.FirstOrDefault(x => x.externalCode.IsNotNull() &&
                                                         x.externalCode.Equals(HelperObjectId.ToStringEmptyWhenDefault(observacaoBase.Id)));

                    if (produtoIfood.IsNull())
                        produtoIfood = await this.qDNLpqsm2F(itemPredefinicaoSelecionada, observacaoBase);
                    else
                        await this.amVLWVNpmR(produtoIfood, itemPredefinicaoSelecionada, observacaoBase);

                    // The product is created or updated even when no option group came back; only
                    // adding it to the group is skipped.
                    if (optionGroup == null)
                        continue;

                    await this.Y94LEKsiYA(
                        optionGroup
                        , produtoIfood
                        , 0
                        , HelperObjectId.ToStringEmptyWhenDefault(observacaoBase.Id)
                        , decimal.Zero);
                }

                // A maximum of 0 is sent as 1000, so a group with minimum 0 and maximum 0 is
                // linked as 0 to 1000.
                await this.WSiLUeSGbZ(
                        optionGroup
                        , productRetornado
                        , grupo.QuantidadeMinima
                        , grupo.QuantidadeMaxima.Equals(0) ? 1000 : grupo.QuantidadeMaxima
                        , itemMenu.Ordem);
            }
        }
    }
}
