/*
 * Edits the three percentages of a MarkupDto: PercentualImposto, PercentualComissao and
 * PercentualCustoFixo. Each setter also writes a changed value into the wrapped Dto.
 * ProjectedAsViewModel loads the values from Dto, and AtualizarDto copies them into another
 * MarkupDto. TipoPrecificacaoComboBox creates one of these for the selected type, projects it at
 * once, and later calls AtualizarDto with that type's DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels
{
    public class MarkupViewModel : ViewModelDtoBase<MarkupDto>
    {
        public MarkupViewModel(MarkupDto dto)
            :base(dto)
        {
            
        }

        #region Propriedades

        public decimal PercentualImposto
        {
            get { return GetProperty(() => PercentualImposto); }
            set { SetProperty(() => PercentualImposto, value, () => Dto.PercentualImposto = PercentualImposto); }
        }

        public decimal PercentualComissao
        {
            get { return GetProperty(() => PercentualComissao); }
            set { SetProperty(() => PercentualComissao, value, () => Dto.PercentualComissao= PercentualComissao); }
        }

        public decimal PercentualCustoFixo
        {
            get { return GetProperty(() => PercentualCustoFixo); }
            set { SetProperty(() => PercentualCustoFixo, value, () => Dto.PercentualCustoFixo = PercentualCustoFixo); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Projection goes through the setters, so any write-back to Dto only stores the value that
        /// was just read from it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualImposto = Dto.PercentualImposto;
            PercentualComissao = Dto.PercentualComissao;
            PercentualCustoFixo = Dto.PercentualCustoFixo;
        }

        /// <summary>
        /// If dto is not a MarkupDto, it is left untouched. Otherwise the three percentages are
        /// copied in before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var entitydto = dto as MarkupDto;
            if (entitydto == null)
                return;

            entitydto.PercentualImposto = PercentualImposto;
            entitydto.PercentualComissao = PercentualComissao;
            entitydto.PercentualCustoFixo = PercentualCustoFixo;

            base.AtualizarDto(ref entitydto);
        }

        #endregion
    }    
}
