/*
 * Builds the item view model for a chosen tax situation. Callers set the situation DTO and the
 * percentage DTO through the chained Setar methods and then call Criar. Criar tests the
 * situation's flags in a fixed order, constructs the first matching item over the percentage DTO
 * and hands it the selected situation. The fields are protected so the interstate subclass can
 * reuse them with its own Criar.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class SituacaoTributariaFactory
    {
        #region Propriedades Protegidas

        /// <summary>
        /// Criar reads flags from this field directly, so it must be set first; the instance keeps
        /// the last values set until they are replaced.
        /// </summary>
        protected SituacaoTributariaDto _situacaoTributariaDto;
        protected PercentualDto _percentualDto;

        #endregion

        #region Setar Situacao Tributaria

        /// <summary>
        /// Returns the same instance so calls chain, e.g. new
        /// SituacaoTributariaFactory().SetarSituacaoTributaria(s).SetarPercentual(p).Criar().
        /// </summary>
        public SituacaoTributariaFactory SetarSituacaoTributaria(SituacaoTributariaDto situacaoTributariaDto)
        {
            _situacaoTributariaDto = situacaoTributariaDto;
            return this;
        }

        #endregion

        #region Setar Percentual

        /// <summary>
        /// The DTO given here is passed to whichever item view model Criar constructs.
        /// </summary>
        public SituacaoTributariaFactory SetarPercentual(PercentualDto percentualDto)
        {
            _percentualDto = percentualDto;
            return this;
        }

        #endregion

        #region Criar

        /// <summary>
        /// Flags are tested top to bottom and the first true one wins, so if more than one were set
        /// the earlier branch decides, e.g. IsTributado before
        /// IsTributadoComSubstituicaoTributaria. A situation with none of these flags falls through
        /// to NaoTributadoViewModel, so a call that completes always returns an item.
        /// </summary>
        public virtual SituacaoTributariaItemViewModel Criar()
        {
            SituacaoTributariaItemViewModel viewModel;

            if (_situacaoTributariaDto.IsTributado)
                viewModel = new TributadoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaPropriaSobreCombustiveis)
                viewModel = new TributadoMonofasicaPropriaSobreCombustiveisViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculo)
                viewModel = new TributadoComReducaoBaseCalculoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributaria)
                viewModel = new TributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento)
                viewModel = new TributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional)
                viewModel = new TributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComSubstituicaoTributaria)
                viewModel = new TributadoComSubstituicaoTributariaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoSobreCombustiveis)
                viewModel = new TributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoSimplesNacional)
                viewModel = new TributadoSimplesNacionalViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsSubstituicaoTributaria)
                viewModel = new SubstituicaoTributariaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsSubstituicaoTributariaSimplesNacional)
                viewModel = new SubstituicaoTributariaSimplesNacionalViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComDiferimentoEReducaoBaseCalculo)
                viewModel = new TributadoComDiferimentoEReducaoBaseCalculoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferido)
                viewModel = new TributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsIcmsCobradoAnteriormentePorSubstituicaoTributaria)
                viewModel = new IcmsCobradoAnteriormentePorSubstituicaoTributariaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisCobradaAnteriormente)
                viewModel = new TributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel(_percentualDto);
            else
                viewModel = new NaoTributadoViewModel(_percentualDto);

            // Runs after the branch, so whichever class was chosen receives the situation it was
            // built for.
            viewModel.ComSituacaoTributariaSelecionada(_situacaoTributariaDto);

            return viewModel;
        }

        #endregion
    }
}
