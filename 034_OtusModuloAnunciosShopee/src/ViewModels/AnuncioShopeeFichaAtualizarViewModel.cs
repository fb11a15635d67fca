/*
 * Update-listing screen: plugs AnuncioDto, AnuncioShopeeViewModel and IAnuncioShopeeModuleService
 * into the generic update base and passes the service to it unchanged.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeFichaAtualizarViewModel(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service) :
    Otus.Infraestrutura.ViewModels.FichaBaseAtualizar<AnuncioDto, AnuncioShopeeViewModel, IAnuncioShopeeModuleService>(service);
