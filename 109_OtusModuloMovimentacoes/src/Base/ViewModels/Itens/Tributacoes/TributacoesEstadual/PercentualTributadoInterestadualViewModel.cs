/*
 * Adds two interstate values, the poverty-fund (FCP) rate and the internal rate, to the plain
 * taxed percentage view model. Both are loaded in ProjectedAsViewModel and written back in
 * AtualizarDto. Their setters do not touch Dto, so a dto sees edits to them only after
 * AtualizarDto. Each method handles its own fields and then calls the base.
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
  public class PercentualTributadoInterestadualViewModel : PercentualTributadoViewModel {
    public PercentualTributadoInterestadualViewModel(PercentualDto dto) : base(dto) { }

    /// <summary>
    /// Its setter does not write to Dto. The value reaches a dto only in AtualizarDto.
    /// </summary>
    public decimal PercentualFundoCombatePobreza {
      get { return GetProperty(() => PercentualFundoCombatePobreza); }
      set { SetProperty(() => PercentualFundoCombatePobreza, value); }
    }

    /// <summary>
    /// Declared here rather than inherited, and it does not update Dto.PercentualInterno when set.
    /// The dto gets the value through AtualizarDto.
    /// </summary>
    public decimal PercentualInterno {
      get { return GetProperty(() => PercentualInterno); }
      set { SetProperty(() => PercentualInterno, value); }
    }

    /// <summary>
    /// Both values are read through Dto.To&lt;PercentualDto&gt;() before the base loads the
    /// ordinary fields.
    /// </summary>
    public override void ProjectedAsViewModel() {
      PercentualFundoCombatePobreza = Dto.To<PercentualDto>().PercentualFundoCombatePobreza;
      PercentualInterno = Dto.To<PercentualDto>().PercentualInterno;

      base.ProjectedAsViewModel();
    }

    public override void AtualizarDto<T>(ref T dto) {
      var percentualDto = dto as PercentualDto;

      // Stops when dto is not a PercentualDto, so the base fields are not written either.
      if (percentualDto.IsNull())
        return;

      percentualDto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
      percentualDto.PercentualInterno = PercentualInterno;

      base.AtualizarDto<PercentualDto>(ref percentualDto);
    }
  }

}
