/*
 * Update form for label configurations: it binds the configuration DTO, its view model and the
 * module service contract to the generic update form base and passes the service on.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetaConfiguracaoFichaAtualizarViewModel :
        FichaBaseAtualizar<EtiquetaConfiguracaoDto, EtiquetaConfiguracaoViewModel, IEtiquetaConfiguracaoModuleService> {
        public EtiquetaConfiguracaoFichaAtualizarViewModel(IWService service) : base(service) {
        }
    }
}
