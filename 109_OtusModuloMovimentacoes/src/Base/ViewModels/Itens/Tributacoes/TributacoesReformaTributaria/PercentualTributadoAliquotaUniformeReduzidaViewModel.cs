/*
 * Edits an IBS/CBS percentage entry taxed at a uniform reduced rate, wrapping a
 * PercentualReformaTributariaDto. ProjectedAsViewModel, which must run before AtualizarDto, lists
 * the CST 011 classifications, selects the DTO's current one, and loads the reversal amounts and
 * donation flag. Reversal amounts are shown only for emission purpose code 6. AtualizarDto copies
 * the choices into a target DTO, zeroing reversal amounts the user could not see.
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
    public class PercentualTributadoAliquotaUniformeReduzidaViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// Only its Codigo is consulted, to decide whether reversal amounts are shown.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualTributadoAliquotaUniformeReduzidaViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto) 
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Built by ProjectedAsViewModel; AtualizarDto takes ItemSelecionado from it.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }

        public decimal ValorIbsASerEstornado
        {
            get { return GetProperty(() => ValorIbsASerEstornado); }
            // The callback stores each new value straight into the wrapped Dto.
            set { SetProperty(() => ValorIbsASerEstornado, value, () => Dto.ValorIbsASerEstornado = ValorIbsASerEstornado); }
        }

        public decimal ValorCbsASerEstornado
        {
            get { return GetProperty(() => ValorCbsASerEstornado); }
            set { SetProperty(() => ValorCbsASerEstornado, value, () => Dto.ValorCbsASerEstornado = ValorCbsASerEstornado); }
        }

        public bool IndicadorDeDoacao
        {
            get { return GetProperty(() => IndicadorDeDoacao); }
            set { SetProperty(() => IndicadorDeDoacao, value); }
        }

        /// <summary>
        /// When false, AtualizarDto discards whatever reversal amounts the properties hold.
        /// </summary>
        public bool ValoresEstornarVisiveis
        {
            get { return GetProperty(() => ValoresEstornarVisiveis); }
            set { SetProperty(() => ValoresEstornarVisiveis, value); }
        }

        /// <summary>
        /// Empty here; overridable by derived classes.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            // Classifications are restricted to the CST 011 set.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST011));
            // Matches on Codigo against the DTO's classification, which must not be null.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            // Estornos
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            // Only purpose code 6 makes the reversal fields visible.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);

            return;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Non-matching or null targets are ignored entirely, including the base update.
            if (!(dto is PercentualReformaTributariaDto percentualReformaTributariaDto))
            {
                return;
            }

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            // Example: a hidden ValorCbsASerEstornado of 8.40 reaches the target as 0.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : decimal.Zero;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : decimal.Zero;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // Base receives the local by ref; reassigning it there leaves the caller's dto
            // unchanged.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
