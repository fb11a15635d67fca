/*
 * Chooses which percentual view model edits an item, based on the flags of a tax situation.
 * SetarCst stores the situation and returns the same factory, so Criar can be chained after it.
 * Criar tests the flags in a fixed order and builds the first matching view model with the DTO and
 * emission purpose. When no flag is set, it returns the fallback view model, which takes no
 * purpose.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualReformaTributariaFactory
    {
        /// <summary>
        /// Set only by SetarCst and read by Criar. Calling Criar before SetarCst leaves this null,
        /// and the first flag test then throws.
        /// </summary>
        private SituacaoTributariaReformaTributariaDto _situacaoTributariaDto;

        /// <summary>
        /// Returning this lets a caller write SetarCst(cst).Criar(dto, finalidade) in one chain.
        /// </summary>
        public PercentualReformaTributariaFactory SetarCst(SituacaoTributariaReformaTributariaDto situacaoTributaria)
        {
            _situacaoTributariaDto = situacaoTributaria;

            return this;
        }
        /// <summary>
        /// The order of the checks decides ties, because the first true flag wins. A situation with
        /// both IsTributadoIntegralmente and IsAliquotaReduzida set gets the fully taxed view
        /// model, so reordering the checks changes which editor appears for such situations.
        /// </summary>
        public IPercentualReformaTributariaViewModel Criar(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidade)
        {
            if (_situacaoTributariaDto.IsTributadoIntegralmente)
                return new PercentualTributadoIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsTributadoAliquotaUniforme)
                return new PercentualTributadoAliquotaUniformeViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsTributadoAliquotaUniformeReduzida)
                return new PercentualTributadoAliquotaUniformeReduzidaViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsAliquotaReduzida)
                return new PercentualAliquotaReduzidaIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsReducaoAliquotaRedutorBaseCalculo)
                return new PercentualReducaoAliquotaRedutorBaseCalculoIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsAliquotaFixa)
                return new PercentualAliquotaFixaIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsAliquotaFixaProporcional)
                return new PercentualAliquotaFixaProporcionalViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsReducaoBaseCalculo)
                return new PercentualReducaoBaseCalculoIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsIsencao)
                return new PercentualIsencaoViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsImunidade)
                return new PercentualImunidadeNaoIncidenciaViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsDiferimento)
                return new PercentualDiferimentoIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsDiferimentoAliquotaReduzida)
                return new PercentualDiferimentoAliquotaReduzidaIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsSuspensao)
                return new PercentualSuspensaoIntegralmenteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsTributadoMonofasica)
                return new PercentualTributadoIntegralmenteMonofasicoViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsTransferenciaCredito)
                return new PercentualTransferenciaCreditoViewModel(dto, finalidade);
            // Checked before IsAjuste, so a situation flagged as both gets the ZFM adjustment
            // editor rather than the general adjustment one.
            if (_situacaoTributariaDto.IsAjusteIbsNaZfm)
                return new PercentualAjusteIbsNaZfmViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsAjuste)
                return new PercentualAjusteViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsTributacaoRegimeEspecifico)
                return new PercentualTributadoDeclaracaoRegimeEspecificoViewModel(dto, finalidade);
            if (_situacaoTributariaDto.IsExclusaoBaseCalculo)
                return new PercentualExclusaoBaseCalculoViewModel(dto, finalidade);

            // Reached only when every flag above is false; this fallback does not take the
            // purpose.
            return new PercentualNaoInformadoViewModel(dto);
        }
    }
}
