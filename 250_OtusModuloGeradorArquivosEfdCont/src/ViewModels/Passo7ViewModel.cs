/*
 * Carries the single ContribuinteDoIpi flag between GeradorArquivoEfdContribuicaoDto and the view.
 * ProjectedAsViewModel copies the flag in, and AtualizarDto writes it back before calling the base
 * implementation.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo7ViewModel : ViewModelDtoBase<GeradorArquivoEfdContribuicaoDto>
    {
        public Passo7ViewModel()
        {
            
        }

        public Passo7ViewModel(GeradorArquivoEfdContribuicaoDto dto) : base(dto)
        {
        }

        public bool ContribuinteDoIpi
        {
            get { return GetProperty(() => ContribuinteDoIpi); }
            set { SetProperty(() => ContribuinteDoIpi, value); }
        }

        public override void ProjectedAsViewModel()
        {
            ContribuinteDoIpi = Dto.ContribuinteDoIpi;
            // The change notification is raised explicitly after the assignment, so bindings learn
            // of the loaded value whether or not SetProperty raised one itself.
            RaisePropertyChanged(() => ContribuinteDoIpi);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var updatedDto = dto as GeradorArquivoEfdContribuicaoDto;
            // If dto is of another type, the cast gives null and nothing is written.
            if (updatedDto.IsNull())
                return;

            updatedDto.ContribuinteDoIpi = ContribuinteDoIpi;
            base.AtualizarDto(ref updatedDto);
        }
    }
}
