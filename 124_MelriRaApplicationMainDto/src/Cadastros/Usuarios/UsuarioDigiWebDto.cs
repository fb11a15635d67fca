/*
 * Carries a user's email address. The setter rejects null and the getter reads back empty while
 * unset; the null subclass always returns empty text.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(UsuarioDigiWebDtoNull))]
  public class UsuarioDigiWebDto
  {
    #region Propriedades

    private string email;

    public virtual string Email
    {
      get { return email ?? string.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        email = value;
      }
    }

    #endregion
  }

  public class UsuarioDigiWebDtoNull : UsuarioDigiWebDto
  {
    #region Propriedades

    public override string Email
    {
      get { return string.Empty; }
    }

    #endregion
  }
}
