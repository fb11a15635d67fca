/*
 * Edits one IBS/CBS percentage entry of the exemption kind, wrapping a
 * PercentualReformaTributariaDto for binding. ProjectedAsViewModel must run first: it fills the
 * classification list from the CST 400 set, selects the entry's current code, and copies the
 * donation flag and the IBS/CBS reversal amounts from the DTO. The reversal amounts are shown only
 * when the emission purpose code is 6. AtualizarDto then writes the user's choices back into a
 * target DTO, zeroing the reversal amounts when they were hidden.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualIsencaoViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// Emission purpose passed in by the caller; its Codigo alone decides
        /// ValoresEstornarVisiveis.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualIsencaoViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto) 
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Selectable classifications; it stays null until ProjectedAsViewModel builds it, so
        /// AtualizarDto depends on that call having run.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }

        public bool IndicadorDeDoacao
        {
            get { return GetProperty(() => IndicadorDeDoacao); }
            set { SetProperty(() => IndicadorDeDoacao, value); }
        }

        /// <summary>
        /// The extra SetProperty callback copies each new value into Dto, so typed amounts reach
        /// the wrapped DTO before AtualizarDto runs.
        /// </summary>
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
        /// Holds no DTO field of its own; AtualizarDto reads it to decide whether the reversal
        /// amounts are kept or replaced by zero.
        /// </summary>
        public bool ValoresEstornarVisiveis
        {
            get { return GetProperty(() => ValoresEstornarVisiveis); }
            set { SetProperty(() => ValoresEstornarVisiveis, value); }
        }

        /// <summary>
        /// Empty here; being virtual, a derived class can supply totalling for the entry.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            // Only classifications from the CST 400 set are offered.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST400));
            // Selects the item whose Codigo matches the DTO's current classification, so
            // Dto.ClassificacaoTributariaIbsCbs must be non-null here.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;

            // Estornos
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            // True only when the purpose code equals 6; any other code hides the reversal fields.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);

            return;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If dto is null or of another type, nothing is written and the base update is
            // skipped.
            if (!(dto is PercentualReformaTributariaDto percentualReformaTributariaDto))
            {
                return;
            }

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // Example: with ValorIbsASerEstornado at 12.50 and the fields hidden, the target
            // receives 0, not 12.50.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : decimal.Zero;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : decimal.Zero;
            // The base gets the local pattern variable by ref, so a reassignment made there does
            // not reach the caller's dto.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
