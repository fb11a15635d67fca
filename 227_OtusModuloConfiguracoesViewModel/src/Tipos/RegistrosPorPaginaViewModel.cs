/*
 * An integer setting for records per page, built from an InteiroDto with an empty observation
 * text.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class RegistrosPorPaginaViewModel : InteiroViewModel
    {
        public RegistrosPorPaginaViewModel(InteiroDto dto) : base(dto, "")
        {
        }
    }
}
