/*
 * Wraps one ComponenteDto for editing in a detail form and keeps its Quantidade in step with the
 * DTO. Setting Quantidade writes the value straight into the DTO. ProjectedAsViewModel loads it
 * from the DTO after the base projection. AtualizarDto copies it onto a target ComponenteDto
 * before the base runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using Otus.Modulo.ProdutosServicos.ViewModels.Componentes;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Composicoes
{
    public class ComponenteFichaManutencaoDetalhe : ComponenteBaseFichaManutencaoDetalhe
    {
        public ComponenteFichaManutencaoDetalhe(ComponenteDto baseDto) 
            : base(baseDto)
        {
        }
        #region Propriedades do dto
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = @"A 'Quantidade' deve ser maior que zero.")]
        public decimal Quantidade
        {
            get
            {
                return GetProperty(() => Quantidade);
            }
            set
            {
                SetProperty(() => Quantidade, value, AtualizarQuantidadeDto);
            }
        }
        #endregion
        #region Metodos Base

        public override void AtualizarDto<T>(ref T dto)
        {
            var componenteDto = dto as ComponenteDto;
            // Any target that is not a ComponenteDto is left untouched, and the base AtualizarDto
            // is not called for it either.
            if (componenteDto == null)
            {
                return;
            }
            componenteDto.Quantidade = Quantidade;

            base.AtualizarDto(ref componenteDto);
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Because this assignment goes through the setter, AtualizarQuantidadeDto then writes
            // the same value back into Dto.Quantidade.
            Quantidade = Dto.Quantidade;
        }
        #endregion

        private void AtualizarQuantidadeDto()
        {
            Dto.Quantidade = Quantidade;
        }
    }
}
