/*
 * Reduction variant of the same view model. Besides the base tax fields, it carries reduction
 * percentages for IBS and CBS and offers classifications from the CST222 set. It loads state from
 * the wrapped Dto in ProjectedAsViewModel and writes it back in AtualizarDto, which then defers to
 * the base class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualReducaoBaseCalculoIntegralmenteViewModel : PercentualTributadoIntegralmenteViewModel
    {
        public PercentualReducaoBaseCalculoIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto, finalidadeEmissao)
        {
        }

        /// <summary>
        /// Exposed as PercentualReducaoIbs but stored in Dto.PercentualReducaoAliquotaIbs, and the
        /// setter callback keeps Dto in step with each change. PercentualReducaoCbs does the same
        /// for CBS with Dto.PercentualReducaoAliquotaCbs.
        /// </summary>
        public decimal PercentualReducaoIbs
        {
            get { return GetProperty(() => PercentualReducaoIbs); }
            set { SetProperty(() => PercentualReducaoIbs, value, () => Dto.PercentualReducaoAliquotaIbs = PercentualReducaoIbs); }
        }

        public decimal PercentualReducaoCbs
        {
            get { return GetProperty(() => PercentualReducaoCbs); }
            set { SetProperty(() => PercentualReducaoCbs, value, () => Dto.PercentualReducaoAliquotaCbs = PercentualReducaoCbs); }
        }

        public override void ProjectedAsViewModel()
        {
            // Classifications are limited to the CST222 set and positioned on the Dto's current
            // code. AtualizarDto later reads that choice back through ItemSelecionado.
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST222));
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            
            // Only the state-level IBS, CBS, reduction and estornado fields are loaded here.
            // Municipal IBS fields and credit codes are not loaded by this method.
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            Percentual = Dto.Percentual;
            AliquotaIbsUf = Dto.AliquotaIbsUf;
            AliquotaCbs = Dto.AliquotaCbs;
            ValorCbsUf = Dto.ValorCbsUf;
            ValorIbsUf = Dto.ValorIbsUf;
            PercentualReducaoCbs = Dto.PercentualReducaoAliquotaCbs;
            PercentualReducaoIbs = Dto.PercentualReducaoAliquotaIbs;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }
        
        /// <summary>
        /// When dto is not a PercentualReformaTributariaDto, this skips everything, including the
        /// base call. Otherwise the base runs last, after this class has written its own fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if(! (dto is PercentualReformaTributariaDto percentualReformaTributariaDto))
                return;

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualReformaTributariaDto.ValorBaseCalculo = ValorBaseCalculo;
            percentualReformaTributariaDto.Percentual = Percentual;
            percentualReformaTributariaDto.AliquotaIbsUf = AliquotaIbsUf;
            percentualReformaTributariaDto.AliquotaCbs = AliquotaCbs;
            percentualReformaTributariaDto.PercentualReducaoAliquotaCbs = PercentualReducaoCbs;
            percentualReformaTributariaDto.PercentualReducaoAliquotaIbs = PercentualReducaoIbs;
            percentualReformaTributariaDto.ValorIbsUf = ValorIbsUf;
            percentualReformaTributariaDto.ValorCbsUf = ValorCbsUf;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // The estornado amounts reach the dto only while ValoresEstornarVisiveis is true,
            // which is when _finalidadeEmissao.Codigo equals 6. Otherwise they are written as 0.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;
            
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
