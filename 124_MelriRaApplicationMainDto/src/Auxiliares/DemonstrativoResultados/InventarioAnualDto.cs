/*
 * Wraps a sequence of InventarioAnualItemDto items in one settable property.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados
{
  public class InventarioAnualDto
  {

    /// <summary>
    /// Starts as an empty sequence, so reading Itens on a new instance gives no items instead of
    /// null; the setter stores whatever it is given.
    /// </summary>
    private IEnumerable<InventarioAnualItemDto> _itens = Enumerable.Empty<InventarioAnualItemDto>();
    public virtual IEnumerable<InventarioAnualItemDto> Itens
    {
      get { return _itens; }
      set { _itens = value; }
    }

  }
}
