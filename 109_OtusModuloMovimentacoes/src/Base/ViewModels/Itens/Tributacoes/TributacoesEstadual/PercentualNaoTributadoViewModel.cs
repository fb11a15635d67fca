/*
 * Keeps the ICMS relief amount and its reason for a tax percentage line whose tax situation is
 * untaxed, and edits them in the UI. ProjectedAsViewModel builds the reason combo only for
 * situation codes 40, 41 and 50. It then subscribes to combo selection changes, so each new reason
 * re-runs the rule that may lock and zero the amount. AtualizarDto writes the state back into a
 * PercentualDto, and Totalizar brings in recomputed amounts.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Application.Core.AppServices.Cadastros;
using MelriRa.Application.Main.Config;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Enum.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezaBaseCalculoCredito;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezaBaseCalculoDebito;
using MelriRa.Infrastructure.Crosscutting.Model.NCM;
using MelriRa.Infrastructure.ModelsUI.TipoNotas;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Constantes;
using Otus.Modulo.Movimentacoes.Base.Extensions;
using Otus.Modulo.Movimentacoes.Base.Infraestrutura;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual {
  public class PercentualNaoTributadoViewModel : ViewModelDtoBase<PercentualDto>, IPercentualViewModel {
    public PercentualNaoTributadoViewModel(PercentualDto dto) : base(dto) { }

    /// <summary>
    /// The callback given to SetProperty copies each new value into Dto.ValorICMSDesonerado, so Dto
    /// follows the edits made in the UI.
    /// </summary>
    public decimal ValorICMSDesonerado {
      get { return GetProperty(() => ValorICMSDesonerado); }
      set {
        SetProperty(
            () => ValorICMSDesonerado,
            value,
            () => { Dto.ValorICMSDesonerado = ValorICMSDesonerado; }
            );
      }
    }

    /// <summary>
    /// Kept only in the view model and not in Dto; VerificarAlteracaoValorIcmsDesonerado sets it
    /// whenever the selected reason changes.
    /// </summary>
    public bool PodeInformarValorICMSDesonerado {
      get { return GetProperty(() => PodeInformarValorICMSDesonerado); }
      set { SetProperty(() => PodeInformarValorICMSDesonerado, value); }
    }

    /// <summary>
    /// Stays null when the situation code is not 40, 41 or 50, because ProjectedAsViewModel creates
    /// it only in that case.
    /// </summary>
    public MotivoDesoneracaoIcmsComboBoxViewModel MotivoDesoneracaoIcms { get; set; }

    /// <summary>
    /// Read from Dto on each access. For example, code 41 gives true and code 20 gives false.
    /// </summary>
    public bool PodeMostrarDesoneracaoIcms =>
      Dto.SituacaoTributaria.Codigo.Equals(40) ||
      Dto.SituacaoTributaria.Codigo.Equals(41) ||
      Dto.SituacaoTributaria.Codigo.Equals(50);


    public override void ProjectedAsViewModel() {
      if (PodeMostrarDesoneracaoIcms) {
        MotivoDesoneracaoIcms = new MotivoDesoneracaoIcmsComboBoxViewModel(Dto.MotivoDesoneracaoIcms, Dto.SituacaoTributaria);
        MotivoDesoneracaoIcms.AlterouItemSelecionadoEvent += MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent;
        ValorICMSDesonerado = Dto.ValorICMSDesonerado;
        // Applies the lock rule to the reason loaded from Dto, so a stored reason with code 0
        // zeroes the amount just loaded on the line above.
        VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoIcms.ItemSelecionado);
      }
    }

    private void MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent(object sender, MotivoDesoneracaoICMS motivoDesoneracaoIcms) {
      VerificarAlteracaoValorIcmsDesonerado(motivoDesoneracaoIcms);
    }

    private void VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoICMS motivoDesoneracaoIcms) {
      // With reason code 0, Equals gives true and negating it gives false, so the amount is locked
      // and set to 0. With a null reason, ?. yields null, ?? gives false and negating it gives
      // true, so the amount can be entered.
      PodeInformarValorICMSDesonerado = !(motivoDesoneracaoIcms?.Codigo.Equals(0) ?? false);
      if (!PodeInformarValorICMSDesonerado)
        ValorICMSDesonerado = 0;
    }

    public void Totalizar(PercentualDto percentualDto) {

      ValorICMSDesonerado = percentualDto.ValorICMSDesonerado;
    }

    public override void AtualizarDto<T>(ref T dto) {
      var percentualDto = dto as PercentualDto;

      if (percentualDto.IsNull())
        return;

      // Hidden situations always send 0, whatever amount the view model holds.
      percentualDto.ValorICMSDesonerado = PodeMostrarDesoneracaoIcms ? ValorICMSDesonerado : 0;
      // When the combo was never created, an empty CodigoDescricaoDto is written instead of null.
      percentualDto.MotivoDesoneracaoIcms = MotivoDesoneracaoIcms?.Dto() ?? new CodigoDescricaoDto();
      percentualDto.Percentual = Dto.Percentual;

      base.AtualizarDto<PercentualDto>(ref percentualDto);
    }

  }
}
