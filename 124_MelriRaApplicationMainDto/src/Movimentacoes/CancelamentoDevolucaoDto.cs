/*
 * Holds a timestamp and user name for a cancellation, which start as DateTime.MinValue and an
 * empty string. The name setter rejects null, so reads never return null.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  /// <summary>
  /// Lets data contract serialization handle CancelamentoDevolucaoDtoNull wherever a
  /// CancelamentoDevolucaoDto is declared.
  /// </summary>
  [KnownType(typeof (CancelamentoDevolucaoDtoNull))]
  public class CancelamentoDevolucaoDto
  {
    public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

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

    private string _NomeUsuario = string.Empty;
  }
}
