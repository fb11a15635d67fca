/*
 * View model for an item tax entry of the deferral kind. It adds deferral percentages and amounts
 * for IBS, municipal IBS and CBS to PercentualTributadoIntegralmenteViewModel.
 * ProjectedAsViewModel fills the screen state from the wrapped Dto, including two pick lists
 * positioned on the Dto's current codes. The setters copy edits back into Dto, Totalizar pulls
 * recomputed amounts from a given dto, and AtualizarDto writes the whole state into a target dto
 * before the base class finishes. ProjectedAsViewModel must run before AtualizarDto, because
 * AtualizarDto reads the selected items of the lists it builds.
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

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualDiferimentoIntegralmenteViewModel : PercentualTributadoIntegralmenteViewModel
    {
        public PercentualDiferimentoIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto, finalidadeEmissao)
        {
        }

        /// <summary>
        /// Deferral percentage for IBS. The setter gives SetProperty a callback that copies the
        /// stored value into Dto.PercentualDiferimentoIbs, so Dto follows edits without waiting for
        /// AtualizarDto. The five properties below use the same pattern, each with its own Dto
        /// field.
        /// </summary>
        public decimal PercentualDiferimentoIbs
        {
            get { return GetProperty(() => PercentualDiferimentoIbs); }
            set { SetProperty(() => PercentualDiferimentoIbs, value, () => Dto.PercentualDiferimentoIbs = PercentualDiferimentoIbs); }
        }

        public decimal PercentualDiferimentoCbs
        {
            get { return GetProperty(() => PercentualDiferimentoCbs); }
            set { SetProperty(() => PercentualDiferimentoCbs, value, () => Dto.PercentualDiferimentoCbs = PercentualDiferimentoCbs); }
        }

        public decimal PercentualDiferimentoIbsMunicipio
        {
            get { return GetProperty(() => PercentualDiferimentoIbsMunicipio); }
            set { SetProperty(() => PercentualDiferimentoIbsMunicipio, value, () => Dto.PercentualDiferimentoIbsMunicipio = PercentualDiferimentoIbsMunicipio); }
        }
        
        /// <summary>
        /// Deferral amounts, as opposed to the percentages above. Besides being loaded in
        /// ProjectedAsViewModel, they are refreshed by Totalizar.
        /// </summary>
        public decimal ValorDiferimentoIbs
        {
            get { return GetProperty(() => ValorDiferimentoIbs); }
            set { SetProperty(() => ValorDiferimentoIbs, value, () => Dto.ValorDiferimentoIbs = ValorDiferimentoIbs); }
        }

        public decimal ValorDiferimentoCbs
        {
            get { return GetProperty(() => ValorDiferimentoCbs); }
            set { SetProperty(() => ValorDiferimentoCbs, value, () => Dto.ValorDiferimentoCbs = ValorDiferimentoCbs); }
        }

        public decimal ValorDiferimentoIbsMunicipio
        {
            get { return GetProperty(() => ValorDiferimentoIbsMunicipio); }
            set { SetProperty(() => ValorDiferimentoIbsMunicipio, value, () => Dto.ValorDiferimentoIbsMunicipio = ValorDiferimentoIbsMunicipio); }
        }

        /// <summary>
        /// Lets the base class apply its totals first, then copies the three deferral amounts from
        /// percentualDto. Because of the setter callbacks, the wrapped Dto receives them too. The
        /// deferral percentages are not touched here.
        /// </summary>
        public override void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
            base.Totalizar(percentualDto);

            ValorDiferimentoIbs = percentualDto.ValorDiferimentoIbs;
            ValorDiferimentoIbsMunicipio = percentualDto.ValorDiferimentoIbsMunicipio;
            ValorDiferimentoCbs = percentualDto.ValorDiferimentoCbs;
        }

        public override void ProjectedAsViewModel()
        {
            // Offers only the classifications from the CST510 set and selects the one whose Codigo
            // matches the Dto's. The match lambda reads Dto.ClassificacaoTributariaIbsCbs.Codigo,
            // so that classification must be set on Dto.
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST510));
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            
            // Loading the properties declared in this class through their setters also runs their
            // callbacks. Those callbacks write the same values back into Dto, which leaves Dto's
            // values as they were.
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            Percentual = Dto.Percentual;
            PercentualDiferimentoCbs = Dto.PercentualDiferimentoCbs;
            PercentualDiferimentoIbs = Dto.PercentualDiferimentoIbs;
            PercentualDiferimentoIbsMunicipio = Dto.PercentualDiferimentoIbsMunicipio;
            ValorDiferimentoIbs = Dto.ValorDiferimentoIbs;
            ValorDiferimentoIbsMunicipio = Dto.ValorDiferimentoIbsMunicipio;
            ValorDiferimentoCbs = Dto.ValorDiferimentoCbs;
            AliquotaIbsMunicipio = Dto.AliquotaIbsMunicipio;
            AliquotaIbsUf = Dto.AliquotaIbsUf;
            AliquotaCbs = Dto.AliquotaCbs;
            ValorCbsUf = Dto.ValorCbsUf;
            ValorIbsUf = Dto.ValorIbsUf;
            ValorIbsMunicipio = Dto.ValorIbsMunicipio;
            PercentualCreditoPresumidoIbs = Dto.PercentualCreditoPresumidoIbs;
            PercentualCreditoPresumidoCbs = Dto.PercentualCreditoPresumidoCbs;
            ValorCreditoPresumidoIbs = Dto.ValorCreditoPresumidoIbs;
            ValorCreditoPresumidoCbs = Dto.ValorCreditoPresumidoCbs;
            
            // The credit-code list is rebuilt from the full repository set and positioned on Dto's
            // code in the same way as the classifications.
            CodigosCreditoPresumidoIbsCbs = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumidoIbsCbs.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(
                CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumidoIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
            
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            // The estornado fields count only when _finalidadeEmissao.Codigo equals 6.
            // AtualizarDto uses this flag to decide whether those amounts are kept.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        /// <summary>
        /// When dto is not a PercentualReformaTributariaDto, this returns without doing anything,
        /// not even the base call. Otherwise it copies the view state field by field and takes both
        /// codes from the lists' selected items. It calls the base last, so any field the base also
        /// sets ends with the base's value.
        /// </summary>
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
            percentualReformaTributariaDto.PercentualDiferimentoIbs = PercentualDiferimentoIbs;
            percentualReformaTributariaDto.PercentualDiferimentoCbs = PercentualDiferimentoCbs;
            percentualReformaTributariaDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            percentualReformaTributariaDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
            percentualReformaTributariaDto.PercentualDiferimentoIbsMunicipio = PercentualDiferimentoIbsMunicipio;
            percentualReformaTributariaDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs.ItemSelecionado;
            percentualReformaTributariaDto.ValorIbsUf = ValorIbsUf;
            percentualReformaTributariaDto.ValorCbsUf = ValorCbsUf;
            percentualReformaTributariaDto.ValorIbsMunicipio = ValorIbsMunicipio;
            percentualReformaTributariaDto.ValorDiferimentoIbs = ValorDiferimentoIbs;
            percentualReformaTributariaDto.ValorDiferimentoIbsMunicipio = ValorDiferimentoIbsMunicipio;
            percentualReformaTributariaDto.ValorDiferimentoCbs = ValorDiferimentoCbs;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // With ValoresEstornarVisiveis false, the estornado amounts are written as 0 whatever
            // the properties hold. For example, ValorIbsASerEstornado of 12.50 with
            // _finalidadeEmissao.Codigo 4 reaches the dto as 0.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;
            
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
