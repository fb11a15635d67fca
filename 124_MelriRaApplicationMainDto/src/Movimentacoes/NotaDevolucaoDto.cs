/*
 * Holds the movement reference, date and user name for a note, which start as an empty string and
 * DateTime.MinValue. Both string setters throw ArgumentNullException on null, so neither string
 * ever reads as null.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  /// <summary>
  /// Registers NotaDevolucaoDtoNull as a known subtype for data contract serialization.
  /// </summary>
  [KnownType(typeof (NotaDevolucaoDtoNull))]
  public class NotaDevolucaoDto
  {
    /// <summary>
    /// The setter rejects null; pass an empty string to clear the reference.
    /// </summary>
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

    private string _MovimentacaoReferencia = string.Empty;
    private string _NomeUsuario = string.Empty;
  }
}
