/*
 * Presents one IBS/CBS percentage record as an editable view model whose classification choices
 * come only from the ClassificacaoTributariaIbsCbsCST221 set. ProjectedAsViewModel copies the
 * wrapped Dto into bindable properties and builds the classification list. AtualizarDto later
 * writes those properties into a target DTO. The reversal amounts are kept only when the emission
 * purpose passed to the constructor has code 6; otherwise they are written as zero. Projection
 * must run before AtualizarDto, because Classificacoes is only created there.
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

public class PercentualAliquotaFixaProporcionalViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
{
    /// <summary>
    /// Emission purpose fixed at construction; only its Codigo is read, to decide
    /// ValoresEstornarVisiveis.
    /// </summary>
    protected readonly CodigoDescricaoDto _finalidadeEmissao;

    public PercentualAliquotaFixaProporcionalViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao)
        : base(dto)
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
        // The callback given to SetProperty also copies each new value into Dto, so the wrapped
        // DTO follows edits even before AtualizarDto runs.
        get => GetProperty(() => ValorIbsASerEstornado); set => SetProperty(() => ValorIbsASerEstornado, value, () => Dto.ValorIbsASerEstornado = ValorIbsASerEstornado);
    }

    public decimal ValorCbsASerEstornado
    {
        get => GetProperty(() => ValorCbsASerEstornado); set => SetProperty(() => ValorCbsASerEstornado, value, () => Dto.ValorCbsASerEstornado = ValorCbsASerEstornado);
    }

    public bool IndicadorDeDoacao
    {
        get => GetProperty(() => IndicadorDeDoacao); set => SetProperty(() => IndicadorDeDoacao, value);
    }

    public bool ValoresEstornarVisiveis
    {
        get => GetProperty(() => ValoresEstornarVisiveis); set => SetProperty(() => ValoresEstornarVisiveis, value);
    }
    /// <summary>
    /// Hook with an empty body here; a subclass may override it to recompute totals from a
    /// percentage DTO.
    /// </summary>
    public virtual void Totalizar(PercentualReformaTributariaDto percentualDto) { }

    #endregion Endereco

    #region Overrides

    public override void ProjectedAsViewModel()
    {
        //Classificacoes
        Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
        // The list is rebuilt on every projection and holds only the CST221 classifications, so
        // only codes from that set can be matched by the next step.
        Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST221));
        // Selects the entry whose Codigo equals the classification already stored in Dto.
        Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        IndicadorDeDoacao = Dto.IndicadorDeDoacao;
        ValoresEstornarVisiveis= _finalidadeEmissao.Codigo.Equals(6);
        ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
        ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
    }

    public override void AtualizarDto<T>(ref T dto)
    {
        // If the target is not a PercentualReformaTributariaDto, the method returns at once and
        // the base update is skipped.
        if (dto is not PercentualReformaTributariaDto destinoDto)
            return;
        
        destinoDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
        destinoDto.IndicadorDeDoacao = IndicadorDeDoacao;
        // When the reversal fields are hidden, the target gets 0 even if a value was loaded or
        // typed. For example, ValorIbsASerEstornado 12.50 with purpose code 3 is saved as 0.
        destinoDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0;
        destinoDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0;
        // The base update receives the target only after all the fields above are set.
        base.AtualizarDto(ref destinoDto);
    }

    #endregion Overrides
}
