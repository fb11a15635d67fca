/*
 * Service item card for an animal exit, adding an animal-data section to the base service card.
 * ProjectedAsViewModel builds DadosAnimalViewModel from the item Dto and the movement, then runs
 * the base projection. AtualizarDto lets that section write into the ItemDto before the base does,
 * so ProjectedAsViewModel must already have run.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
  public class FichaItemServicoSaidaAnimalViewModel : FichaItemServicoViewModel
  {
    public FichaItemServicoSaidaAnimalViewModel(ItemDto baseDto, Action<ItemDto, Action<ItemDto>> obterItemCalculado, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, MovimentacaoDto movimentacaoDto, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Func<ItemDto, CustosDto> obterCustosItem, NavigationBase navegarView)
      : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
    { }

    public DadosAnimalViewModel DadosAnimalViewModel
    {
      get { return GetProperty(() => DadosAnimalViewModel); }
      set { SetProperty(() => DadosAnimalViewModel, value); }
    }

    public override void ProjectedAsViewModel()
    {
      // Rebuilt on every projection; it also receives Movimentacao, which the base holds,
      // alongside the item Dto.
      DadosAnimalViewModel = new DadosAnimalViewModel(Dto, Movimentacao);
      DadosAnimalViewModel.ProjectedAsViewModel();

      base.ProjectedAsViewModel();
    }

    public override void AtualizarDto<T>(ref T dto)
    {
      // Anything other than an ItemDto casts to null and leaves the method with nothing written.
      var value = dto as ItemDto;
      if (value.IsNull())
        return;
      DadosAnimalViewModel.AtualizarDto(ref value);

      base.AtualizarDto(ref value);
    }
  }
}
