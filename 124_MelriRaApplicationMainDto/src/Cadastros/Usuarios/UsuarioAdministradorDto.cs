/*
 * Declares an empty user type with a null subclass registered for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(UsuarioAdministradorDtoNull))]
  public class UsuarioAdministradorDto
  {
  }

  public class UsuarioAdministradorDtoNull :  UsuarioAdministradorDto
  {
  }
}
