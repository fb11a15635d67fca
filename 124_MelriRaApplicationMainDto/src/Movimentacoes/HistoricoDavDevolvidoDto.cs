/*
 * Records a DAV return history: a date, a user name, the referenced movements and the returned
 * items. Each reference property starts empty, and its setter throws ArgumentNullException on
 * null. Callers can enumerate MovimentacoesReferencia and ItensDevolvidos directly, since both are
 * an empty sequence before assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  /// <summary>
  /// Lets data contract serialization accept HistoricoDavDevolvidoDtoNull wherever this type is
  /// declared.
  /// </summary>
  [KnownType(typeof (HistoricoDavDevolvidoDtoNull))]
  public class HistoricoDavDevolvidoDto
  {
    public virtual DateTime Data { get; set; } = DateTime.MinValue;

    public virtual string NomeUsuario
    {
      get { return _NomeUsuario; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (NomeUsuario) + "' to null.");
        }
        _NomeUsuario = value;
      }
    }

    /// <summary>
    /// Stores whatever sequence is assigned, without copying it, so later changes to a mutable
    /// source collection show through here.
    /// </summary>
    public virtual IEnumerable<string> MovimentacoesReferencia
    {
      get { return _MovimentacoesReferencia; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (MovimentacoesReferencia) + "' to null.");
        }
        _MovimentacoesReferencia = value;
      }
    }

    public virtual IEnumerable<ItemDevolucaoDavDto> ItensDevolvidos
    {
      get { return _ItensDevolvidos; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (ItensDevolvidos) + "' to null.");
        }
        _ItensDevolvidos = value;
      }
    }

    private string _NomeUsuario = string.Empty;
    private IEnumerable<string> _MovimentacoesReferencia = Enumerable.Empty<string>();
    /// <summary>
    /// Starts as an empty sequence rather than null, so a foreach over ItensDevolvidos on a fresh
    /// instance simply does nothing.
    /// </summary>
    private IEnumerable<ItemDevolucaoDavDto> _ItensDevolvidos = Enumerable.Empty<ItemDevolucaoDavDto>();
  }
}
