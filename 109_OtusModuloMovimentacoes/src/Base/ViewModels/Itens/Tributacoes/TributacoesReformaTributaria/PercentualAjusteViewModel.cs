/*
 * Edits the percentual data of an item whose tax situation is an adjustment. ProjectedAsViewModel
 * loads values from the shared PercentualReformaTributariaDto, and AtualizarDto writes them back.
 * The four decimal amounts are pushed into Dto as soon as they are set. The competence month, the
 * donation flag and the selected classification reach a DTO only through AtualizarDto. The
 * reversal amounts are kept only when the emission purpose has code 6, and AtualizarDto writes
 * zero for them otherwise. ProjectedAsViewModel must run before AtualizarDto, because it creates
 * the classification list that AtualizarDto reads.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualAjusteViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// Emission purpose passed in by the creator. Only its Codigo is read, in
        /// ProjectedAsViewModel, so it must not be null when that method runs.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualAjusteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto)
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Choices for the classification, filled only from the CST811 set. It stays null until
        /// ProjectedAsViewModel creates it.
        /// </summary>
        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }
        /// <summary>
        /// Unlike the decimal amounts, setting this does not touch Dto; the value is copied only by
        /// AtualizarDto.
        /// </summary>
        public DateTime AnoMesCompetencia
        {
            get { return GetProperty(() => AnoMesCompetencia); }
            set { SetProperty(() => AnoMesCompetencia, value); }
        }
        public decimal ValorIbsCompetencia
        {
            get { return GetProperty(() => ValorIbsCompetencia); }
            set
            {
                // The callback mirrors the new amount into Dto at once, so the shared DTO holds
                // the edit even if AtualizarDto is never called. The other three amounts below
                // follow the same pattern.
                SetProperty(() => ValorIbsCompetencia, value, () =>
                {
                    Dto.ValorIbsCompetencia = ValorIbsCompetencia;
                });
            }
        }
        public decimal ValorCbsCompetencia
        {
            get { return GetProperty(() => ValorCbsCompetencia); }
            set
            {
                SetProperty(() => ValorCbsCompetencia, value, () =>
                {
                    Dto.ValorCbsCompetencia = ValorCbsCompetencia;
                });
            }
        }
        public decimal ValorIbsASerEstornado
        {
            get { return GetProperty(() => ValorIbsASerEstornado); }
            set
            {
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
        /// Does nothing here; being virtual, it lets a derived class supply its own totals.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto) { }

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST811));

            // Selects the entry whose Codigo matches the DTO's current classification, so
            // Dto.ClassificacaoTributariaIbsCbs must be set before this runs.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            AnoMesCompetencia = Dto.AnoMesCompetencia;
            // Assigning through the setters also runs their callbacks, which write the same values
            // back into Dto.
            ValorIbsCompetencia = Dto.ValorIbsCompetencia;
            ValorCbsCompetencia = Dto.ValorCbsCompetencia;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;

            // Reversal fields are shown only when the purpose code equals 6. This flag also
            // decides, in AtualizarDto, whether the reversal amounts are saved.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A target of another type is left untouched, and the base update is skipped.
            var percentualDto = dto as PercentualReformaTributariaDto;
            if (percentualDto == null)
                return;

            percentualDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualDto.AnoMesCompetencia = AnoMesCompetencia;
            percentualDto.ValorIbsCompetencia = ValorIbsCompetencia;
            percentualDto.ValorCbsCompetencia = ValorCbsCompetencia;
            percentualDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // Hidden reversal amounts are saved as zero. With a purpose code other than 6, an
            // entered 12.50 reaches the DTO as 0.
            percentualDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
            percentualDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;

            // Passes the filled DTO on to the base class after the item-specific fields are
            // written.
            base.AtualizarDto(ref percentualDto);
        }
    }
}
