/*
 * Converts Usuario records into UsuarioConversao objects and keeps only those whose UsuarioValido
 * is true after conversion.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Usuarios;
using TalriBex.ServiceG5.Objects.Pessoas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Usuarios
{
    public static class UsuarioProjection
    {
        /// <summary>
        /// ToList builds every object now, so a failure for any user throws from this call.
        /// </summary>
        public static IEnumerable<UsuarioConversao> ProjectListModelAsConversao(this IEnumerable<Usuario> usuarios) 
            => usuarios.Select(ProjectModelAsConversao).Where(u => u.UsuarioValido).ToList();

        private static UsuarioConversao ProjectModelAsConversao(Usuario usuario)
        {
            try
            {
                var usuarioConversao = new UsuarioConversao();
                usuarioConversao.SetarUsuario(
                    usuario.Id,
                    usuario.NomeUsuario,
                    usuario.AcessoAlternativo,
                    usuario.Senha,
                    usuario.IdPessoa);

                return usuarioConversao;
            }
            catch (Exception ex)
            {
                // Logs the source user, then throws a new exception whose message adds the user
                // Id, such as "msg - Id Usuário - 7", with ex.InnerException as its inner
                // exception.
                ErrorInfo.GerarLog(usuario);
                throw new Exception($"{ex.Message} - Id Usuário - {usuario.Id}", ex.InnerException);
            }
        }
    }
}
