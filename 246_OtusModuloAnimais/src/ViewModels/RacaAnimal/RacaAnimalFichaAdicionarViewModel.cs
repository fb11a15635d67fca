/*
 * Add form for RacaAnimalDto records that, through FichaAdicionarComConfirmacao, uses
 * RacaAnimalViewModel for the fields and IRacaAnimalModuleService through the injected service.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.RacaAnimal
{
    public class RacaAnimalFichaAdicionarViewModel : FichaAdicionarComConfirmacao<RacaAnimalDto, RacaAnimalViewModel, IRacaAnimalModuleService>
    {
        public RacaAnimalFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
