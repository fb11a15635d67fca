/*
 * Edits a PercentualReformaTributariaDto for the IBS adjustment in the ZFM case. It covers the
 * calculation base, the IBS and CBS credit percentages and values, the donation flag, the
 * calculation month, the credit calculation type and the amounts to be reversed.
 * ProjectedAsViewModel fills the properties and three selection lists from Dto and the emission
 * purpose. AtualizarDto writes them into a target dto, reading the chosen entry of each list.
 * Totalizar refreshes the base and credit values from another DTO. Some setters also push their
 * value into Dto at once, so Dto follows those edits before AtualizarDto runs.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    using System;
    using MelriRa.Application.Main.Dto.Cadastros;
    using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Projection;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using Otus.Infraestrutura.ViewModels;
    using System.Collections.Generic;

    public class PercentualAjusteIbsNaZfmViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        #region Campos
        
        /// <summary>
        /// The emission purpose given at construction. Only its Codigo is read, to decide whether
        /// the reversal amounts are shown and kept.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        #endregion

        #region Construtores

        public PercentualAjusteIbsNaZfmViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) 
            : base(dto)
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        #endregion

        #region Propridades

        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }

        public Lista<CodigoCreditoPresumidoIbsCbsDto> CodigosCreditoPresumidoIbsCbs
        {
            get { return GetProperty(() => CodigosCreditoPresumidoIbsCbs); }
            set { SetProperty(() => CodigosCreditoPresumidoIbsCbs, value); }
        }

        public decimal ValorBaseCalculo
        {
            get { return GetProperty(() => ValorBaseCalculo); }
            // The setter callback copies the value into Dto, so Dto tracks edits to the
            // calculation base without waiting for AtualizarDto. The percentage and reversal
            // setters below do the same; the credit values, flag, month and calculated value do
            // not.
            set { SetProperty(() => ValorBaseCalculo, value, () => { Dto.ValorBaseCalculo = ValorBaseCalculo; }); }
        }

        public decimal PercentualCreditoPresumidoIbs
        {
            get { return GetProperty(() => PercentualCreditoPresumidoIbs); }
            set { SetProperty(() => PercentualCreditoPresumidoIbs, value, () => Dto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs); }
        }

        public decimal PercentualCreditoPresumidoCbs
        {
            get { return GetProperty(() => PercentualCreditoPresumidoCbs); }
            set { SetProperty(() => PercentualCreditoPresumidoCbs, value, () => Dto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs); }
        }

        public decimal ValorCreditoPresumidoIbs
        {
            get { return GetProperty(() => ValorCreditoPresumidoIbs); }
            set { SetProperty(() => ValorCreditoPresumidoIbs, value); }
        }

        public decimal ValorCreditoPresumidoCbs
        {
            get { return GetProperty(() => ValorCreditoPresumidoCbs); }
            set { SetProperty(() => ValorCreditoPresumidoCbs, value); }
        }

        public bool IndicadorDeDoacao
        {
            get { return GetProperty(() => IndicadorDeDoacao); }
            set { SetProperty(() => IndicadorDeDoacao, value); }
        }

        public DateTime AnoMesApuracao
        {
            get { return GetProperty(() => AnoMesApuracao); }
            set { SetProperty(() => AnoMesApuracao, value); }
        }

        /// <summary>
        /// A plain auto-property with no change notification. It is filled in ProjectedAsViewModel,
        /// and its selected item is read in AtualizarDto.
        /// </summary>
        public Lista<KeyValuePair<string, TipoClassificacaoCalculoCreditoPresumido>> TiposClassificacaoCalculoCreditoPresumido
        { get; set; }

        public decimal ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado
        {
            get { return GetProperty(() => ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado); }
            set { SetProperty(() => ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado, value); }
        }

        public decimal ValorIbsASerEstornado
        {
            get { return GetProperty(() => ValorIbsASerEstornado); }
            set { SetProperty(() => ValorIbsASerEstornado, value, () => Dto.ValorIbsASerEstornado = ValorIbsASerEstornado); }
        }

        public decimal ValorCbsASerEstornado
        {
            get { return GetProperty(() => ValorCbsASerEstornado); }
            set { SetProperty(() => ValorCbsASerEstornado, value, () => Dto.ValorCbsASerEstornado = ValorCbsASerEstornado); }
        }

        /// <summary>
        /// True only when the emission purpose code equals 6. When it is false, AtualizarDto writes
        /// zero for both reversal amounts.
        /// </summary>
        public bool ValoresEstornarVisiveis
        {
            get { return GetProperty(() => ValoresEstornarVisiveis); }
            set { SetProperty(() => ValoresEstornarVisiveis, value); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Only ValorBaseCalculo also reaches Dto here, through its setter callback. The two credit
        /// values stay in the view model until AtualizarDto.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
            ValorBaseCalculo = percentualDto.ValorBaseCalculo;
            ValorCreditoPresumidoIbs = percentualDto.ValorCreditoPresumidoIbs;
            ValorCreditoPresumidoCbs = percentualDto.ValorCreditoPresumidoCbs;
        }

        public override void ProjectedAsViewModel()
        {
            //BaseCalculo
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            
            ValorCreditoPresumidoIbs = Dto.ValorCreditoPresumidoIbs;

            ValorCreditoPresumidoCbs = Dto.ValorCreditoPresumidoCbs;


            //Classificações
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();

            // The choice is limited to the classifications of the CST810 set held by the
            // value-object repository.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(
                ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST810));

            // Selects the entry with the same Codigo as the classification already on Dto, so
            // Dto.ClassificacaoTributariaIbsCbs must be set before projecting.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            //Classificações do Crédito Presumido
            CodigosCreditoPresumidoIbsCbs = new Lista<CodigoCreditoPresumidoIbsCbsDto>();

            // Lists every credit code from the repository. The next line selects the one matching
            // Dto.CodigoCreditoPresumidoIbsCbs, which likewise has to be set.
            CodigosCreditoPresumidoIbsCbs.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(
                CodigoCreditoPresumidoIbsCbsValueObjectRepository.
                CodigoCreditoPresumidoIbsCbs));

            CodigosCreditoPresumidoIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));           
            
            //Percentuais
            PercentualCreditoPresumidoIbs = Dto.PercentualCreditoPresumidoIbs;

            PercentualCreditoPresumidoCbs = Dto.PercentualCreditoPresumidoCbs;

            IndicadorDeDoacao = Dto.IndicadorDeDoacao;

            AnoMesApuracao = Dto.AnoMesApuracao;

            TiposClassificacaoCalculoCreditoPresumido = new Lista<KeyValuePair<string, TipoClassificacaoCalculoCreditoPresumido>>();

            // HelperEnum.ObterParDeValores supplies string/value pairs for the enum. The match
            // below compares them as integers with the value on Dto.
            TiposClassificacaoCalculoCreditoPresumido.Adicionar(HelperEnum.ObterParDeValores<TipoClassificacaoCalculoCreditoPresumido>());

            TiposClassificacaoCalculoCreditoPresumido.Posicionar(x => (int)x.Value == (int)Dto.TipoClassificacaoCalculoCreditoPresumido);

            ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado = Dto.ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado;
            
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;

            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;

            // Example: a purpose with Codigo 6 gives true, and the reversal fields keep their
            // values on save. Any other code gives false, and they are saved as zero.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any dto that is not a PercentualReformaTributariaDto is left untouched, and the base
            // update is skipped too.
            if (!(dto is PercentualReformaTributariaDto percentualDto))
                return;

            // The selected list entries are written, not Dto's original objects, so a selection
            // changed in the view reaches the target dto.
            percentualDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;

            percentualDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;

            percentualDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;

            percentualDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs.ItemSelecionado;

            percentualDto.ValorBaseCalculo = ValorBaseCalculo;

            percentualDto.ValorCreditoPresumidoIbs = ValorCreditoPresumidoIbs;

            percentualDto.ValorCreditoPresumidoCbs = ValorCreditoPresumidoCbs;

            percentualDto.IndicadorDeDoacao = IndicadorDeDoacao;

            percentualDto.AnoMesApuracao = AnoMesApuracao;

            // Takes the Value of the selected pair, turning the chosen list entry back into the
            // enum value.
            percentualDto.TipoClassificacaoCalculoCreditoPresumido = TiposClassificacaoCalculoCreditoPresumido.ItemSelecionado.Value;

            percentualDto.ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado = 
                ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado;
            
            // Reversal amounts entered while hidden are discarded on save. With
            // ValoresEstornarVisiveis false, 150.00 typed in ValorIbsASerEstornado is written as
            // 0, though Dto may still hold 150.00 through the setter callback.
            percentualDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : decimal.Zero;

            percentualDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : decimal.Zero;

            // Runs only after every field above is set, with the typed percentualDto passed by
            // ref.
            base.AtualizarDto(ref percentualDto);
        }

        #endregion Métodos
    }
}
