/*
 * Specializes FichaAdicionarComConfirmacao for species by tying EspecieAnimalDto,
 * EspecieAnimalViewModel and IEspecieAnimalModuleService together; the constructor only forwards
 * the IWService to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.EspecieAnimal
{
    public class EspecieAnimalFichaAdicionarViewModel : FichaAdicionarComConfirmacao<EspecieAnimalDto, EspecieAnimalViewModel, IEspecieAnimalModuleService>
    {
        public EspecieAnimalFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
