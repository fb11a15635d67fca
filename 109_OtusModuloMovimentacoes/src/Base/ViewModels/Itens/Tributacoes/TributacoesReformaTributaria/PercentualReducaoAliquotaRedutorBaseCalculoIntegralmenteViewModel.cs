/*
 * Variant of the integrally taxed percentage view model limited to classifications from the CST210
 * set. ProjectedAsViewModel replaces the base projection and loads only part of the data from Dto:
 * the base amount, the percentage, the IBS UF and CBS rates and values, the donation flag and the
 * reversal amounts. AtualizarDto writes a similar subset to the target, with the reversal amounts
 * forced to 0 when the emission purpose code is not 6. It then defers to the base AtualizarDto.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.NCM;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.ExtensionMethods;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria;

public class PercentualReducaoAliquotaRedutorBaseCalculoIntegralmenteViewModel : PercentualTributadoIntegralmenteViewModel
{
    public PercentualReducaoAliquotaRedutorBaseCalculoIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao)
        : base(dto, finalidadeEmissao)
    {
    }

    #region Overrides

    public override void ProjectedAsViewModel()
    {
        //Classificacoes
        Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
        // The classification list is recreated with only CST210 entries, then positioned on the
        // code already held by Dto.
        Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST210));
        Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        ValorBaseCalculo = Dto.ValorBaseCalculo;
        Percentual = Dto.Percentual;
        AliquotaIbsUf = Dto.AliquotaIbsUf;
        AliquotaCbs = Dto.AliquotaCbs;
        ValorCbsUf = Dto.ValorCbsUf;
        ValorIbsUf = Dto.ValorIbsUf;
        IndicadorDeDoacao = Dto.IndicadorDeDoacao;
        ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
        ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
        ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
    }

    public override void AtualizarDto<T>(ref T dto)
    {
        // Targets of any other type are left untouched and the base update is not reached.
        if (dto is not PercentualReformaTributariaDto destinoDto)
            return;

        destinoDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
        destinoDto.ValorBaseCalculo = ValorBaseCalculo;
        destinoDto.Percentual = Percentual;
        destinoDto.AliquotaIbsUf = AliquotaIbsUf;
        destinoDto.AliquotaIbsMunicipio = AliquotaIbsMunicipio;
        destinoDto.ValorIbsUf = ValorIbsUf;
        destinoDto.ValorCbsUf = ValorCbsUf;
        destinoDto.IndicadorDeDoacao = IndicadorDeDoacao;
        // For example, with purpose code 1 and a loaded ValorCbsASerEstornado of 8.00, visibility
        // is false, so both reversal amounts reach the target as 0.
        destinoDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
        destinoDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;
        base.AtualizarDto(ref destinoDto);
    }

    #endregion Overrides
}
