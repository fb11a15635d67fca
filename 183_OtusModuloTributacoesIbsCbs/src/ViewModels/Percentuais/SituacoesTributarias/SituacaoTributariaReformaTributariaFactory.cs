/*
 * Picks and creates the item view model that edits the fields of one tax situation. Callers set
 * the situation and the percentage DTO through the chained Setar methods, then call Criar. Criar
 * tests the situation's flags in a fixed order, instantiates the first matching view model over
 * the percentage DTO, and passes it the selected situation.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias
{
    public class SituacaoTributariaReformaTributariaFactory
    {
        /// <summary>
        /// Protected, together with the virtual Criar, so subclasses can build their own choices
        /// from the same inputs.
        /// </summary>
        protected SituacaoTributariaReformaTributariaDto _situacaoTributariaDto;
        protected PercentualReformaTributariaDto _percentualDto;

        public SituacaoTributariaReformaTributariaFactory SetarSituacaoTributaria(SituacaoTributariaReformaTributariaDto situacaoTributariaDto)
        {
            _situacaoTributariaDto = situacaoTributariaDto;
            return this;
        }

        public SituacaoTributariaReformaTributariaFactory SetarPercentual(PercentualReformaTributariaDto percentualDto)
        {
            _percentualDto = percentualDto;
            return this;
        }

        /// <summary>
        /// SetarSituacaoTributaria must be called first, because the flags of
        /// _situacaoTributariaDto are read without a null check.
        /// </summary>
        public virtual SituacaoTributariaReformaTributariaItemViewModel Criar()
        {
            SituacaoTributariaReformaTributariaItemViewModel situacaoTributariaViewModel = null;

            // The first true flag wins, so order matters. For example, a situation with both
            // IsAliquotaReduzida and IsAliquotaFixa set yields AliquotaReduzidaViewModel.
            // IsAjusteIbsNaZfm is tested before IsAjuste, so that case never reaches
            // AjusteViewModel. A situation with none of the flags set falls through to
            // ExclusaoBaseCalculoViewModel.
            if (_situacaoTributariaDto.IsTributadoIntegralmente)
                situacaoTributariaViewModel = new TributadoIntegralmenteViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoAliquotaUniforme)
                situacaoTributariaViewModel = new TributadoAliquotaUniformeViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoAliquotaUniformeReduzida)
                situacaoTributariaViewModel = new TributadoAliquotaUniformeReduzidaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsAliquotaReduzida)
                situacaoTributariaViewModel = new AliquotaReduzidaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsReducaoAliquotaRedutorBaseCalculo)
                situacaoTributariaViewModel = new ReducaoAliquotaReducaoBaseCalculoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsAliquotaFixa)
                situacaoTributariaViewModel = new AliquotaFixaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsAliquotaFixaProporcional)
                situacaoTributariaViewModel = new AliquotaFixaProporcionalViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsReducaoBaseCalculo)
                situacaoTributariaViewModel = new ReducaoBaseCalculoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsIsencao)
                situacaoTributariaViewModel = new IsencaoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsImunidade)
                situacaoTributariaViewModel = new ImunidadeNaoIncidenciaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsDiferimento)
                situacaoTributariaViewModel = new DiferimentoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsDiferimentoAliquotaReduzida)
                situacaoTributariaViewModel = new DiferimentoAliquotaReduzidaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsSuspensao)
                situacaoTributariaViewModel = new SuspensaoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributadoMonofasica)
                situacaoTributariaViewModel = new TributadoMonofasicaViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTransferenciaCredito)
                situacaoTributariaViewModel = new TransferenciaCreditoViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsAjusteIbsNaZfm)
                situacaoTributariaViewModel = new AjusteIbsNaZfmViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsAjuste)
                situacaoTributariaViewModel = new AjusteViewModel(_percentualDto);
            else if (_situacaoTributariaDto.IsTributacaoRegimeEspecifico)
                situacaoTributariaViewModel = new TributacaoRegimeEspecificoViewModel(_percentualDto);
            else
                situacaoTributariaViewModel = new ExclusaoBaseCalculoViewModel(_percentualDto);

            // Every created item receives the selected situation before it is returned, whichever
            // branch built it.
            situacaoTributariaViewModel.ComSituacaoTributariaSelecionada(_situacaoTributariaDto);

            return situacaoTributariaViewModel;
        }
    }
}
