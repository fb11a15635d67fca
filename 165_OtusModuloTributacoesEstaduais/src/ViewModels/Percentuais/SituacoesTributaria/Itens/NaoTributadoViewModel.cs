/*
 * Models a non-taxed situation item. Only for situation codes 40, 41 or 50 does it add a
 * desoneração reason combo and a percentage used to compute the desoneração. Projection builds
 * both, subscribes to the combo's selection event and applies the current selection at once. Each
 * selection decides whether the percentage may be entered and re-raises the combo property, which
 * the parent situation view model turns into refreshed Informacao and Valido. AtualizarDto writes
 * the reason and a percentage forced to 0 when entry is not allowed. Dispose removes the
 * subscription.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class NaoTributadoViewModel : SituacaoTributariaItemViewModel
    {
        [ValidNotNull]
        public MotivoDesoneracaoIcmsComboBoxViewModel MotivoDesoneracaoIcms { get; set; }

        [ValidNotNull]
        public ValorIgualOuMaiorQueZero PercentualIcms { get; set; }

        /// <summary>
        /// For any other code the combo and the percentage are never created and stay null.
        /// </summary>
        public bool PodeMostrarDesoneracaoIcms => SituacaoTributariaDto.Codigo.Equals(40) || SituacaoTributariaDto.Codigo.Equals(41) || SituacaoTributariaDto.Codigo.Equals(50);

        /// <summary>
        /// Bound flag that is set only by VerificarAlteracaoValorIcmsDesonerado. It stays false for
        /// codes where the combo is not built.
        /// </summary>
        public bool PodeInformarPercentualIcms
        {
            get { return GetProperty(() => PodeInformarPercentualIcms); }
            set { SetProperty(() => PodeInformarPercentualIcms, value); }
        }

        public NaoTributadoViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        public override string Informacao
        {
            get
            {
                var info = base.Informacao;

                // A zero percentage is left out. For example, Valor 0 adds nothing, while 7 adds "
                // Perc. Icms deson.: 7.00%" (culture format). The reason text is appended directly
                // after it.
                if (HelperObject.IsNotNull(PercentualIcms) && PercentualIcms.Valor > 0)
                    info += $" Perc. Icms deson.: {PercentualIcms.Informacao}";

                if (HelperObject.IsNotNull(MotivoDesoneracaoIcms))
                    info += MotivoDesoneracaoIcms.Informacao;

                return info;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The parent projection runs first. For codes other than 40, 41 and 50 the method
            // stops here, leaving both fields null.
            base.ProjectedAsViewModel();

            if (!PodeMostrarDesoneracaoIcms)
                return;

            MotivoDesoneracaoIcms = new MotivoDesoneracaoIcmsComboBoxViewModel(Dto.MotivoDesoneracaoIcms, SituacaoTributariaDto);
            MotivoDesoneracaoIcms.AlterouItemSelecionadoEvent += MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent;

            // This validator allows negatives only for codes 90 and 900. Since only 40, 41 or 50
            // reach this line, a negative percentage is always invalid here.
            PercentualIcms = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.Percentual, "Percentual do ICMS para cálculo da desoneração");

            // Applies the loaded selection immediately, so PodeInformarPercentualIcms matches the
            // stored reason before the user changes anything.
            VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoIcms.ItemSelecionado);
        }

        private void MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent(object sender, MotivoDesoneracaoICMS motivoDesoneracaoIcms)
        {
            VerificarAlteracaoValorIcmsDesonerado(motivoDesoneracaoIcms);
        }
        
        private void VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoICMS motivoDesoneracaoIcms)
        {
            // A reason with code 0 disables the percentage; any other code enables it.
            PodeInformarPercentualIcms = !motivoDesoneracaoIcms.Codigo.Equals(0);
            
            // The parent SituacaoTributariaViewModel handles every PropertyChanged of its item.
            // Raising this makes it recompute Informacao and Valido.
            RaisePropertyChanged(() => MotivoDesoneracaoIcms);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            if (HelperObject.IsNull(percentualDto))
                return;

            // When no combo exists (codes other than 40, 41 and 50), an empty CodigoDescricaoDto
            // is stored instead of null.
            percentualDto.MotivoDesoneracaoIcms = MotivoDesoneracaoIcms?.Dto() ?? new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto();
            // `??` binds tighter than `?:`, so this reads as PodeInformar ? (PercentualIcms?.Valor
            // ?? 0) : 0. For example, a reason with code 0 stores 0 even if the field shows 5.
            percentualDto.Percentual = PodeInformarPercentualIcms ? PercentualIcms?.Valor ?? 0 : 0;

            base.AtualizarDto(ref percentualDto);
        }

        public override void Dispose()
        {
            // Unsubscribes so the combo no longer calls back into this instance after disposal.
            if (HelperObject.IsNotNull(MotivoDesoneracaoIcms))
                MotivoDesoneracaoIcms.AlterouItemSelecionadoEvent -= MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent;

            base.Dispose();
        }
    }
}
