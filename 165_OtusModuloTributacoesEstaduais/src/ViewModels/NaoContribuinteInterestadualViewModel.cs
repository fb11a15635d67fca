/*
 * Percentage view model for interstate non-taxpayer operations. It only replaces how the tax
 * situation child view model is created, picking the interstate CST or CSOSN variant from the tax
 * regime.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class NaoContribuinteInterestadualViewModel : NaoContribuinteViewModel
    {
        public NaoContribuinteInterestadualViewModel(RegimeTributarioDto regimeTributarioDto, PercentualDto percentualDto) : base(regimeTributarioDto, percentualDto)
        {
        }

        protected override void CriarSituacaoTributaria()
        {
            // Unhooks the handler from the previous instance, so a replaced view model no longer
            // raises changes into this one.
            if (SituacaoTributaria.IsNotNull())
                SituacaoTributaria.PropertyChanged -= SituacaoTributariaOnPropertyChanged;

            // A normal regime uses CST codes, and any other regime uses CSOSN codes. The cast
            // gives both branches a common type.
            SituacaoTributaria = RegimeTributarioDto.IsRegimeNormal
                                     ? (SituacaoTributariaViewModel) new CSTICMSInterestadualViewModel(Dto)
                                     : new CSOSNInterestadualViewModel(Dto);

            SituacaoTributaria.PropertyChanged += SituacaoTributariaOnPropertyChanged;

            // Runs after subscribing, so changes raised during projection reach the handler.
            SituacaoTributaria.ProjectedAsViewModel();
        }
    }
}
