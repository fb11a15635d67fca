/*
 * Item card view model for a taxable product on an import fiscal document, extending the base
 * taxable-product card with an import-duty section. ProjectedAsViewModel builds an
 * ImpostoImportacaoViewModel over the same item Dto and hands it the import-declaration callback
 * from the constructor. It then runs the base projection. AtualizarDto lets that section write
 * into the item first and then passes the same ItemDto to the base. The section exists only after
 * ProjectedAsViewModel, so that call must come before AtualizarDto.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.ImpostoImportacao;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
  public class
    FichaItemProdutoTributadoDocumentoFiscalImportacaoViewModel : FichaItemProdutoTributadoDocumentoFiscalViewModel
  {
    /// <summary>
    /// Callback that receives the current declarations plus a continuation for the edited list; it
    /// is only stored here and passed on to the import-duty section.
    /// </summary>
    private readonly Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> _declararImportacao;
    public FichaItemProdutoTributadoDocumentoFiscalImportacaoViewModel(ItemDto baseDto,
      Action<ItemDto, Action<ItemDto>> obterItemCalculado,
      Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa,
      Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> declararImportacao,
      MovimentacaoDto movimentacaoDto,
      Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
      Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
      Func<ItemDto, CustosDto> obterCustosItem,
      NavigationBase navegarView)
      : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto,
        permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
    {
      _declararImportacao = declararImportacao;
    }

    public ImpostoImportacaoViewModel DadosImpostoImportacaoViewModel
    {
      get { return GetProperty(() => DadosImpostoImportacaoViewModel); }
      set { SetProperty(() => DadosImpostoImportacaoViewModel, value); }
    }

    public override void ProjectedAsViewModel()
    {
      // A new section is built on every projection, replacing any earlier one, and it works on the
      // same Dto instance as this card.
      DadosImpostoImportacaoViewModel = new ImpostoImportacaoViewModel(Dto, _declararImportacao);
      DadosImpostoImportacaoViewModel.ProjectedAsViewModel();

      base.ProjectedAsViewModel();
    }

    public override void AtualizarDto<T>(ref T dto)
    {
      // The cast yields null for any dto that is not an ItemDto, and the method then returns
      // without writing anything.
      var value = dto as ItemDto;
      if (value.IsNull())
        return;
      // The import-duty section writes before the base, so on any field both touch, the base's
      // value is what remains.
      DadosImpostoImportacaoViewModel.AtualizarDto(ref value);

      base.AtualizarDto(ref value);
    }
  }
}
