/*
 * Holds one account of an accounting chart: code, description, nature, indicator, level,
 * referenced chart code and CNPJ. PlanoContaContabilDtoNull stands in for an absent account with
 * fixed empty or zero values. It is registered through KnownType so a DataContract serializer can
 * carry it where the base type is declared. Every string setter rejects null, and every string
 * getter turns an unset field into empty text, so reads never yield null.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis
{
  [KnownType(typeof(PlanoContaContabilDtoNull))]
	public class PlanoContaContabilDto : EntityDto
  {
    #region Fields
    
    private string codigo;
    private string descricao;
    private string indicador;
    private string codigoPlanoContaReferenciado;
    private string cnpj;

    #endregion
    #region Properties

    public virtual string Codigo
    {
      get { return codigo ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        codigo = value;
      }
    }

    public virtual string Descricao
    {
      get { return descricao ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        descricao = value;
      }
    }

    /// <summary>
    /// Unlike the string properties, the integers have no checks, and any value, negative included,
    /// is stored as given.
    /// </summary>
    public virtual int CodigoNatureza { get; set; }

    public virtual string Indicador
    {
      get { return indicador ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        indicador = value;
      }
    }

    public virtual int Nivel { get; set; }

    public virtual string CodigoPlanoContaReferenciado
    {
      get { return codigoPlanoContaReferenciado ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        codigoPlanoContaReferenciado = value;
      }
    }

    public virtual string Cnpj
    {
      get { return cnpj ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        cnpj = value;
      }
    }

    public override string ToText
    {
      // Joins code and description, e.g. Codigo "1.01" and Descricao "Caixa" give "1.01 - Caixa";
      // with both unset the result is " - ".
      get { return string.Format("{0} - {1}", Codigo, Descricao) ?? string.Empty; }
    }

    #endregion
  }

  /// <summary>
  /// Overrides ToText as well, so an absent account shows empty text rather than the " - " the base
  /// formatting would give.
  /// </summary>
  public class PlanoContaContabilDtoNull : PlanoContaContabilDto 
  {
    #region Overrides

    public override string ToText
    {
      get { return string.Empty; }
    }

    public override string Codigo
    {
      get { return string.Empty; }
    }

    public override string Descricao
    {
      get { return string.Empty; }
    }

    public override int CodigoNatureza
    {
      get { return 0; }
    }

    public override string Indicador
    {
      get { return string.Empty; }
    }

    public override int Nivel
    {
      get { return 0; }
    }

    public override string CodigoPlanoContaReferenciado
    {
      get { return string.Empty; }
    }

    public override string Cnpj
    {
      get { return string.Empty; }
    }

    public override TimeSpan Versao
    {
      get { return TimeSpan.Zero; }
    }

    public override string Id
    {
      get { return string.Empty; }
    }

    public override DateTime DataInclusao
    {
      get { return DateTime.MinValue; }
    }

    public override bool Ativo
    {
      get { return false; }
    }

    #endregion
  }
}
