namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
    using MelriRa.Infrastructure.Crosscutting.Logging;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;

    public partial class ApiIfoodService : IDisposable
    {
        /// <summary>
        /// Sends active menus either as one flat item list (non-restaurant) or per marketplace
        /// catalog and context (restaurant); any failure is logged and rethrown unchanged.
        /// </summary>
        public async Task EnviarCardapios(IEnumerable<Cardapio> cardapios)
        {
            try
            {
                if (!this.IsRestaurante)
                {
                    LoggerFactory.CreateLog().LogInfo("Ifood EnviarCardapios: IsRestaurante={0}, cardapios recebidos={1}, cardapios ativos={2}", this.IsRestaurante, cardapios.Count(), cardapios.Count(x => x.Ativo == true));
                    // Menu items are flattened across all active menus, so an item present in two
                    // menus is passed twice.
                    await this.EnviarItensCardapio(cardapios.Where(x => x.Ativo == true).SelectMany(x => x.Itens), true);
                }
                else
                {
                    LoggerFactory.CreateLog().LogInfo("Ifood EnviarCardapios: IsRestaurante={0}, cardapios recebidos={1}, cardapios ativos={2}", this.IsRestaurante, cardapios.Count(), cardapios.Count(x => x.Ativo == true));
                    // Catalogs are fetched fresh on every call; an empty result sends nothing and
                    // raises no error.
                    ListCatalogs listCatalog = ListCatalogs.Criar().ComMerchantId(this.GetMerchantId());
                    var catalogs = await this.apiIfood.GetAsync<ListCatalogs, IEnumerable<Catalog>>(listCatalog);

                    foreach (var ifoodCatalog in catalogs)
                    {
                        // A catalog with several contexts is sent once per context, each time with
                        // its own filtered menu list.
                        foreach (var context in ifoodCatalog.context)
                        {
                            List<Cardapio> cardapiosAEnviar = new List<Cardapio>();
                            switch (context)
                            {
                                case "DEFAULT":
                                    // DEFAULT receives every active menu, with no channel filter.
                                    cardapiosAEnviar.AddRange(cardapios.Where(x => x.Ativo == true));
                                    await this.EnviarCardapiosCatalogo(cardapiosAEnviar, ifoodCatalog);
                                    break;
                                case "INDOOR":
                                    // INDOOR needs an active menu that is buffet or restaurant and
                                    // also digital or traditional.
                                    cardapiosAEnviar.AddRange(cardapios.Where(x => x.Ativo == true && (x.BuffetLivre == true || x.Restaurante == true) && (x.Digital == true || x.Tradicional == true)));
                                    await this.EnviarCardapiosCatalogo(cardapiosAEnviar, ifoodCatalog);
                                    break;
                                case "PICKUP":
                                    cardapiosAEnviar.AddRange(cardapios.Where(x => x.Ativo == true && (x.Delivery == true)));
                                    await this.EnviarCardapiosCatalogo(cardapiosAEnviar, ifoodCatalog);
                                    break;
                                // Unknown context names are skipped silently.
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError("EnviarCardapios", e);
                // Bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
