/*
 * Wraps each disassembly DTO in an ItemDesmontagemViewModel on the input side (false), forwarding
 * every quantity change to one callback. It then aggregates the items' validation: the error text
 * joins one "description - error" line per invalid item.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ValidateRules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.OrdensDemontagem.ViewModels
{
  public class ItensDesmontagemViewModel : BindableBase, IValidoAttribute, System.ComponentModel.IDataErrorInfo
  {
    public ItensDesmontagemViewModel(IEnumerable<ItemOrdemDesmontagemDto> itensDesmontagem, System.Action alterouQuantidade)
    {
      Lista = itensDesmontagem.Select(x => new ItemDesmontagemViewModel(x, false, () => alterouQuantidade())).ToListEmptyWhenNull();
    }

    public IEnumerable<ItemDesmontagemViewModel> Lista { get; set; }

    public string this[string columnName]
    {
      get
      {
        // Every column name gets the same aggregate. All is true for an empty list, so no items
        // means no error.
        if (Lista.All(x => x.Valido))
        {
          return string.Empty;
        }

        // Two invalid items produce two lines of the form "ProdutoDescricao - Error", separated by
        // Environment.NewLine.
        var validacoesInvalidas = Lista.Where(x => !x.Valido).Select(x => string.Format("{0} - {1}", x.Dto.ProdutoDescricao, x.Error));

        return string.Join(Environment.NewLine, validacoesInvalidas);
      }
    }

    public string Error
    {
      get { return this["Lista"]; }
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
