/*
 * Projects users to UsuarioMobileDto for the mobile client, copying name, alternative access,
 * password, person reference and discount limit. Profiles are delegated to
 * PerfilEmpresaMobileProjection together with the given sistema. A failure during projection is
 * logged with the user's id and rethrown.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class UsuarioMobileProjection
    {
        public static UsuarioMobileDto ProjectedAsMobileDto(this UsuarioBase usuario, Sistema sistema)
        {
            try
            {
                // A null user yields a blank UsuarioMobileDto; null strings become empty ones.
                return HelperObject.IsNull(usuario) ? new UsuarioMobileDto() :
                    (UsuarioMobileDto)EntityProjection.ProjectedAsDto(new UsuarioMobileDto
                    {
                        Nome = usuario.Nome.ToStringEmptyWhenNull(),
                        AcessoAlternativo = usuario.AcessoAlternativo.ToStringEmptyWhenNull(),
                        Senha = usuario.Senha.ToStringEmptyWhenNull(),
                        PessoaRereferencia = usuario.PessoaReferencia.ToStringEmptyWhenDefault(),
                        LimiteDesconto = usuario.LimiteDesconto,
                        PerfisEmpresa = PerfilEmpresaMobileProjection.ProjectedAsCollectionMobileDto(usuario.Perfis, sistema)
                    }, usuario);
            }
            catch (System.Exception)
            {
                LoggerFactory.CreateLog().LogError(string.Format("Usuario ID: {0}", usuario.Id));
                // throw; rethrows the original exception with its stack trace intact, so the log
                // line only adds the user's id.
                throw;
            }

        }
        public static IEnumerable<UsuarioMobileDto> ProjectAsCollectionMobileDto(this IEnumerable<UsuarioBase> usuarios, Sistema sistema)
        {
            var listUsuario = usuarios.ToListEmptyWhenNull();

            // Select is deferred, so an exception from one user's projection surfaces, and is
            // logged, when the result is enumerated, not when this method returns.
            return listUsuario.Any() ? listUsuario.Select(usuario => usuario.ProjectedAsMobileDto(sistema)) : new List<UsuarioMobileDto>();
        }


    }
}
