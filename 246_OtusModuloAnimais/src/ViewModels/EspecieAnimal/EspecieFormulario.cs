/*
 * Builds the species form: once the base constructor has run, CriarAbas wraps the base's Dto in
 * one EspecieAnimalViewModel and adds it through a single tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.EspecieAnimal
{
    public class EspecieFormulario : FormularioEntity<EspecieAnimalDto>
    {
        public EspecieFormulario(EspecieAnimalDto dto) : base(dto)
        {
            // Runs after the base constructor, so the tabs are built on the base's state.
            CriarAbas();
        }

        private void CriarAbas()
        {
            var viewModelPrincipal = new EspecieAnimalViewModel(Dto);

            AdicionarProjetarAbas(
                new EspecieAbaViewModel(viewModelPrincipal));
        }
    }
}
