/*
 * CST ICMS situation model for interstate records: it keeps the base selection and validation but
 * builds its item view model with SituacaoTributariaInterestadualFactory, so each item is the
 * Interestadual variant.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class CSTICMSInterestadualViewModel : CSTICMSViewModel
    {
        public CSTICMSInterestadualViewModel(PercentualDto percentualDto) : base(percentualDto)
        {
        }

        protected override void OnSituacaoTributariaChanged()
        {
            ViewModel = new SituacaoTributariaInterestadualFactory()
                .SetarSituacaoTributaria(SituacaoTributaria)
                .SetarPercentual(Dto)
                .Criar();
        }
    }
}
