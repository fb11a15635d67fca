/*
 * Edits a disassembly order by projecting an OrdemDeDesmontagemDto into bindable child view models
 * and writing them back. ProjectedAsViewModel builds the disassembled product, the list of
 * resulting items and the collaborators, and must run before the other members, which read those
 * children. When the product's quantity changes, its callback recomputes the quantity of each item
 * whose used stock is exactly an EstoqueDto. AtualizarDto copies the children's DTOs back into the
 * order. ItemDesmontagemViewModel wraps one line, pairing it with a stock view model and pushing
 * quantity changes into its returned stock.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.Constantes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ValidateRules;
using NClone;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Modulo.OrdensDemontagem.Formularios;
using System.Linq;

namespace Otus.Modulo.OrdensDemontagem.ViewModels
{
  public class DesmontagemViewModel : ViewModelDtoBase<OrdemDeDesmontagemDto>, IViewModelPrincipal
  {
    public DesmontagemViewModel(OrdemDeDesmontagemDto ordemDesmontagemDto)
      : base(ordemDesmontagemDto)
    {

    }

    public System.DateTime DataHoraInicio
    {
      get { return GetProperty(() => DataHoraInicio); }
      set { SetProperty(() => DataHoraInicio, value); }
    }

    public System.DateTime DataHoraFim
    {
      get { return GetProperty(() => DataHoraFim); }
      set { SetProperty(() => DataHoraFim, value); }
    }

    [Valido]
    public ItemDesmontagemViewModel ProdutoProduzido
    {
      get; set;
    }

    [Valido]
    public ItensDesmontagemViewModel ItensDesmontagem
    {
      get; set;
    }

    public ColaboradoresViewModel ColaboradoresViewModel
    {
      get { return GetProperty(() => ColaboradoresViewModel); }
      set { SetProperty(() => ColaboradoresViewModel, value); }
    }

    public override void ProjectedAsViewModel()
    {
      DataHoraInicio = Dto.DataHoraInicio;
      DataHoraFim = Dto.DataHoraFim;
      // The disassembled product gets the output stock view model (true); its callback recomputes
      // item quantities and then notifies the view.
      ProdutoProduzido = new ItemDesmontagemViewModel(Dto.ProdutoProduzido, true, () =>
      {
        SetarQuantidade();
        RaisePropertyChanged(() => ProdutoProduzido);
      });

      // Any quantity change in an item only re-raises PropertyChanged for the whole list.
      ItensDesmontagem = new ItensDesmontagemViewModel(Dto.MateriasPrimas, () =>
      {
        RaisePropertyChanged(() => ItensDesmontagem);
      });

      ColaboradoresViewModel = new ColaboradoresViewModel(Dto.Colaboradores);
      // The product quantity is set only after ItensDesmontagem exists, because the Quantidade
      // setter fires the callback above, which reads ItensDesmontagem.Lista.
      if (Dto.ProdutoProduzido.EstoqueUtilizado.IsExactlyObject<EstoqueDto>())
      {
        ProdutoProduzido.Quantidade = Dto.QuantidadeADesmontar;
      }
    }

    private void SetarQuantidade()
    {
      // Items whose used stock is not exactly EstoqueDto keep the quantity set through their own
      // stock view model.
      foreach (var item in ItensDesmontagem.Lista.Where(x => x.Dto.EstoqueUtilizado.IsExactlyObject<EstoqueDto>()))
      {
        // Per-unit quantity times the product quantity: disassembling 3 with 2 per unit gives 6.
        // Each assignment also fires the item's own callback.
        item.Quantidade = ProdutoProduzido.Quantidade * item.Dto.Quantidade;
      }
    }

    public override void AtualizarDto<T>(ref T dto)
    {
      // The generic dto must be an OrdemDeDesmontagemDto; otherwise the as cast gives null and the
      // next assignment throws.
      var desmontagemDto = dto as OrdemDeDesmontagemDto;

      desmontagemDto.DataHoraInicio = DataHoraInicio;

      desmontagemDto.DataHoraFim = DataHoraFim;

      desmontagemDto.ProdutoProduzido = ProdutoProduzido.Dto;

      desmontagemDto.Colaboradores = ColaboradoresViewModel.Colaboradores.Itens;

      // Materials are rebuilt from each item's Dto, so the items' EstoqueRetornado values go back
      // with them.
      desmontagemDto.MateriasPrimas = ItensDesmontagem.Lista.Select(x => x.Dto).ToListEmptyWhenNull();

      base.AtualizarDto(ref desmontagemDto);
    }

    public IFormulario CriarFormulario()
    {
      return new DesmontagemFormulario(Dto);
    }

    public string ToTituloLista()
    {
      return string.Empty;
    }

    public string ToTituloFicha()
    {
      return "Desmontar produto";
    }

    public override void Dispose()
    {
      // Collaborators are disposed before the base class.
      ColaboradoresViewModel.Dispose();
      base.Dispose();
    }
  }

  /// <summary>
  /// Binds one disassembly line: its quantity is mirrored into Dto.EstoqueRetornado, and every
  /// change is reported to the owner's callback.
  /// </summary>
  public class ItemDesmontagemViewModel : BindableBase, IValidoAttribute, System.ComponentModel.IDataErrorInfo
  {
    private readonly System.Action _alterouQuantidade;

    public ItemDesmontagemViewModel(ItemOrdemDesmontagemDto dto, bool produtoDesmontado, System.Action alterouQuantidade)
    {
      _alterouQuantidade = alterouQuantidade;
      Dto = dto;
      // The stock view model receives a deep NClone copy of the used stock, so editing it leaves
      // Dto.EstoqueUtilizado unchanged.
      var estoqueReplica = NClone.Clone.ObjectGraph(dto.EstoqueUtilizado);

      // True (the product being disassembled) selects the output stock view model, and false (a
      // resulting item) selects the input one.
      TipoEstoque = produtoDesmontado ?
        new TipoEstoqueSaidaViewModel(dto.EstoqueRetornado, estoqueReplica).ObterTipoEstoque().ViewModelBase :
        new TipoEstoqueEntradaViewModel(dto.EstoqueRetornado, estoqueReplica).ObterTipoEstoque().ViewModelBase;

      TipoEstoque.ProjectedAsViewModel();
      TipoEstoque.ActionSetarQuantidade(() =>
      {
        // When the stock view model reports a quantity, its DTO becomes the returned stock and
        // Quantidade follows, which in turn fires the owner's callback.
        Dto.EstoqueRetornado = TipoEstoque.Dto;
        Quantidade = TipoEstoque.Dto.Quantidade;
      });

      if (Dto.EstoqueRetornado.Is<EstoqueDtoNull>() && TipoEstoque.EstoqueCommandParameter.IsNull())
      {
        // With no returned stock and no stock command parameter, a plain EstoqueDto with the used
        // stock's Id is created, giving the Quantidade setter an object to write into.
        Dto.EstoqueRetornado = new EstoqueDto() { Id = Dto.EstoqueUtilizado.Id };
      }
    }

    public ItemOrdemDesmontagemDto Dto { get; private set; }

    public decimal Quantidade
    {
      get { return GetProperty(() => Quantidade); }
      set
      {
        // The callback runs only when the value changes: it notifies, calls the owner, then stores
        // the value in the returned stock.
        SetProperty(() => Quantidade, value, () =>
        {
          RaisePropertyChanged(() => Quantidade);
          _alterouQuantidade();
          Dto.EstoqueRetornado.Quantidade = Quantidade;
        });
      }
    }

    /// <summary>
    /// Every column yields an empty string, so Error is empty and Valido is true.
    /// </summary>
    public string this[string columnName]
    {
      get
      {
        columnName.Equals("Quantidade");
        return string.Empty;
      }
    }

    public string Error
    {
      get { return this["Quantidade"]; }
    }

    public TipoEstoqueBaseViewModel TipoEstoque
    {
      get;
      set;
    }

    public bool Valido
    {
      get
      {
        return string.IsNullOrEmpty(Error);
      }
    }
  }
}
