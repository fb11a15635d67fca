/*
 * Chooses the interstate percentage view model that fits a tax situation. Callers set the
 * situation with SetarCst and then call Criar with the PercentualDto to wrap. The two calls share
 * the stored situation, so they must come in that order on the same instance.
 * PercentualInterestadualViewModel uses the class through FluentFactory, chaining
 * SetarCst(SituacaoTributaria).Criar(_dto) each time the CST changes.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualInterestadualFactory
    {
        /// <summary>
        /// Set only by SetarCst and read by Criar; Criar dereferences it with no null check, so
        /// SetarCst must be called first with a non-null situation.
        /// </summary>
        private SituacaoTributariaDto _situacaoTributariaDto;

        /// <summary>
        /// Returns the same instance so the call can be chained straight into Criar; a later call
        /// replaces the stored situation.
        /// </summary>
        public PercentualInterestadualFactory SetarCst(SituacaoTributariaDto situacaoTributaria)
        {
            _situacaoTributariaDto = situacaoTributaria;
            return this;
        }

        /// <summary>
        /// The flags are tested in a fixed order, and the first one that is true decides the type,
        /// so the order matters whenever a situation has more than one flag set. For example, a
        /// situation with IsTributado false and IsSubstituicaoTributaria true passes the first nine
        /// tests and gets a PercentualSubstituicaoTributariaInterestadualViewModel. Moving a test
        /// up would change the result for such overlapping situations. The returned view model
        /// wraps the given dto but is not projected here; the caller runs ProjectedAsViewModel
        /// after any extra setup.
        /// </summary>
        public IPercentualViewModel Criar(PercentualDto dto)
        {
            if (_situacaoTributariaDto.IsTributado)
            {
                return new PercentualTributadoInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsTributadoMonofasicaPropriaSobreCombustiveis)
            {
                return new PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculo)
            {
                return new PercentualComReducaoBaseCalculoInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributaria)
            {
                return new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualViewModel(dto);
            }
            if (
                _situacaoTributariaDto
                    .IsTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento)
            {
                return
                    new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualViewModel
                    (dto);
            }
            if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional)
            {
                return
                    new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualViewModel
                    (dto);
            }
            if (_situacaoTributariaDto.IsTributadoComSubstituicaoTributaria)
            {
                return new PercentualTributadoComSubstituicaoTributariaInterestadualViewModel(dto);
            }
            if (
                _situacaoTributariaDto
                    .IsTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoSobreCombustiveis)
            {
                return new PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsTributadoSimplesNacional)
            {
                return new PercentualTributadoSimplesNacionalInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsSubstituicaoTributaria)
            {
                return new PercentualSubstituicaoTributariaInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsSubstituicaoTributariaSimplesNacional)
            {
                return new PercentualSubstituicaoTributariaSimplesNacionalInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsTributadoComDiferimentoEReducaoBaseCalculo)
            {
                return new PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferido)
            {
                return new PercentualTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferidoInterestadualViewModel
                    (dto);
            }
            if (_situacaoTributariaDto.IsIcmsCobradoAnteriormentePorSubstituicaoTributaria)
            {
                return new PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadualViewModel(dto);
            }
            if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisCobradaAnteriormente)
            {
                return new PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualViewModel(dto);
            }
            // Fallback when none of the fifteen flags is true: any situation that is not
            // recognised above gets the non-taxed interstate view model, never null.
            return new PercentualNaoTributadoInterestadualViewModel(dto);
        }
    }
}
