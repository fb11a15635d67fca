/*
 * Records a pinned module by module name and view name. Both setters reject null, and both getters
 * return empty text until assigned. ModuloPinadoDtoNull, registered via KnownType for
 * serialization, returns empty text for both no matter what its inherited setters stored.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(ModuloPinadoDtoNull))]
  public class ModuloPinadoDto
  {
    #region Propriedades

    private string modulo;

    public virtual string Modulo
    {
      get { return modulo ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        modulo = value;
      }
    }

    private string view;

    public virtual string View
    {
      get { return view ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        view = value;
      }
    }
    
    #endregion
  }

  public class ModuloPinadoDtoNull :  ModuloPinadoDto
  {
    #region #0.2 Construtor

    public override string Modulo
    {
      get { return string.Empty; }
    }

    public override string View
    {
      get { return string.Empty; }
    }

    #endregion
  }
}
