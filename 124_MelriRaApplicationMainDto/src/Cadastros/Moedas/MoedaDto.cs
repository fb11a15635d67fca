using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Moedas
{
  [KnownType(typeof(MoedaDtoNull))]
  public class MoedaDto : EntityDto
  {
    #region Fields

    private string descricao;

    #endregion

    #region Properties

    public virtual string Descricao
    {
      get { return descricao ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        descricao = value;
      }
    }

    public virtual decimal Cotacao { get; set; }

    #endregion

    #region Overrides

    public override string ToText
    {
      get { return Descricao ?? string.Empty; }
    }

    #endregion

  }

  /// <summary>
  /// Overrides only the getters, so the inherited setters still write the fields, but every read
  /// here returns the fixed default (empty text, zero, false, DateTime.MinValue).
  /// </summary>
  public class MoedaDtoNull : MoedaDto
  {
    #region Overrides

    public override string Descricao
    {
      get { return string.Empty; }
    }

    public override decimal Cotacao
    {
      get { return decimal.Zero; }
    }

    public override string Id
    {
      get { return string.Empty; }
    }

    public override bool Ativo
    {
      get { return false; }
    }

    public override DateTime DataInclusao
    {
      get { return DateTime.MinValue; }
    }

    public override TimeSpan Versao
    {
      get { return TimeSpan.Zero; }
    }

    #endregion
  }
}
