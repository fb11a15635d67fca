/*
 * Declares three enums for inventory options, each member carrying a DescricaoAttribute text and
 * an explicit integer value starting at zero.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.Types
{
  /// <summary>
  /// The values are set explicitly, so reordering members would not change their integers.
  /// </summary>
  public enum Modelo
  {
    [DescricaoAttribute("Modelo P7")]
    P7 = 0,
    [DescricaoAttribute("Alterdata contábil")]
    AlterdataContabil = 1
  }

  public enum ClassificacaoFiscal 
  {
    [DescricaoAttribute("Código")]
    Codigo = 0,
    [DescricaoAttribute("Código de Barras")]
    Barras = 1,
    [DescricaoAttribute("Classificação fiscal (NCM)")]
    Ncm = 2
  }

  /// <summary>
  /// Codigo is 0 here and in ClassificacaoFiscal, but the two are distinct enum types and need a
  /// cast to convert.
  /// </summary>
  public enum Ordenacao
  {
    [DescricaoAttribute("Código")]
    Codigo = 0,
    [DescricaoAttribute("NCM")]
    Ncm = 1,
    [DescricaoAttribute("Código de barras")]
    CodigoBarra = 2,
    [DescricaoAttribute("Descrição")]
    Descricao = 3,
    [DescricaoAttribute("Quantidade")]
    Quantidade = 4,
    [DescricaoAttribute("Total")]
    Total = 5
  }
}
