/*
 * Form entity over a MaoObraDto whose single tab, the main data tab, edits that DTO through a
 * MaoObraViewModel.
 */
namespace Otus.Modulo.MaosObra.ViewModels
{
    using MelriRa.Application.Main.Dto.Industrias.MaosObra;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class MaoObraFormulario : FormularioEntity<MaoObraDto>
    {
        public MaoObraFormulario(MaoObraDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new MaoObraAbaViewModel(new MaoObraViewModel(Dto)));
        }
    }
}
