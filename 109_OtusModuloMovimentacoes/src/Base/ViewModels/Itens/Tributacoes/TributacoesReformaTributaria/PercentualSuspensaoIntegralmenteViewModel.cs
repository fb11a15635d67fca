/*
 * Suspension variant of the tax view model. It adds ad rem rates for IBS and CBS, a nested
 * TributadoRegularViewModel for the regular percentage, and a flag that shows the monophasic
 * fields for a single classification code. ProjectedAsViewModel builds the CST550 classification
 * list, subscribes to its selection changes, loads the fields from Dto and projects the nested
 * view model. AtualizarDto writes the state back, picks the PercentualRegular value according to
 * the selected classification, and then calls the base.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Enum;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualSuspensaoIntegralmenteViewModel : PercentualTributadoIntegralmenteViewModel
    {
        public PercentualSuspensaoIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto, finalidadeEmissao)
        {
        }

        /// <summary>
        /// Built from Dto.PercentualRegular and recreated on each ProjectedAsViewModel call. Unlike
        /// the rate properties, its setter has no write-back to Dto, so AtualizarDto fetches its
        /// values through ObterDto.
        /// </summary>
        public TributadoRegularViewModel TributadoRegularViewModel { get => GetProperty(() => TributadoRegularViewModel); set => SetProperty(() => TributadoRegularViewModel, value); }
        
        public decimal AliquotaAdRemIbs
        {
            get { return GetProperty(() => AliquotaAdRemIbs); }
            set { SetProperty(() => AliquotaAdRemIbs, value, () => Dto.AliquotaAdRemIbs = AliquotaAdRemIbs); }
        }

        public decimal AliquotaAdRemCbs
        {
            get { return GetProperty(() => AliquotaAdRemCbs); }
            set { SetProperty(() => AliquotaAdRemCbs, value, () => Dto.AliquotaAdRemCbs = AliquotaAdRemCbs); }
        }
        
        /// <summary>
        /// True only while the selected classification's Codigo equals 550023. It is set at the end
        /// of ProjectedAsViewModel and kept current by the selection handler.
        /// </summary>
        public bool ValoresMonofasicosVisiveis { get => GetProperty(() => ValoresMonofasicosVisiveis); set => SetProperty(() => ValoresMonofasicosVisiveis, value); }

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST550));
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            // The handler is attached after Posicionar, so the initial selection never reaches it,
            // and the visibility flag has to be computed directly at the end of this method. Each
            // call builds a new list, so handlers from earlier calls stay on the discarded list.
            Classificacoes.AlterouItemSelecionadoEvent += ClassificacoesOnAlterouItemSelecionadoEvent;
            
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            Percentual = Dto.Percentual;
            AliquotaIbsMunicipio = Dto.AliquotaIbsMunicipio;
            AliquotaIbsUf = Dto.AliquotaIbsUf;
            AliquotaCbs = Dto.AliquotaCbs;
            ValorCbsUf = Dto.ValorCbsUf;
            ValorIbsUf = Dto.ValorIbsUf;
            ValorIbsMunicipio = Dto.ValorIbsMunicipio;
            PercentualCreditoPresumidoIbs = Dto.PercentualCreditoPresumidoIbs;
            PercentualCreditoPresumidoCbs = Dto.PercentualCreditoPresumidoCbs;
            
            CodigosCreditoPresumidoIbsCbs = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumidoIbsCbs.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(
                CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumidoIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));

            // The nested view model is projected right away, so its state is ready before
            // AtualizarDto calls ObterDto on it.
            TributadoRegularViewModel = new TributadoRegularViewModel(Dto.PercentualRegular);
            TributadoRegularViewModel.ProjectedAsViewModel();

            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);

            AliquotaAdRemIbs = Dto.AliquotaAdRemIbs;
            AliquotaAdRemCbs = Dto.AliquotaAdRemCbs;
            
            // Reads ItemSelecionado directly, so this depends on Posicionar having found the Dto's
            // code in the CST550 list.
            ValoresMonofasicosVisiveis = Classificacoes.ItemSelecionado.Codigo.Equals(550023);
        }

        /// <summary>
        /// Applies the same rule to later selections. Picking code 550023 sets
        /// ValoresMonofasicosVisiveis to true, and any other code sets it to false.
        /// </summary>
        private void ClassificacoesOnAlterouItemSelecionadoEvent(object sender, ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto)
        {
            ValoresMonofasicosVisiveis = classificacaoTributariaIbsCbsDto.Codigo.Equals(550023);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if(! (dto is PercentualReformaTributariaDto percentualReformaTributariaDto))
                return;

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualReformaTributariaDto.ValorBaseCalculo = ValorBaseCalculo;
            percentualReformaTributariaDto.Percentual = Percentual;
            percentualReformaTributariaDto.AliquotaIbsUf = AliquotaIbsUf;
            percentualReformaTributariaDto.AliquotaIbsMunicipio = AliquotaIbsMunicipio;
            percentualReformaTributariaDto.AliquotaCbs = AliquotaCbs;
            percentualReformaTributariaDto.ValorIbsUf = ValorIbsUf;
            percentualReformaTributariaDto.ValorCbsUf = ValorCbsUf;
            percentualReformaTributariaDto.ValorIbsMunicipio = ValorIbsMunicipio;
            percentualReformaTributariaDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            percentualReformaTributariaDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
            // The null-conditional writes null instead of throwing if the credit-code list was
            // never built.
            percentualReformaTributariaDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs?.ItemSelecionado;
            // The nested view model's dto is kept only when the selected classification has
            // ExibirPercentualRegular set. Otherwise a PercentualRegularDtoNull object is written,
            // and a null nested view model yields null.
            percentualReformaTributariaDto.PercentualRegular = Classificacoes.ItemSelecionado.ExibirPercentualRegular ? TributadoRegularViewModel?.ObterDto() : new PercentualRegularDtoNull();
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // As in the other variants, the estornado amounts are zeroed unless
            // ValoresEstornarVisiveis is true.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;
            percentualReformaTributariaDto.AliquotaAdRemIbs = AliquotaAdRemIbs;
            percentualReformaTributariaDto.AliquotaAdRemCbs = AliquotaAdRemCbs;
            
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
