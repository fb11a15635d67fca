/*
 * Wraps a percentage DTO for the uniform-rate taxed case, offering classifications only from the
 * CST010 set plus a donation flag and IBS/CBS reversal amounts. ProjectedAsViewModel copies Dto
 * into the bindable properties. AtualizarDto copies them back into a target DTO before calling the
 * base update. Reversal amounts are shown, and kept on save, only when the emission purpose given
 * to the constructor has code 6.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.ExtensionMethods;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria;

public class PercentualTributadoAliquotaUniformeViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
{
    /// <summary>
    /// Read-only after construction; ProjectedAsViewModel dereferences its Codigo, so it must be
    /// non-null before projection.
    /// </summary>
    protected readonly CodigoDescricaoDto _finalidadeEmissao;

    public PercentualTributadoAliquotaUniformeViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao)
        :base(dto)
    {
        _finalidadeEmissao = finalidadeEmissao;
    }

    #region Endereco

    public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
    {
        get => GetProperty(() => Classificacoes); set => SetProperty(() => Classificacoes, value);
    }

    public decimal ValorIbsASerEstornado
    {
        // Setting this also runs the callback that writes the value to Dto, so Dto can hold a
        // non-zero amount that AtualizarDto later sends to the target as 0.
        get => GetProperty(() => ValorIbsASerEstornado); set => SetProperty(() => ValorIbsASerEstornado, value, () => Dto.ValorIbsASerEstornado = ValorIbsASerEstornado);
    }

    public decimal ValorCbsASerEstornado
    {
        get => GetProperty(() => ValorCbsASerEstornado); set => SetProperty(() => ValorCbsASerEstornado, value, () => Dto.ValorCbsASerEstornado = ValorCbsASerEstornado);
    }

    public bool IndicadorDeDoacao
    {
        // Unlike the reversal amounts, this setter has no callback, so the flag reaches a DTO only
        // through AtualizarDto.
        get => GetProperty(() => IndicadorDeDoacao); set => SetProperty(() => IndicadorDeDoacao, value);
    }
    public bool ValoresEstornarVisiveis
    {
        get => GetProperty(() => ValoresEstornarVisiveis); set => SetProperty(() => ValoresEstornarVisiveis, value);
    }

    /// <summary>
    /// Overridable hook with an empty body; nothing in this class calls it.
    /// </summary>
    public virtual void Totalizar(PercentualReformaTributariaDto percentualDto) { }

    #endregion Endereco

    #region Overrides

    public override void ProjectedAsViewModel()
    {
        //Classificacoes
        Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
        Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST010));
        // Selects the CST010 entry whose Codigo matches the classification currently stored in
        // Dto.
        Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
        ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
        IndicadorDeDoacao = Dto.IndicadorDeDoacao;
        ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
    }

    public override void AtualizarDto<T>(ref T dto)
    {
        // Targets of any other type are left unchanged and the base update is skipped.
        if (dto is not PercentualReformaTributariaDto destinoDto)
            return;

        destinoDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
        // Hidden reversal amounts are written as 0, whatever the properties hold.
        destinoDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
        destinoDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;
        destinoDto.IndicadorDeDoacao = IndicadorDeDoacao;
        base.AtualizarDto(ref destinoDto);
    }

    #endregion Overrides
}
