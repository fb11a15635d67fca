/*
 * Edits the percentual data for an exclusion from the calculation base, with fewer fields than the
 * adjustment view model: the classification, the donation flag and the two reversal amounts.
 * ProjectedAsViewModel fills the classification list from the CST830 set and copies values from
 * Dto. AtualizarDto then writes them into the target DTO. Reversal amounts are saved only when the
 * emission purpose code is 6, and as zero otherwise.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualExclusaoBaseCalculoViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// Emission purpose from the creator. Its Codigo is read in ProjectedAsViewModel, so it has
        /// to be non-null by then.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualExclusaoBaseCalculoViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto)
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Classification choices limited to the CST830 set. The list is created by
        /// ProjectedAsViewModel and read by AtualizarDto, which therefore needs projection to run
        /// first.
        /// </summary>
        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }

        public decimal ValorIbsASerEstornado
        {
            get { return GetProperty(() => ValorIbsASerEstornado); }
            set
            {
                // Each reversal amount is mirrored into Dto as soon as it is set, while the
                // donation flag waits for AtualizarDto.
                SetProperty(() => ValorIbsASerEstornado, value, () =>
                {
                    Dto.ValorIbsASerEstornado = ValorIbsASerEstornado;
                });
            }
        }
        public decimal ValorCbsASerEstornado
        {
            get { return GetProperty(() => ValorCbsASerEstornado); }
            set
            {
                SetProperty(() => ValorCbsASerEstornado, value, () =>
                {
                    Dto.ValorCbsASerEstornado = ValorCbsASerEstornado;
                });
            }
        }
        public bool IndicadorDeDoacao
        {
            get { return GetProperty(() => IndicadorDeDoacao); }
            set { SetProperty(() => IndicadorDeDoacao, value); }
        }
        public bool ValoresEstornarVisiveis
        {
            get { return GetProperty(() => ValoresEstornarVisiveis); }
            set { SetProperty(() => ValoresEstornarVisiveis, value); }
        }

        /// <summary>
        /// No-op; being virtual, it lets a derived type compute totals.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto) { }

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST830));

            // Preselects the entry matching the DTO's classification code, which requires
            // Dto.ClassificacaoTributariaIbsCbs to be present.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            // Visible only for purpose code 6; the same flag gates what AtualizarDto saves.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other DTO type makes the method return without calling the base update.
            var percentualDto = dto as PercentualReformaTributariaDto;
            if (percentualDto == null)
                return;

            percentualDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // When the reversal fields are hidden, both amounts are forced to 0 in the target DTO,
            // whatever was entered.
            percentualDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
            percentualDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;

            base.AtualizarDto(ref percentualDto);
        }
    }
}
