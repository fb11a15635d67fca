/*
 * Extends the integrally taxed percentage view model with IBS, IBS municipal and CBS
 * rate-reduction percentages and a nested regular-percentage view model, and offers
 * classifications only from the CST200 set. ProjectedAsViewModel does not call the base
 * projection, so it loads every inherited field itself from Dto. It also builds the classification
 * and presumed-credit code lists, and creates and projects TributadoRegularViewModel from
 * Dto.PercentualRegular. AtualizarDto copies the same fields into a target DTO and chooses whether
 * the nested regular percentage is written. It zeroes the reversal amounts when they are hidden,
 * then passes the target to the base class's AtualizarDto.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.ExtensionMethods;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria;

public class PercentualAliquotaReduzidaIntegralmenteViewModel : PercentualTributadoIntegralmenteViewModel
{
    public PercentualAliquotaReduzidaIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao)
        : base(dto, finalidadeEmissao)
    {
    }

    #region Endereco

    /// <summary>
    /// Each reduction percentage's SetProperty callback mirrors the value into Dto, as the reversal
    /// amounts do.
    /// </summary>
    public decimal PercentualReducaoAliquotaIbs
    {
        get => GetProperty(() => PercentualReducaoAliquotaIbs); set => SetProperty(() => PercentualReducaoAliquotaIbs, value, () => Dto.PercentualReducaoAliquotaIbs = PercentualReducaoAliquotaIbs);
    }

    public decimal PercentualReducaoAliquotaIbsMunicipio
    {
        get => GetProperty(() => PercentualReducaoAliquotaIbsMunicipio); set => SetProperty(() => PercentualReducaoAliquotaIbsMunicipio, value, () => Dto.PercentualReducaoAliquotaIbsMunicipio = PercentualReducaoAliquotaIbsMunicipio);
    }

    public decimal PercentualReducaoAliquotaCbs
    {
        get => GetProperty(() => PercentualReducaoAliquotaCbs); set => SetProperty(() => PercentualReducaoAliquotaCbs, value, () => Dto.PercentualReducaoAliquotaCbs = PercentualReducaoAliquotaCbs);
    }

    /// <summary>
    /// A new child instance is created from Dto.PercentualRegular on every projection rather than
    /// reused.
    /// </summary>
    public TributadoRegularViewModel TributadoRegularViewModel
    {
        get => GetProperty(() => TributadoRegularViewModel); set => SetProperty(() => TributadoRegularViewModel, value);
    }
    #endregion Endereco

    #region Overrides

    public override void ProjectedAsViewModel()
    {
        //Classificacoes
        Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
        // Only CST200 classifications are offered; the next line selects the one matching the code
        // already stored in Dto.
        Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST200));
        Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        ValorBaseCalculo = Dto.ValorBaseCalculo;
        Percentual = Dto.Percentual;
        PercentualReducaoAliquotaIbs = Dto.PercentualReducaoAliquotaIbs;
        PercentualReducaoAliquotaCbs = Dto.PercentualReducaoAliquotaCbs;
        AliquotaIbsMunicipio = Dto.AliquotaIbsMunicipio;
        AliquotaIbsUf = Dto.AliquotaIbsUf;
        AliquotaCbs = Dto.AliquotaCbs;
        ValorCbsUf = Dto.ValorCbsUf;
        ValorIbsUf = Dto.ValorIbsUf;
        ValorIbsMunicipio = Dto.ValorIbsMunicipio;
        ValorCreditoPresumidoIbs = Dto.ValorCreditoPresumidoIbs;
        ValorCreditoPresumidoCbs = Dto.ValorCreditoPresumidoCbs;
        PercentualCreditoPresumidoIbs = Dto.PercentualCreditoPresumidoIbs;
        PercentualReducaoAliquotaIbsMunicipio = Dto.PercentualReducaoAliquotaIbsMunicipio;
        PercentualCreditoPresumidoCbs = Dto.PercentualCreditoPresumidoCbs;
        //Codigos Credito Presumido
        CodigosCreditoPresumidoIbsCbs = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
        // Presumed-credit codes come from a single repository set and are positioned the same way,
        // by the code already held in Dto.CodigoCreditoPresumidoIbsCbs.
        CodigosCreditoPresumidoIbsCbs.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
        CodigosCreditoPresumidoIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
        // The nested view model is projected right after creation, since AtualizarDto later reads
        // its DTO through ObterDto.
        TributadoRegularViewModel = new TributadoRegularViewModel(Dto.PercentualRegular);
        TributadoRegularViewModel.ProjectedAsViewModel();
        IndicadorDeDoacao = Dto.IndicadorDeDoacao;
        ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
        ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
        // Visibility is set after the stored reversal amounts are loaded and depends only on the
        // emission purpose code being 6.
        ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
    }

    public override void AtualizarDto<T>(ref T dto)
    {
        if (dto is not PercentualReformaTributariaDto destinoDto)
            return;

        destinoDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
        destinoDto.ValorBaseCalculo = ValorBaseCalculo;
        destinoDto.Percentual = Percentual;
        destinoDto.AliquotaIbsUf = AliquotaIbsUf;
        destinoDto.AliquotaIbsMunicipio = AliquotaIbsMunicipio;
        destinoDto.AliquotaCbs = AliquotaCbs;
        destinoDto.PercentualReducaoAliquotaIbs = PercentualReducaoAliquotaIbs;
        destinoDto.PercentualReducaoAliquotaIbsMunicipio = PercentualReducaoAliquotaIbsMunicipio;
        destinoDto.PercentualReducaoAliquotaCbs = PercentualReducaoAliquotaCbs;
        destinoDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
        destinoDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
        // The null-conditional leaves the target's code null if the credit list was never built.
        destinoDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs?.ItemSelecionado;
        destinoDto.ValorIbsUf = ValorIbsUf;
        destinoDto.ValorCbsUf = ValorCbsUf;
        destinoDto.ValorIbsMunicipio = ValorIbsMunicipio;
        // The selected classification decides the regular percentage. When its
        // ExibirPercentualRegular is false, the target gets a new PercentualRegularDtoNull instead
        // of the nested view model's DTO, and anything edited there is dropped.
        destinoDto.PercentualRegular = Classificacoes.ItemSelecionado.ExibirPercentualRegular ? TributadoRegularViewModel?.ObterDto() : new PercentualRegularDtoNull();
        destinoDto.IndicadorDeDoacao = IndicadorDeDoacao;
        // Hidden reversal fields are saved as 0 whatever values were loaded from Dto.
        destinoDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
        destinoDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;
        // The base update runs with the same target object, after every field above has been
        // written.
        base.AtualizarDto(ref destinoDto);
    }

    #endregion Overrides
}
