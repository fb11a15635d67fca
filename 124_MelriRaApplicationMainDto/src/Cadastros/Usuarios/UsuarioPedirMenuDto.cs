/*
 * Declares an empty user type with a null subclass registered for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(UsuarioPedirMenuDtoNull))]
  public class UsuarioPedirMenuDto
  {
  }

  public class UsuarioPedirMenuDtoNull :  UsuarioPedirMenuDto
  {
  }
}
