/*
 * Builds the TipoAdministracao form: one TipoAdministracaoViewModel over the base's Dto, attached
 * through a single TipoAdministracaoAbaViewModel tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Animais.ViewModels.TipoAdministracao
{
    public class TipoAdministracaoFormulario : FormularioEntity<TipoAdministracaoDto>
    {
        public TipoAdministracaoFormulario(TipoAdministracaoDto dto) : base(dto)
        {
            TipoAdministracaoViewModel viewModel = new TipoAdministracaoViewModel(Dto);
            AdicionarProjetarAbas(new TipoAdministracaoAbaViewModel(viewModel));
        }
    }
}
