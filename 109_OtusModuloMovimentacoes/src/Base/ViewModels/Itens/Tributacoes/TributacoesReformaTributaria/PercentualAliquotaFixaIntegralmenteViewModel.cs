/*
 * Loads and saves a percentual record like the integral-taxation view model it extends, but with
 * the classification choice restricted to the CST220 set. ProjectedAsViewModel does not call the
 * base projection, so only the fields it sets here are loaded from Dto. AtualizarDto writes those
 * same fields into the target dto, zeroing the reversal amounts when they are hidden, and then
 * calls the base update.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Projection;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

    public class PercentualAliquotaFixaIntegralmenteViewModel : PercentualTributadoIntegralmenteViewModel
    {
        #region Construtores

        public PercentualAliquotaFixaIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao)
            : base(dto, finalidadeEmissao)
        {
        }

        #endregion Construtores

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();

            // Only classifications from the CST220 set can be chosen. The next line selects the
            // one matching the Codigo of Dto's current classification, which must be present.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(
                ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST220));

            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            ValorBaseCalculo = Dto.ValorBaseCalculo;

            Percentual = Dto.Percentual;

            AliquotaIbsUf = Dto.AliquotaIbsUf;

            AliquotaCbs = Dto.AliquotaCbs;

            ValorIbsUf = Dto.ValorIbsUf;

            ValorCbsUf = Dto.ValorCbsUf;

            IndicadorDeDoacao = Dto.IndicadorDeDoacao;

            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;

            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;

            // Set last, from the emission purpose code held by the base class. It is true only for
            // code 6.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto of another type is ignored, and the base update does not run.
            if (!(dto is PercentualReformaTributariaDto percentualDto))
                return;

            percentualDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;      

            percentualDto.ValorBaseCalculo = ValorBaseCalculo;

            percentualDto.Percentual = Percentual;

            percentualDto.AliquotaIbsUf = AliquotaIbsUf;

            percentualDto.AliquotaCbs = AliquotaCbs;

            percentualDto.ValorIbsUf = ValorIbsUf;

            percentualDto.ValorCbsUf = ValorCbsUf;

            percentualDto.IndicadorDeDoacao = IndicadorDeDoacao;

            // With ValoresEstornarVisiveis false, any reversal amount is written as zero; for
            // example, 80.00 in ValorCbsASerEstornado becomes 0 on the target dto.
            percentualDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : decimal.Zero;

            percentualDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : decimal.Zero;

            base.AtualizarDto(ref percentualDto);
        }

        #endregion Métodos
    }
}
