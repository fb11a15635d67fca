/*
 * Carries the Usuario domain entity passed to the constructor, storing the reference itself behind
 * a get-only property.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;

namespace MelriRa.Application.Main.Events
{
    public class UsuarioAtualizadoAppEvent
    {
        public UsuarioAtualizadoAppEvent(Usuario usuario)
        {
            Usuario = usuario;
        }

        public Usuario Usuario { get; }
    }
}
