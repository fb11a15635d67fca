/*
 * Builds the form for an extra-information DTO: the DTO goes to the base, then one tab is added
 * that wraps a view model over that same Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesExtras
{
    public class InformacaoExtraFormulario : FormularioEntity<InformacaoExtraDto>
    {
        public InformacaoExtraFormulario(InformacaoExtraDto dto)
            : base(dto)
        {
            // Runs after the base constructor has taken dto, so the tab is built over the base's
            // Dto.
            CriarAba();
        }

        private void CriarAba()
        {
            AdicionarProjetarAbas(new IAbaViewModelBase[]
            {
                new InformacaoExtraAbaViewModel(new InformacaoExtraViewModel(Dto))
            });
        }
    }
}
