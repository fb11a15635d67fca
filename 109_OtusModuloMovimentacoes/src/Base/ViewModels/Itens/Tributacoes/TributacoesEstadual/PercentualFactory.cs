/*
 * Picks the tax-percentage view model that matches an item's tax situation code (CST). A caller
 * sets the code with SetarCst, then calls Criar once or more with the percentage DTO. Criar tests
 * the code's flags in a fixed order and returns the first match. When no flag is set it falls back
 * to the non-taxed view model.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
  public class PercentualFactory
  {
    /// <summary>
    /// Set by SetarCst and read by every Criar call; it stays until SetarCst is called again.
    /// </summary>
    private SituacaoTributariaDto _situacaoTributariaDto;

    /// <summary>
    /// Returns the same instance so the call can be chained into Criar.
    /// </summary>
    public PercentualFactory SetarCst(SituacaoTributariaDto situacaoTributaria)
    {
      _situacaoTributariaDto = situacaoTributaria;

      return this;
    }

    /// <summary>
    /// The order of the checks decides the result when a code has more than one flag set. For
    /// example, a code with both IsTributado and IsTributadoComSubstituicaoTributaria set gets
    /// PercentualTributadoViewModel, because that check comes first. SetarCst must have been
    /// called, since every check dereferences the stored code.
    /// </summary>
    public IPercentualViewModel Criar(PercentualDto dto)
    {
      //Integral
      if (_situacaoTributariaDto.IsTributado)
        return new PercentualTributadoViewModel(dto);

      // Monofásico on own account for fuels is checked right after the full-tax case and before
      // every reduced-base variant.
      if (_situacaoTributariaDto.IsTributadoMonofasicaPropriaSobreCombustiveis)
        return new PercentualTributadoMonofasicaPropriaSobreCombustiveisViewModel(dto);

      //Com redução base de cálculo - Regime Normal, regime especial
      if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculo)
        return new PercentualComReducaoBaseCalculoViewModel(dto);

      // The reduced-base family comes in three variants, for ST, ST with deferral, and ST under
      // Simples Nacional, and each returns its own view model.
      if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributaria)
        return new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel(dto);

      if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento)
        return new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel(dto);

      if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional)
        return new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel(dto);

      //Com substituição Tributária - Regime Normal
      if (_situacaoTributariaDto.IsTributadoComSubstituicaoTributaria)
        return new PercentualTributadoComSubstituicaoTributariaViewModel(dto);

      // Checked after plain substitution, so a code that also has
      // IsTributadoComSubstituicaoTributaria set gets the plain substitution view model instead.
      if (_situacaoTributariaDto.IsTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoSobreCombustiveis)
        return new PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel(dto);

      //Regime Simples Nacional
      if (_situacaoTributariaDto.IsTributadoSimplesNacional)
        return new PercentualTributadoSimplesNacionalViewModel(dto);

      // Substitution-only codes, for the normal and Simples Nacional regimes, come after the taxed
      // Simples Nacional case.
      if (_situacaoTributariaDto.IsSubstituicaoTributaria)
        return new PercentualSubstituicaoTributariaViewModel(dto);

      if (_situacaoTributariaDto.IsSubstituicaoTributariaSimplesNacional)
        return new PercentualSubstituicaoTributariaSimplesNacionalViewModel(dto);

      // Deferral with reduced base is tested here, separately from the reduction-with-deferral
      // variant higher up.
      if (_situacaoTributariaDto.IsTributadoComDiferimentoEReducaoBaseCalculo)
        return new PercentualTributadoComDiferimentoEReducaoBaseCalculoViewModel(dto);

      if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferido)
        return new PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoViewModel(dto);

      // Codes where the tax was collected earlier, either by substitution or monofásico for fuels,
      // are checked last before the fallback.
      if (_situacaoTributariaDto.IsIcmsCobradoAnteriormentePorSubstituicaoTributaria)
        return new PercentualCobradoAnteriormentePorSubstituicaoTributariaViewModel(dto);

      if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisCobradaAnteriormente)
        return new PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel(dto);

      // Any code with none of the tested flags, including an all-false one, gets the non-taxed
      // view model.
      return new PercentualNaoTributadoViewModel(dto);
    }
  }
}
