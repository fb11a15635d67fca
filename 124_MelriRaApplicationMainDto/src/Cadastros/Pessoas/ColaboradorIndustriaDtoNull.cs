/*
 * Empty-object version of ColaboradorIndustriaDto whose getters return fixed defaults; values
 * stored through the inherited setters are never read back.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
  public class ColaboradorIndustriaDtoNull : ColaboradorIndustriaDto
  {
    public override System.DateTime DataAdmissao => System.DateTime.MinValue;

    public override decimal Salario => System.Decimal.Zero;

    public override bool Producao => false;

    public override string EmpresaReferencia => string.Empty;

    public override string Empresa => string.Empty;
  }
}
