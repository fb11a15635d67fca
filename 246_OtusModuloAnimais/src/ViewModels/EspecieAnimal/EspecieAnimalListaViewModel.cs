/*
 * Species list screen. The constructor hands ListaEntityAdicionarAtivarDesativar the service, the
 * session, the active and inactive sources, and the add view's name; typeof keeps that name in
 * step if the view class is renamed.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Animais.Views.EspecieAnimal;

namespace Otus.Modulo.Animais.ViewModels.EspecieAnimal
{
    /// <summary>
    /// The last type argument is fully qualified because, inside this namespace, the bare name
    /// EspecieAnimal resolves to the namespace, not the type.
    /// </summary>
    public class EspecieAnimalListaViewModel : ListaEntityAdicionarAtivarDesativar<EspecieAnimalDto, EspecieAnimalViewModel, IEspecieAnimalModuleService, MelriRa.Infrastructure.Crosscutting.Module.EspecieAnimal>
    {
        public EspecieAnimalListaViewModel(
            IWService service,
            ISessao sessao,
            IEntityAtivos<EspecieAnimalDto, IEspecieAnimalModuleService> ativos,
            IEntityInativos<EspecieAnimalDto, IEspecieAnimalModuleService> inativos)
            : base(service, sessao, typeof(EspecieAnimalFichaAdicionarView).Name, ativos, inativos)
        {

        }
    }
}
