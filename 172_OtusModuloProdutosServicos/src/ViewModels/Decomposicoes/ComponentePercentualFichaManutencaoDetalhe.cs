/*
 * Detail row for a percentage component that keeps a validated Percentual in step with its
 * ComponenteDto. Each edit is copied into the held Dto, AtualizarDto copies it into a DTO passed
 * in, and ProjectedAsViewModel loads it back from Dto after the base projection.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Decomposicoes
{
    public class ComponentePercentualFichaManutencaoDetalhe : Componentes.ComponenteBaseFichaManutencaoDetalhe
    {
        public ComponentePercentualFichaManutencaoDetalhe(ComponenteDto baseDto) : base(baseDto)
        {
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Percentual' deve ser maior que zero.")]
        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            // AtualizarPercentualDto runs as the change callback, so Dto follows every edit, not
            // only explicit saves.
            set { SetProperty(() => Percentual, value, AtualizarPercentualDto); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto that is not a ComponenteDto is left untouched, and the base update is skipped.
            var componenteDto = dto as ComponenteDto;

            if (componenteDto == null)
                return;

            componenteDto.Percentual = Percentual;
            // Percentual is written first, then the base fills its own fields through the
            // ComponenteDto-typed reference.
            base.AtualizarDto(ref componenteDto);
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // The base projection runs first. Assigning Percentual afterwards writes the value
            // back into Dto through the setter, if it changed.
            Percentual = Dto.Percentual;

        }

        private void AtualizarPercentualDto()
        {
            Dto.Percentual = Percentual;
        }
    }
}
