/*
 * Holds an industry employee's admission date, salary, production flag and company references. The
 * members are virtual so that ColaboradorIndustriaDtoNull, which KnownType registers for
 * serialization, can fix them to empty defaults. The string fields start empty, so their getters
 * never yield null.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
  [KnownType(typeof (ColaboradorIndustriaDtoNull))]
  public class ColaboradorIndustriaDto
  {
    private string _empresa = string.Empty;
    private string _empresaReferencia = string.Empty;

    public virtual System.DateTime DataAdmissao { get; set; } = System.DateTime.MinValue;

    public virtual decimal Salario { get; set; }

    public virtual bool Producao { get; set; }

    public virtual string Empresa
    {
      get => this._empresa;
      set => this._empresa = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.ColaboradorIndustriaDto::Empresa()' to null.");
    }

    public virtual string EmpresaReferencia
    {
      get => this._empresaReferencia;
      set => this._empresaReferencia = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.ColaboradorIndustriaDto::EmpresaReferencia()' to null.");
    }

    /// <summary>
    /// This is an exact type match: it is true only for this class itself and false for
    /// ColaboradorIndustriaDtoNull or any other subclass.
    /// </summary>
    public bool IsColaboradorIndustria => this.GetType() == typeof (ColaboradorIndustriaDto);
  }
}
