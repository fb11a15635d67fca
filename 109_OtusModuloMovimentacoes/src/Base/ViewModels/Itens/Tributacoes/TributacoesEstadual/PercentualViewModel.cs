/*
 * Base view model for the state-tax percentage of an item, bound to the item's Percentual DTO.
 * Changing SituacaoTributaria swaps the inner ViewModel for the one PercentualFactory builds for
 * that code. Edits made in the old inner view model are flushed into _dto before the swap, so they
 * are carried over. AtualizarDto writes this level's fields, then the inner view model's, then the
 * base's.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
  public abstract class PercentualViewModel : ViewModelDtoBase<PercentualDto>
  {
    /// <summary>
    /// Working copy of the DTO that each new inner view model receives; ProjectedAsViewModel points
    /// it at Dto.
    /// </summary>
    protected PercentualDto _dto;
    /// <summary>
    /// The whole item is kept so its CodigoEspecificadorSubstituicaoTributaria can be handed to
    /// inner view models that take it.
    /// </summary>
    protected readonly ItemDto _itemDto;
    /// <summary>
    /// A plain property with no change notification, filled during projection and written back in
    /// AtualizarDto.
    /// </summary>
    public bool Interestadual { get; set; }
    public abstract string SituacaoTributariaListaView { get; }
    public abstract string TituloLista { get; }
    public abstract ISelecaoCommandParameter ObterCommandParameter();

    protected PercentualViewModel(ItemDto dto)
      : base(dto.Percentual)
    {
      _itemDto = dto;
    }

    /// <summary>
    /// Evaluated again on every read, so it follows whatever the subclass returns at that moment.
    /// </summary>
    public ISelecaoCommandParameter SituacaoTributariaCommandParameter => ObterCommandParameter();

    public SituacaoTributariaDto SituacaoTributaria
    {
      get { return GetProperty(() => SituacaoTributaria); }
      set { SetProperty(() => SituacaoTributaria, value, OnAlterouCst); }
    }

    protected virtual void OnAlterouCst()
    {
      // The old inner view model is null on the first change, hence the null check.
      ViewModel?.AtualizarDto(ref _dto);
      _dto.SituacaoTributaria = SituacaoTributaria;
      ViewModel = FluentFactory<PercentualFactory>.Init()
        .SetarCst(SituacaoTributaria)
        .Criar(_dto);
      // Only inner view models that implement the specifier interface receive the item's code.
      if (HelperObject.Is<ICodigoEspecificadorSubstituicaoTributaria>(ViewModel))
        HelperObject.To<ICodigoEspecificadorSubstituicaoTributaria>(ViewModel).CodigoEspecificadorSubstituicaoTributaria = _itemDto.CodigoEspecificadorSubstituicaoTributaria;
      ViewModel.ProjectedAsViewModel();
    }

    public IPercentualViewModel ViewModel
    {
      get { return GetProperty(() => ViewModel); }
      set { SetProperty(() => ViewModel, value); }
    }

    public override void ProjectedAsViewModel()
    {
      // _dto must be set before SituacaoTributaria, because the setter's OnAlterouCst callback
      // passes _dto to the factory.
      _dto = Dto;
      SituacaoTributaria = Dto.SituacaoTributaria;
      Interestadual = Dto.Interestadual;
    }

    public override void AtualizarDto<T>(ref T dto)
    {
      var value = dto as PercentualDto;
      // A non-PercentualDto casts to null and the method returns without writing.
      if (value.IsNull())
        return;
      value.SituacaoTributaria = SituacaoTributaria;
      value.Interestadual = Interestadual;
      // The inner view model writes after CST and Interestadual are set, so it sees the current
      // code; it must exist, which OnAlterouCst ensures.
      ViewModel.AtualizarDto(ref value);
      base.AtualizarDto(ref value);
    }
  }
}
