/*
 * Extends PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel
 * with one field, PercentualFundoCombatePobreza. The field is read from Dto in
 * ProjectedAsViewModel and written to the target PercentualDto in AtualizarDto, each time before
 * delegating to the base class.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualViewModel : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel
    {
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = Dto.PercentualFundoCombatePobreza;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var entity = dto as PercentualDto;
            // Returning here also skips the base update, so neither this field nor any inherited
            // one is written to a target that is not a PercentualDto.
            if (HelperObject.IsNull(entity))
                return;

            entity.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;

            base.AtualizarDto(ref entity);
        }
    }
}
