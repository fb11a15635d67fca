/*
 * Wraps a nutritional-information DTO as a form and, during construction, registers a single tab
 * built around a view model of that same DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesNutricionais
{
    public class InformacaoNutricionalFormulario : FormularioEntity<InformacaoNutricionalDto>
    {
        public InformacaoNutricionalFormulario(InformacaoNutricionalDto dto) : base(dto)
        {
            // Runs after the base constructor has received dto, which CriarAba reads back through
            // Dto.
            CriarAba();
        }

        private void CriarAba()
        {
            this.AdicionarProjetarAbas(new InformacaoNutricionalAbaViewModel(new InformacaoNutricionalViewModel(Dto)));
        }
    }
}
