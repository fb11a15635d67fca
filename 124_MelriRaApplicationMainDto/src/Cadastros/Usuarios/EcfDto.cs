/*
 * Describes an ECF by manufacture number and model, with EcfDtoNull giving empty text and the
 * model type's default value for an absent device. NumeroFabricacao rejects null on set and reads
 * back empty while unset.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(EcfDtoNull))]
  public class EcfDto
  {
    #region Propriedades

    private string numeroFabricacao;

    public virtual string NumeroFabricacao
    {
      get { return numeroFabricacao ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        numeroFabricacao = value;
      }
    }

    public virtual ModeloEcf Modelo { get; set; }

    #endregion
  }

  public class EcfDtoNull : EcfDto
  {
    public override string NumeroFabricacao
    {
      get { return string.Empty; }
    }

    public override ModeloEcf Modelo
    {
      get { return default(ModeloEcf); }
    }
  }
}
