/*
 * Adds PercentualFundoCombatePobreza and PercentualInterno to
 * PercentualTributadoSimplesNacionalViewModel. They are loaded from Dto before the base projection
 * and written to the target PercentualDto before the base update. Totalizar is inherited
 * unchanged.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoSimplesNacionalInterestadualViewModel : PercentualTributadoSimplesNacionalViewModel
    {
        public PercentualTributadoSimplesNacionalInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// No callback is passed to SetProperty, so these two values go to a PercentualDto only
        /// through AtualizarDto.
        /// </summary>
        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }

        public decimal PercentualInterno
        {
            get { return GetProperty(() => PercentualInterno); }
            set { SetProperty(() => PercentualInterno, value); }
        }

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = Dto.PercentualFundoCombatePobreza;
            PercentualInterno = Dto.PercentualInterno;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var entity = dto as PercentualDto;
            // A target of another type becomes null under the as cast, so the method returns
            // without writing these fields or calling the base.
            if (HelperObject.IsNull(entity))
                return;

            entity.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
            entity.PercentualInterno = PercentualInterno;

            base.AtualizarDto(ref entity);
        }
    }
}
