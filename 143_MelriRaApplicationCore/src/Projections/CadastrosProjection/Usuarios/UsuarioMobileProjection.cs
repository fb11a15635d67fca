/*
 * Builds the mobile DTO for a user from its name, access code, hashed password, person reference,
 * discount limit and company/profile reference pairs. Only profiles whose company is active are
 * kept. The collection variant projects each user in the same way, and it returns an empty
 * sequence when the input is null or empty.
 */
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios
{
    public static class UsuarioMobileProjection
    {
        public static UsuarioMobileDto2 ProjectedAsMobileDto(this UsuarioBase usuario)
        {
            if (usuario.IsNull())
            {
                // A missing user yields a blank UsuarioMobileDto2, and that object does not pass
                // through EntityProjection.
                return new UsuarioMobileDto2();
            }

            // The password leaves only as HashHelper.GerarHash output. The Perfis sequence is
            // lazy, so the Empresa.Ativo filter runs against usuario.Perfis when the DTO's Perfis
            // are enumerated, not at this point.
            var usuarioDto = new UsuarioMobileDto2
            {
                IsAdministrador = usuario.Is<UsuarioAdministrador>(),
                Nome = usuario.Nome.ToStringEmptyWhenNull(),
                Senha = HashHelper.GerarHash(usuario.Senha),
                AcessoAlternativo = usuario.AcessoAlternativo.ToStringEmptyWhenNull(),
                PessoaRereferencia = usuario.PessoaReferencia.ToStringEmptyWhenDefault(),
                LimiteDesconto = usuario.LimiteDesconto,
                Perfis =
                    usuario.Perfis
                        .Where(p => p.Empresa.Ativo)
                        .Select(perfil => new PerfilEmpresaMobileDto2
                        {
                            EmpresaReferencia = perfil.EmpresaReferencia.ToStringEmptyWhenDefault(),
                            PerfilReferencia = perfil.PerfilReferencia.ToStringEmptyWhenDefault()
                        })
            };

            // The cast requires EntityProjection to hand back the same UsuarioMobileDto2 it
            // received.
            return (UsuarioMobileDto2)EntityProjection.ProjectedAsDto(usuarioDto, usuario);
        }

        public static IEnumerable<UsuarioMobileDto2> ProjectedAsCollectionMobileDto(this IEnumerable<UsuarioBase> usuarios)
        {
            var list = usuarios.ToListEmptyWhenNull();
            if (!list.Any())
            {
                return Enumerable.Empty<UsuarioMobileDto2>();
            }

            // Each user goes through ProjectedAsMobileDto lazily, when the returned sequence is
            // enumerated.
            return list.Select(ProjectedAsMobileDto);
        }
    }
}
