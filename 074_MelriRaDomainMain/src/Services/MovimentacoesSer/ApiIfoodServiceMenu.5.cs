using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MongoDB.Bson;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        /// <summary>
        /// Non-restaurant stores send the active menus' items in one call. Restaurants send one
        /// catalog per matching context of each fetched catalog. Any exception is logged and
        /// rethrown.
        /// </summary>
        public async Task EnviarMenus(IEnumerable<MenuRapido> menus)
        {
            try
            {
                // Menus is counted here and enumerated again later, so a lazy sequence runs
                // several times.
                LoggerFactory.CreateLog().LogInfo("Ifood EnviarMenus: IsRestaurante={0}, menus recebidos={1}, menus ativos={2}",
                    IsRestaurante, menus.Count(), menus.Count(m => m.Ativo));

                if (!IsRestaurante)
                {
                    var itensFlat = menus.Where(m => m.Ativo)
                        .SelectMany(menu => menu.ItensMenuRapido);

                    await EnviarItens(itensFlat, true);
                    return;
                }

                var catalogs = await _apiIfood.GetAsync<ListCatalogs, IEnumerable<Catalog>>(ListCatalogs.Criar().ComMerchantId(GetMerchantId()));

                foreach (var item in catalogs)
                {
                    // One catalog may list several contexts, so the same catalog can be sent more
                    // than once, each time with a different set of menus.
                    foreach (var context in item.context)
                    {
                        var bag = new List<MenuRapido>();
                        switch (context)
                        {
                            case "DEFAULT":
                                // Unlike the non-restaurant path, these filters don't check Ativo,
                                // so inactive menus flagged for the context are included.
                                bag.AddRange(menus.Where(w => w.Ifood.Delivery));
                                break;
                            case "INDOOR":
                                bag.AddRange(menus.Where(w => w.Ifood.ConsumoInterno));
                                break;
                            case "PICKUP":
                                bag.AddRange(menus.Where(w => w.Ifood.Retirada));
                                break;
                            default:
                                // An unrecognised context sends nothing. This continue skips the
                                // EnviarCatalogo call for it rather than sending an empty bag.
                                continue;
                        }

                        await EnviarCatalogo(bag, item);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("EnviarMenus", ex);
                throw;
            }
        }
    }
}
