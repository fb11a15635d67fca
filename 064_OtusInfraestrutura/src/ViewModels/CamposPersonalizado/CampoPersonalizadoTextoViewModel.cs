/*
 * Text editor for a custom field, whose Valor is loaded from Dto.ValorTexto at projection and
 * copied back into it when changed.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;

namespace Otus.Infraestrutura.ViewModels.CamposPersonalizado
{
    public class CampoPersonalizadoTextoViewModel : CampoPersonalizadoViewModel
    {
        public CampoPersonalizadoTextoViewModel(CampoPersonalizadoDto dto)
            : base(dto)
        {
        }

        public string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, () => Dto.ValorTexto = Valor); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // The base fills the description and print flag first; setting Valor also runs its
            // callback, writing the text back to the DTO if it changed.
            Valor = Dto.ValorTexto;
        }
    }
}
