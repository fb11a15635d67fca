/*
 * Carries a login and password pair for a user. Both setters reject null, and both getters return
 * empty text until assigned. UsuarioFarmaciaPopularDtoNull, registered via KnownType, returns
 * empty text for both even if its inherited setters stored values.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(UsuarioFarmaciaPopularDtoNull))]
  public class UsuarioFarmaciaPopularDto
  {
    #region Propriedades

    private String login;

    public virtual String Login
    {
      get { return login ?? String.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        login = value;
      }
    }

    private String senha;

    public virtual String Senha
    {
      get { return senha ?? String.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        senha = value;
      }
    }

    #endregion
  }

  public class UsuarioFarmaciaPopularDtoNull : UsuarioFarmaciaPopularDto
  {
    #region #0.2 Construtor

    public override String Login
    {
      get { return string.Empty; }
    }

    public override String Senha
    {
      get { return string.Empty; }
    }

    #endregion
  }
}
