/*
 * Extends the carrier view model with a child VolumesViewModel for the movement's package volumes.
 * Projection, Dto update, copying from a referenced movement and totals are each forwarded to that
 * child next to the carrier logic.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes
{
    public class TransporteVolumesViewModel : TransporteViewModel
    {
        public TransporteVolumesViewModel(MovimentacaoDto dto)
            : base(dto)
        {
        }

        public VolumesViewModel VolumesViewModel
        {
            get { return GetProperty(() => VolumesViewModel); }
            set { SetProperty(() => VolumesViewModel, value); }
        }


        public override void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            base.SetarInformacoesMovimentacoesReferenciada(dto);

            // Clears the list and refills it from the referenced movement, so its volumes replace
            // the current ones rather than being merged.
            VolumesViewModel.Volumes.Limpar();
            foreach (var volume in dto.Volumes)
            {
                VolumesViewModel.Volumes.Adicionar(volume);
            }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // The volumes child is recreated on every projection, after the carrier child is
            // built.
            VolumesViewModel = new VolumesViewModel(Dto);
            VolumesViewModel.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            if (movimentacaoDto.IsNull())
                return;

            // Volumes are written first; the base then writes the carrier.
            VolumesViewModel.AtualizarDto(ref movimentacaoDto);
            base.AtualizarDto(ref movimentacaoDto);
        }

        public override void Totalizar()
        {
            // The null-conditional lets Totalizar be called before projection has created the
            // child.
            VolumesViewModel?.Totalizar();
        }
    }
}
