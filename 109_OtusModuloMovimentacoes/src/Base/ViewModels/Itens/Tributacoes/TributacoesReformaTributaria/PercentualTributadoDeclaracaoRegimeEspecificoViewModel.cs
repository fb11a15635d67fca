/*
 * Edits an IBS/CBS percentage entry for a specific-regime declaration over a
 * PercentualReformaTributariaDto. ProjectedAsViewModel fills the classification list from the CST
 * 820 set, selects the DTO's code, and loads the reversal amounts, donation flag and visibility.
 * Visibility follows emission purpose code 6. AtualizarDto, called after projection, copies the
 * selection, amounts and flag into a target DTO.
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
    public class PercentualTributadoDeclaracaoRegimeEspecificoViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// Read once, in ProjectedAsViewModel, for its Codigo.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualTributadoDeclaracaoRegimeEspecificoViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto) 
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Exists only after ProjectedAsViewModel; AtualizarDto reads its selected item.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }

        public decimal ValorIbsASerEstornado
        {
            get { return GetProperty(() => ValorIbsASerEstornado); }
            // Setting the property also writes the amount into the wrapped Dto through the
            // callback.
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
        /// In this class the flag feeds only the view; AtualizarDto does not consult it.
        /// </summary>
        public bool ValoresEstornarVisiveis
        {
            get { return GetProperty(() => ValoresEstornarVisiveis); }
            set { SetProperty(() => ValoresEstornarVisiveis, value); }
        }

        /// <summary>
        /// Does nothing here; a derived class can override it.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            // Only the CST 820 classifications are offered.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST820));
            // Selects by Codigo, so the DTO's classification must be set.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            // Estornos
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            // True only for purpose code 6.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);

            return;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A null or foreign target is skipped with no base call.
            if (!(dto is PercentualReformaTributariaDto percentualReformaTributariaDto))
            {
                return;
            }

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            // Amounts are copied as they stand whatever ValoresEstornarVisiveis holds, so hidden
            // values of, say, 5.00 reach the target unchanged.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValorIbsASerEstornado;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValorCbsASerEstornado;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // The ref argument is the local pattern variable, so the caller's dto reference cannot
            // be replaced.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
