/*
 * Adds two nested enums to the partial BematechDefault class, and each member carries a Descricao
 * attribute holding a one-character code.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
  public partial class BematechDefault : EcfDefault
  {
    #region Enumerators

    public enum TipoDownloadArquivoMfd
    {
      [Descricao("D")]
      Data,
      [Descricao("C")]
      Coo,
      [Descricao("Z")]
      Crz
    }

    /// <summary>
    /// These members use digit codes, while the members of TipoDownloadArquivoMfd use letter codes.
    /// </summary>
    public enum TipoDownloadMfd
    {
      [Descricao("0")]
      Total,
      [Descricao("1")]
      Data,
      [Descricao("2")]
      Coo
    }

    #endregion Enumerators
  }
}
