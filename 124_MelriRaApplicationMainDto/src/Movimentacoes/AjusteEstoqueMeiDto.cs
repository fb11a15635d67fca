/*
 * Holds a user name and a date, which start as an empty string and DateTime.MinValue. The name
 * setter throws ArgumentNullException on null, so NomeUsuario never reads as null.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  /// <summary>
  /// Registers AjusteEstoqueMeiDtoNull as a known subtype, so data contract serialization accepts
  /// it wherever this type is declared.
  /// </summary>
  [KnownType(typeof (AjusteEstoqueMeiDtoNull))]
  public class AjusteEstoqueMeiDto
  {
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

    public virtual DateTime Data { get; set; } = DateTime.MinValue;

    private string _NomeUsuario = string.Empty;
  }
}
