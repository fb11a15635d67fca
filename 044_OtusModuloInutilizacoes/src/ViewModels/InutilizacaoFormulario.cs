/*
 * Wraps an inutilizacao DTO as a form whose one tab is the main-data tab, over a view model of the
 * same DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Inutilizacoes.ViewModels
{
    public class InutilizacaoFormulario : FormularioEntity<InutilizacaoDto>
    {
        public InutilizacaoFormulario(InutilizacaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new InutilizacaoAbaViewModel(new InutilizacaoViewModel(Dto)));
        }
    }
}
