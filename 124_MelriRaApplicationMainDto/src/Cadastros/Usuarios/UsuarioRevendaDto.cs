/*
 * Declares an empty user type whose null subclass is registered for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(UsuarioRevendaDtoNull))]
  public class UsuarioRevendaDto
  {
  }

  public class UsuarioRevendaDtoNull :  UsuarioRevendaDto
  {
  }
}
