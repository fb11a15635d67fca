/*
 * Links a returned item to the movement it came from, identified by number and reference. Neither
 * reference property accepts null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  public class ItemDevolucaoMovimentacaoDto
  {
    /// <summary>
    /// A long with no initializer, so it reads 0 until it is set.
    /// </summary>
    public virtual long MovimentacaoNumero { get; set; }

    public virtual string MovimentacaoReferencia
    {
      get { return _MovimentacaoReferencia; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (MovimentacaoReferencia) + "' to null.");
        }
        _MovimentacaoReferencia = value;
      }
    }

    public virtual ItemDto Item
    {
      get { return _Item; }
      set
      {
        // Casting to object forces a reference null check, unaffected by any == overload on
        // ItemDto.
        if ((object) value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (Item) + "' to null.");
        }
        _Item = value;
      }
    }

    private string _MovimentacaoReferencia = string.Empty;
    /// <summary>
    /// Starts as a new ItemDto rather than a Null subclass, so an unset Item is a
    /// default-constructed object.
    /// </summary>
    private ItemDto _Item = new ItemDto();
  }
}
