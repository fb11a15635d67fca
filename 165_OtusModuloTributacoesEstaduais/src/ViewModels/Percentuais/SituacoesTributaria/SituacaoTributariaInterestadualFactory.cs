/*
 * Interstate variant of the situation factory: it inherits the chained setters and their fields
 * and overrides Criar to return the Interestadual counterpart of each item view model. The CSOSN
 * and CST ICMS interstate view models use it in their change hook in place of the base factory.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class SituacaoTributariaInterestadualFactory : SituacaoTributariaFactory
    {
        #region Criar

        /// <summary>
        /// Follows the base Criar branch for branch with the same flag order, so a situation maps
        /// to the same kind of item in both factories and differs only in the Interestadual class;
        /// a case added to one chain but not the other would make the two disagree.
        /// </summary>
        public override SituacaoTributariaItemViewModel Criar()
        {
            SituacaoTributariaItemViewModel viewModel;

            // base.Criar is not called; for example a situation with only IsSubstituicaoTributaria
            // set yields SubstituicaoTributariaInterestadualViewModel, and one with no listed flag
            // yields NaoTributadoInterestadualViewModel.
            if (_situacaoTributariaDto.IsTributado)
                viewModel = new TributadoInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaPropriaSobreCombustiveis)
                viewModel = new TributadoMonofasicaPropriaSobreCombustiveisInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculo)
                viewModel = new TributadoComReducaoBaseCalculoInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributaria)
                viewModel = new TributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento)
                viewModel = new TributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional)
                viewModel = new TributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComSubstituicaoTributaria)
                viewModel = new TributadoComSubstituicaoTributariaInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoSobreCombustiveis)
                viewModel = new TributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoSimplesNacional)
                viewModel = new TributadoSimplesNacionalInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsSubstituicaoTributaria)
                viewModel = new SubstituicaoTributariaInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsSubstituicaoTributariaSimplesNacional)
                viewModel = new SubstituicaoTributariaSimplesNacionalInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoComDiferimentoEReducaoBaseCalculo)
                viewModel = new TributadoComDiferimentoEReducaoBaseCalculoInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisComRecolhimentoDiferido)
                viewModel = new TributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsIcmsCobradoAnteriormentePorSubstituicaoTributaria)
                viewModel = new IcmsCobradoAnteriormentePorSubstituicaoTributariaInterestadualViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasicaSobreCombustiveisCobradaAnteriormente)
                viewModel = new TributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualViewModel(_percentualDto);
            else
                viewModel = new NaoTributadoInterestadualViewModel(_percentualDto);

            // Runs after the branch, so the chosen interstate item receives the same selected
            // situation it was built for.
            viewModel.ComSituacaoTributariaSelecionada(_situacaoTributariaDto);

            return viewModel;
        }

        #endregion
    }
}
