/*
 * Binds one raw-material line of a production order. It ties the line's Estoque and EstoqueSaida
 * to an output stock view model and mirrors Quantidade into EstoqueSaida. It also offers a
 * selection command that replaces the product with another one. Replacement checks the list shared
 * with sibling lines for duplicates and rebuilds the line through Criar. The new DTO records the
 * replaced product, which blocks further substitution once PodeSubstituir is recomputed.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ValidateRules;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using System;

namespace Otus.Modulo.OrdensDemontagem.ViewModels
{
  public class ItemEstoqueOrdemProducaoViewModel : BindableBase, IItemEstoqueOrdemProducaoViewModel
  {
    /// <summary>
    /// Sibling lines of the same order; they are used only to reject a product that is already
    /// listed.
    /// </summary>
    readonly Lista<IItemEstoqueOrdemProducaoViewModel> _itens;

    public ItemEstoqueOrdemProducaoViewModel(ItemEstoqueOrdemProducaoDto dto, bool podeEditar, Lista<IItemEstoqueOrdemProducaoViewModel> itens)
    {
      _itens = itens;
      // PodeEditar is set while Dto is still null, so its callback returns early; PodeSubstituir
      // is therefore computed after Criar.
      PodeEditar = podeEditar;
      Criar(dto);
      PodeSubstituir = string.IsNullOrEmpty(Dto.SubtituidoProdutoReferencia) && PodeEditar;
    }

    private void Criar(ItemEstoqueOrdemProducaoDto dto)
    {
      Dto = dto;

      TipoEstoque = new TipoEstoqueSaidaViewModel(dto.EstoqueSaida, dto.Estoque).ObterTipoEstoque().ViewModelBase;
      TipoEstoque.ProjectedAsViewModel();
      TipoEstoque.ActionSetarQuantidade(() =>
      {
        Dto.EstoqueSaida = TipoEstoque.Dto;
        Quantidade = TipoEstoque.Dto.Quantidade;
      });

      // With no output stock and no stock command parameter, the line starts from its own stock
      // and the required quantity. Otherwise the existing output quantity is kept.
      if (Dto.EstoqueSaida.Is<EstoqueDtoNull>() && TipoEstoque.EstoqueCommandParameter.IsNull())
      {
        Dto.EstoqueSaida = dto.Estoque;
        Quantidade = Dto.QuantidadeNecessaria;
      }
      else
      {
        Quantidade = Dto.EstoqueSaida.Quantidade;
      }
      ToolTip = PodeSubstituir ? dto.ProdutoDescricao : "Matéria-prima substituída";
    }

    /// <summary>
    /// A new parameter is built on every read, so raising this property after a change makes
    /// bindings pick up the current Dto and PodeSubstituir.
    /// </summary>
    public ISelecaoCommandParameter SubstituirItemCommandParameter
    {
      get
      {
        SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto> cmd =
          new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
            produtoServicoEmpresaDto =>
            {
              // Choosing a product already in the list shows a dialog and leaves this line
              // unchanged.
              if (_itens.Existe(x => x.Dto.ProdutoReferencia.Equals(produtoServicoEmpresaDto.ProdutoServico.Id)))
              {
                DialogoFactory.MostrarDialogoConfirma("Matéria-prima já existe na lista!");
                return;
              }

              var idAnterior = Dto.ProdutoReferencia;

              var dtoAtualizado = new ItemEstoqueOrdemProducaoDto()
              {
                ProdutoReferencia = produtoServicoEmpresaDto.ProdutoServico.Id,
                ProdutoDescricao = produtoServicoEmpresaDto.ProdutoServico.ToText,
                UnidadeMedida = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.Sigla,
                Estoque = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque,
                SubtituidoProdutoReferencia = idAnterior
              };
              // The old stock view model is disposed and cleared before Criar builds one for the
              // new product's stock.
              TipoEstoque?.Dispose();
              TipoEstoque = null;
              Criar(dtoAtualizado);
              RaisePropertyChanged(() => SubstituirItemCommandParameter);
            },
            new ValidateParameter<ProdutoServicoEmpresaDto>(x =>
              x.ProdutoServico.Tipo != TipoProdutoServico.Servico && !x.ProdutoServico.Id.Equals(Dto.ProdutoReferencia),
              string.Format("Selecione um cadastro do tipo 'Produto' diferente de {0}!", Dto.ProdutoDescricao)),
            PodeSubstituir);

        return cmd;
      }
    }

    public decimal Quantidade
    {
      get { return GetProperty(() => Quantidade); }
      set
      {
        SetProperty(() => Quantidade, value, () =>
        {
          Dto.EstoqueSaida.Quantidade = Quantidade;
        });
      }
    }

    public string ToolTip
    {
      get { return GetProperty(() => ToolTip); }
      set { SetProperty(() => ToolTip, value); }
    }

    public ItemEstoqueOrdemProducaoDto Dto
    {
      get { return GetProperty(() => Dto); }
      set { SetProperty(() => Dto, value); }
    }

    public bool PodeEditar
    {
      get { return GetProperty(() => PodeEditar); }
      set
      {
        // PodeSubstituir is recomputed only when the value changes and a Dto exists.
        SetProperty(() => PodeEditar, value, () =>
        {
          if (Dto.IsNull())
          {
            return;
          }
          PodeSubstituir = string.IsNullOrEmpty(Dto.SubtituidoProdutoReferencia) && PodeEditar;
          RaisePropertyChanged(() => SubstituirItemCommandParameter);
        });
      }
    }

    public bool PodeSubstituir
    {
      get { return GetProperty(() => PodeSubstituir); }
      set { SetProperty(() => PodeSubstituir, value); }
    }

    public TipoEstoqueBaseViewModel TipoEstoque
    {
      get { return GetProperty(() => TipoEstoque); }
      set { SetProperty(() => TipoEstoque, value); }
    }

    public ItemEstoqueOrdemProducaoDto ObterDto()
    {
      // The output stock is given the item stock's Id before returning, even if it came from the
      // stock view model.
      Dto.EstoqueSaida.Id = Dto.Estoque.Id;
      return Dto;
    }

  }
}
