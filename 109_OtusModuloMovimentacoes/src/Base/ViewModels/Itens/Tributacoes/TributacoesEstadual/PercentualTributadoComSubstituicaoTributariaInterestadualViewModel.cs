/*
 * Adds an interstate poverty-fund (FCP) rate to the tax-substitution percentage view model.
 * ProjectedAsViewModel and AtualizarDto handle this one field and then pass control up the chain,
 * through the ST class to the plain taxed class.
 */
using System.Runtime.CompilerServices;
using MelriRa.Application.Core.AppServices.Cadastros;
using MelriRa.Application.Core.AppServices.Movimentacoes;
using MelriRa.Application.Main.Config;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Enum.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Enum;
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
  public class PercentualTributadoComSubstituicaoTributariaInterestadualViewModel : PercentualTributadoComSubstituicaoTributariaViewModel {
    public PercentualTributadoComSubstituicaoTributariaInterestadualViewModel(PercentualDto dto) : base(dto) { }

    /// <summary>
    /// Its setter does not write to Dto. The value reaches a dto only through AtualizarDto.
    /// </summary>
    public decimal PercentualFundoCombatePobreza {
      get { return GetProperty(() => PercentualFundoCombatePobreza); }
      set { SetProperty(() => PercentualFundoCombatePobreza, value); }
    }

    /// <summary>
    /// Loads the interstate FCP rate before the base classes load the ST and ordinary fields.
    /// </summary>
    public override void ProjectedAsViewModel() {
      PercentualFundoCombatePobreza = Dto.PercentualFundoCombatePobreza;

      base.ProjectedAsViewModel();
    }

    public override void AtualizarDto<T>(ref T dto) {
      var percentualDto = dto as PercentualDto;

      // Stops when dto is not a PercentualDto, so the base classes are not called either.
      if (percentualDto.IsNull())
        return;

      percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;

      base.AtualizarDto<PercentualDto>(ref percentualDto);
    }
  }

}
