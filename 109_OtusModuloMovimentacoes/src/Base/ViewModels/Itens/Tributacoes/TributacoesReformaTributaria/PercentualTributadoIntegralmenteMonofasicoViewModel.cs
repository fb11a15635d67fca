/*
 * Extends the full-taxation percent view model for the monofasico case. It adds ad rem rates for
 * IBS and CBS (plain, subject to retention, and previously retained) and two deferral percentages,
 * and each is mirrored into Dto as it is set. ProjectedAsViewModel replaces the parent's loading:
 * it offers only the CST620 classification and copies Dto fields into the properties. AtualizarDto
 * writes these values to a target DTO and then hands that DTO to the parent's AtualizarDto, which
 * writes its own fields over it. ProjectedAsViewModel should run first, because it builds
 * Classificacoes, which AtualizarDto reads.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualTributadoIntegralmenteMonofasicoViewModel : PercentualTributadoIntegralmenteViewModel
    {
        public PercentualTributadoIntegralmenteMonofasicoViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto, finalidadeEmissao)
        {
        }

        /// <summary>
        /// Each of these eight properties keeps its value in the view model's property store. The
        /// callback given to SetProperty copies the new value into the matching Dto field, so Dto
        /// follows edits without waiting for AtualizarDto.
        /// </summary>
        public decimal AliquotaAdRemIbs
        {
            get => GetProperty(() => AliquotaAdRemIbs);
            set => SetProperty(() => AliquotaAdRemIbs, value, () => 
                Dto.AliquotaAdRemIbs = AliquotaAdRemIbs);
        }

        public decimal AliquotaAdRemCbs
        {
            get => GetProperty(() => AliquotaAdRemCbs);
            set => SetProperty(() => AliquotaAdRemCbs, value, () =>
                Dto.AliquotaAdRemCbs = AliquotaAdRemCbs);
        }

        public decimal AliquotaAdRemIbsSujeitoRetencao
        {
            get => GetProperty(() => AliquotaAdRemIbsSujeitoRetencao);
            set => SetProperty(() => AliquotaAdRemIbsSujeitoRetencao, value, () =>
                Dto.AliquotaAdRemIbsSujeitoRetencao = AliquotaAdRemIbsSujeitoRetencao);
        }

        public decimal AliquotaAdRemCbsSujeitoRetencao
        {
            get => GetProperty(() => AliquotaAdRemCbsSujeitoRetencao);
            set => SetProperty(() => AliquotaAdRemCbsSujeitoRetencao, value, () =>
                Dto.AliquotaAdRemCbsSujeitoRetencao = AliquotaAdRemCbsSujeitoRetencao);
        }

        public decimal AliquotaAdRemIbsRetidoAnteriormente
        {
            get => GetProperty(() => AliquotaAdRemIbsRetidoAnteriormente);
            set => SetProperty(() => AliquotaAdRemIbsRetidoAnteriormente, value, () =>
                Dto.AliquotaAdRemIbsRetidoAnteriormente = AliquotaAdRemIbsRetidoAnteriormente);
        }

        public decimal AliquotaAdRemCbsRetidoAnteriormente
        {
            get => GetProperty(() => AliquotaAdRemCbsRetidoAnteriormente);
            set => SetProperty(() => AliquotaAdRemCbsRetidoAnteriormente, value, () =>
                Dto.AliquotaAdRemCbsRetidoAnteriormente = AliquotaAdRemCbsRetidoAnteriormente);
        }

        public decimal PercentualDiferimentoImpostoMonofasicoIbs
        {
            get => GetProperty(() => PercentualDiferimentoImpostoMonofasicoIbs);
            set => SetProperty(() => PercentualDiferimentoImpostoMonofasicoIbs, value, () =>
                Dto.PercentualDiferimentoImpostoMonofasicoIbs = PercentualDiferimentoImpostoMonofasicoIbs);
        }

        public decimal PercentualDiferimentoImpostoMonofasicoCbs
        {
            get => GetProperty(() => PercentualDiferimentoImpostoMonofasicoCbs);
            set => SetProperty(() => PercentualDiferimentoImpostoMonofasicoCbs, value, () =>
                Dto.PercentualDiferimentoImpostoMonofasicoCbs = PercentualDiferimentoImpostoMonofasicoCbs);
        }

        /// <summary>
        /// Does not call the parent's version, so the parent-only fields are not loaded from Dto
        /// here. These are AliquotaIbsMunicipio, ValorIbsMunicipio, the presumed credit percents
        /// and values, and CodigosCreditoPresumidoIbsCbs.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // The list is rebuilt on every call and holds only the CST620 entries.
            // Dto.ClassificacaoTributariaIbsCbs must not be null, since the predicate reads its
            // Codigo.
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST620));
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            // Assigning through the setters runs their callbacks, which write the same values back
            // into Dto, so the round trip leaves Dto's values as they were.
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            Percentual = Dto.Percentual;

            AliquotaIbsUf = Dto.AliquotaIbsUf;
            AliquotaCbs = Dto.AliquotaCbs;
            AliquotaAdRemIbs = Dto.AliquotaAdRemIbs;
            AliquotaAdRemCbs = Dto.AliquotaAdRemCbs;
            AliquotaAdRemIbsSujeitoRetencao = Dto.AliquotaAdRemIbsSujeitoRetencao;
            AliquotaAdRemCbsSujeitoRetencao = Dto.AliquotaAdRemCbsSujeitoRetencao;
            AliquotaAdRemIbsRetidoAnteriormente = Dto.AliquotaAdRemIbsRetidoAnteriormente;
            AliquotaAdRemCbsRetidoAnteriormente = Dto.AliquotaAdRemCbsRetidoAnteriormente;
            PercentualDiferimentoImpostoMonofasicoIbs = Dto.PercentualDiferimentoImpostoMonofasicoIbs;
            PercentualDiferimentoImpostoMonofasicoCbs = Dto.PercentualDiferimentoImpostoMonofasicoCbs;

            ValorCbsUf = Dto.ValorCbsUf;
            ValorIbsUf = Dto.ValorIbsUf;

            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            // True only when the emission purpose code equals 6. AtualizarDto uses this flag to
            // decide whether the reversal amounts are kept or zeroed.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        /// <summary>
        /// Any dto that is not a PercentualReformaTributariaDto is left untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (dto is not PercentualReformaTributariaDto percentualReformaTributariaDto)
            {
                return;
            }

            // The selected item of the CST620-only list becomes the classification, and the parent
            // call below assigns it again from the same list.
            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualReformaTributariaDto.ValorBaseCalculo = ValorBaseCalculo;
            percentualReformaTributariaDto.Percentual = Percentual;

            percentualReformaTributariaDto.AliquotaIbsUf = AliquotaIbsUf;
            percentualReformaTributariaDto.AliquotaCbs = AliquotaCbs;
            percentualReformaTributariaDto.AliquotaAdRemIbs = AliquotaAdRemIbs;
            percentualReformaTributariaDto.AliquotaAdRemCbs = AliquotaAdRemCbs;
            percentualReformaTributariaDto.AliquotaAdRemIbsSujeitoRetencao = AliquotaAdRemIbsSujeitoRetencao;
            percentualReformaTributariaDto.AliquotaAdRemCbsSujeitoRetencao = AliquotaAdRemCbsSujeitoRetencao;
            percentualReformaTributariaDto.AliquotaAdRemIbsRetidoAnteriormente = AliquotaAdRemIbsRetidoAnteriormente;
            percentualReformaTributariaDto.AliquotaAdRemCbsRetidoAnteriormente = AliquotaAdRemCbsRetidoAnteriormente;
            percentualReformaTributariaDto.PercentualDiferimentoImpostoMonofasicoIbs = PercentualDiferimentoImpostoMonofasicoIbs;
            percentualReformaTributariaDto.PercentualDiferimentoImpostoMonofasicoCbs = PercentualDiferimentoImpostoMonofasicoCbs;

            percentualReformaTributariaDto.ValorIbsUf = ValorIbsUf;
            percentualReformaTributariaDto.ValorCbsUf = ValorCbsUf;

            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // Hidden reversal amounts are stored as zero. With the flag false and
            // ValorIbsASerEstornado at 12.50, the target gets 0m, while Dto itself may still hold
            // 12.50 from the setter callback.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0m;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0m;

            // Calls PercentualTributadoIntegralmenteViewModel.AtualizarDto, which rewrites the
            // shared fields with the same values and then reaches ViewModelDtoBase. On the way it
            // also writes AliquotaIbsMunicipio, ValorIbsMunicipio, the presumed credit fields and
            // the credit code from this instance's current values.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
