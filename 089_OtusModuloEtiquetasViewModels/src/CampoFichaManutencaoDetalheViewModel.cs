/*
 * Detail form view model that wraps one CampoEtiquetaViewModel and delegates projection, validity
 * and DTO updates to it.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class CampoFichaManutencaoDetalheViewModel : FichaManutencaoDetalheBase<CampoEtiquetaViewModel>
    {
        public CampoFichaManutencaoDetalheViewModel(CampoEtiquetaViewModel dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Dto.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
           var dtoModel = dto as CampoEtiquetaViewModel;
            if (dtoModel.IsNull()) return;
            // The DTO is copied into a local because a property cannot be passed by ref; the
            // wrapped view model then writes the selected field into that same DTO object.
            var dtoModelTmp = dtoModel.Dto;
            Dto.AtualizarDto(ref dtoModelTmp);
        }
        public override bool Valido { get { return Dto.Valido; } }
    }
}
