/*
 * Projects the contribution-type indicator of GeradorArquivoEfdContribuicaoDto onto two bool flags
 * and back. ProjectedAsViewModel sets the flag that matches Dto.IndicadorDoTipoDeContribuicao. The
 * IndicadorDoTipoDeContribuicao property derives the enum from ExclusivamenteAliquotaBasica.
 * AtualizarDto stores that enum in the DTO, then calls the base implementation.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo5ViewModel : ViewModelDtoBase<GeradorArquivoEfdContribuicaoDto>
    {
        public Passo5ViewModel()
        {
            
        }

        public Passo5ViewModel(GeradorArquivoEfdContribuicaoDto dto) : base(dto)
        {
        }

        public bool ExclusivamenteAliquotaBasica
        {
            get { return GetProperty(() => ExclusivamenteAliquotaBasica); }
            set { SetProperty(() => ExclusivamenteAliquotaBasica, value); }
        }

        public bool AliquotasEspecificas
        {
            get { return GetProperty(() => AliquotasEspecificas); }
            set { SetProperty(() => AliquotasEspecificas, value); }
        }

        public IndicadorDoTipoDeContribuicao IndicadorDoTipoDeContribuicao
        {
            // Only ExclusivamenteAliquotaBasica decides the result. When it is false, the result
            // is AliquotasEspecificas, even if the AliquotasEspecificas flag is also false.
            get { return ExclusivamenteAliquotaBasica ? IndicadorDoTipoDeContribuicao.ExclusivamenteAliquotaBasica : IndicadorDoTipoDeContribuicao.AliquotasEspecificas; }
        }

        public override void ProjectedAsViewModel()
        {
            // A value that matches neither case leaves both flags untouched, which the getter then
            // reads as AliquotasEspecificas.
            switch (Dto.IndicadorDoTipoDeContribuicao)
            {
                case IndicadorDoTipoDeContribuicao.ExclusivamenteAliquotaBasica:
                    ExclusivamenteAliquotaBasica = true;
                    break;
                case IndicadorDoTipoDeContribuicao.AliquotasEspecificas:
                    AliquotasEspecificas = true;
                    break;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Returns early, writing nothing, when dto is not a GeradorArquivoEfdContribuicaoDto
            // and the cast gives null.
            var updatedDto = dto as GeradorArquivoEfdContribuicaoDto;
            if (updatedDto.IsNull())
                return;

            updatedDto.IndicadorDoTipoDeContribuicao = IndicadorDoTipoDeContribuicao;
            base.AtualizarDto(ref updatedDto);
        }
    }
}
