/*
 * Add-listing screen: plugs AnuncioDto, AnuncioShopeeViewModel and IAnuncioShopeeModuleService
 * into the generic add base and passes the service to it unchanged.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeFichaAdicionarViewModel(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service) :
    Otus.Infraestrutura.ViewModels.FichaBaseAdicionar<AnuncioDto, AnuncioShopeeViewModel, IAnuncioShopeeModuleService>(service);
