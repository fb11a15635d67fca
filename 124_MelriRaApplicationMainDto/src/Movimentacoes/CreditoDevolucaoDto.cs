/*
 * Holds the date and user name of a credit, which start as DateTime.MinValue and an empty string.
 * NomeUsuario throws ArgumentNullException on null, so it never reads as null.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  /// <summary>
  /// Lets data contract serialization accept CreditoDevolucaoDtoNull where a CreditoDevolucaoDto is
  /// declared.
  /// </summary>
  [KnownType(typeof (CreditoDevolucaoDtoNull))]
  public class CreditoDevolucaoDto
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

    private string _NomeUsuario = string.Empty;
  }
}
