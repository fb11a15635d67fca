/*
 * Builds the StatusDavOsCadastro form over a DTO: the base keeps the DTO, then one tab is added
 * that wraps a new view model of that same Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.StatusDavOs
{
    public class StatusDavOsCadastroFormulario : FormularioEntity<StatusDavOsCadastroDto>
    {
        public StatusDavOsCadastroFormulario(StatusDavOsCadastroDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(
                new StatusDavOsCadastroAbaViewModel(new StatusDavOsCadastroViewModel(Dto))
            );
        }
    }
}
