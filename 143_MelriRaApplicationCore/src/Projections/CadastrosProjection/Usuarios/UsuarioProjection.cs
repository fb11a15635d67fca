/*
 * Maps user entities of every subtype to UsuarioDto and back, along with the pinned modules they
 * carry. Projection fills the common fields and lets each role subtype produce its own sub-DTO,
 * which is a Null-object DTO when the user is not of that type. It also adds DigiWeb data for
 * DigiWeb users and projects profiles with the caller's Sistema. Morfar rebuilds a user through
 * the UsuarioFactory fluent builder, and the two-argument form keeps an existing administrator's
 * profiles and administrator role.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios
{
    public static class UsuarioProjection
    {
        public static UsuarioDto ProjectedAsDto(this UsuarioBase usuario, Sistema sistema)
        {
            if (usuario.IsNull())
            {
                // A missing user becomes a UsuarioDtoNull object, never null.
                return new UsuarioDtoNull();
            }

            // Each role field casts the user with as, which gives null unless the user is that
            // subtype. Overload resolution then picks the matching private ProjectedAsDto, so only
            // the user's own role gets a real DTO. For example, a UsuarioSuporte gets a
            // UsuarioSuporteDto while the other four role fields get their DtoNull objects. The
            // cast on the result requires EntityProjection to return a UsuarioDto.
            var dto = (UsuarioDto)EntityProjection.ProjectedAsDto(new UsuarioDto
            {
                Nome = usuario.Nome.ToStringEmptyWhenNull(),
                UsuarioNaoPrecisaAbrirTurno = usuario.UsuarioNaoPrecisaAbrirTurno,
                AcessoAlternativo = usuario.AcessoAlternativo.ToStringEmptyWhenNull(),
                Senha = usuario.Senha.ToStringEmptyWhenNull(),
                Perfis = usuario.Perfis.ProjectedAsCollectionDto(sistema),
                ModulosPinados = usuario.ModulosPinados.ProjectedAsCollectionDto(),
                PinAtualizado = usuario.PinAtualizado,
                LimiteDesconto = usuario.LimiteDesconto,
                UsuarioAdministrador = (usuario as UsuarioAdministrador).ProjectedAsDto(),
                UsuarioSuporte = (usuario as UsuarioSuporte).ProjectedAsDto(),
                UsuarioRevenda = (usuario as UsuarioRevenda).ProjectedAsDto(),
                UsuarioPedirMenu = (usuario as UsuarioPedirMenu).ProjectedAsDto(),
                UsuarioFarmaciaPopular = (usuario as UsuarioFarmaciaPopular).ProjectedAsDto(),
                ImpressaoDigitalId =  usuario.ImpressaoDigitalId,
                ImpressaoDigitalTemplate = usuario.ImpressaoDigitalTemplate.ToStringEmptyWhenNull(),
                ImpressaoDigitalBytes = usuario.ImpressaoDigitalBytes.ToArrayByteEmptyWhenNull(),
                Token = usuario.Token.ToStringEmptyWhenNull()
            }, usuario);

            usuario.ToDo<UsuarioDigiWeb>(digiWeb =>
            {
                dto.DigiWeb = new UsuarioDigiWebDto
                {
                    Email = digiWeb.Email.ToStringEmptyWhenNull()
                };
            });

            return dto;
        }

        /// <summary>
        /// Administrator, support, resale and PedirMenu roles carry no fields, so only the DTO type
        /// tells them apart.
        /// </summary>
        private static UsuarioAdministradorDto ProjectedAsDto(this UsuarioAdministrador usuarioAdministrador)
        {
            if (usuarioAdministrador.IsNull())
            {
                return new UsuarioAdministradorDtoNull();
            }

            return new UsuarioAdministradorDto();
        }

        private static UsuarioSuporteDto ProjectedAsDto(this UsuarioSuporte usuarioSuporte)
        {
            if (usuarioSuporte.IsNull())
            {
                return new UsuarioSuporteDtoNull();
            }

            return new UsuarioSuporteDto();
        }

        private static UsuarioRevendaDto ProjectedAsDto(this UsuarioRevenda usuarioRevenda)
        {
            if (usuarioRevenda.IsNull())
            {
                return new UsuarioRevendaDtoNull();
            }

            return new UsuarioRevendaDto();
        }

        private static UsuarioPedirMenuDto ProjectedAsDto(this UsuarioPedirMenu usuarioPedirMenu)
        {
            if (usuarioPedirMenu.IsNull())
            {
                return new UsuarioPedirMenuDtoNull();
            }

            return new UsuarioPedirMenuDto();
        }

        /// <summary>
        /// Only the Farmacia Popular role carries data: its login and its own password. Morfar
        /// reads these back from UsuarioFarmaciaPopular.Login and UsuarioFarmaciaPopular.Senha.
        /// </summary>
        private static UsuarioFarmaciaPopularDto ProjectedAsDto(this UsuarioFarmaciaPopular usuarioFarmaciaPopular)
        {
            if (usuarioFarmaciaPopular.IsNull())
            {
                return new UsuarioFarmaciaPopularDtoNull();
            }

            return new UsuarioFarmaciaPopularDto
            {
                Login = usuarioFarmaciaPopular.Login.ToStringEmptyWhenNull(),
                Senha = usuarioFarmaciaPopular.SenhaFarmaciaPopular.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Projects lazily with one shared sistema; a null or empty input gives an empty sequence,
        /// never null.
        /// </summary>
        public static IEnumerable<UsuarioDto> ProjectedAsCollectionDto(this IEnumerable<UsuarioBase> usuarios, Sistema sistema)
        {
            var l = usuarios.ToListEmptyWhenNull();

            if (l.Any())
            {
                return l.Select(x => x.ProjectedAsDto(sistema));
            }

            IEnumerable<UsuarioDto> list = new List<UsuarioDtoNull>();

            return list;
        }

        /// <summary>
        /// Rebuilds a user from every DTO field, converting profiles and pinned modules through
        /// their MorfarCollection methods. Pessoa, UsuarioFarmaciaPopular and DigiWeb are
        /// dereferenced directly, so they must be non-null, and the Null-object DTOs that the
        /// projection produces meet this. A UsuarioDtoNull gives null.
        /// </summary>
        public static UsuarioBase Morfar(this UsuarioDto usuarioDto)
        {
            if (usuarioDto.IsNot<UsuarioDtoNull>())
            {
                return
                    FluentFactory<UsuarioFactory>.Init()
                        .SetarId(usuarioDto.Id)
                        .SetarAtivo(usuarioDto.Ativo)
                        .SetarVersao(usuarioDto.Versao)
                        .SetarNome(usuarioDto.Nome)
                        .SetarUsuarioNaoPrecisaAbrirTurno(usuarioDto.UsuarioNaoPrecisaAbrirTurno)
                        .SetarAcessoAlternativo(usuarioDto.AcessoAlternativo)
                        .SetarSenha(usuarioDto.Senha)
                        .AdicionarPerfis(usuarioDto.Perfis.MorfarCollection())
                        .SetarModulosPinados(usuarioDto.ModulosPinados.MorfarCollection())
                        .SetarPessoaReferencia(usuarioDto.Pessoa.Id)
                        .SetarPinAtualizado(usuarioDto.PinAtualizado)
                        .SetarLimiteDesconto(usuarioDto.LimiteDesconto)
                        .SetarLoginFarmaciaPopular(usuarioDto.UsuarioFarmaciaPopular.Login)
                        .SetarSenhaFarmaciaPopular(usuarioDto.UsuarioFarmaciaPopular.Senha)
                        .SetarImpressaoDigitalId(usuarioDto.ImpressaoDigitalId)
                        .SetarImpressaoDigitalTemplate(usuarioDto.ImpressaoDigitalTemplate)
                        .SetarImpressaoDigitalBytes(usuarioDto.ImpressaoDigitalBytes)
                        .SetarIsUsuarioDigiWeb(usuarioDto.DigiWeb.IsNot<UsuarioDigiWebDtoNull>())
                        .SetarEmailDigiWeb(usuarioDto.DigiWeb.Email.IsEmptyUseNull())
                        .Criar();
            }

            return null;
        }

        /// <summary>
        /// For an existing administrator, the DTO's profiles are ignored: the user's current Perfis
        /// are kept, and SetarAdministrador sets the role, whatever the DTO holds. Farmacia Popular
        /// and DigiWeb fields are not carried over on this path. Non-administrators go through the
        /// one-argument Morfar instead.
        /// </summary>
        public static UsuarioBase Morfar(this UsuarioDto usuarioDto, UsuarioBase usuario)
        {
            if (!usuarioDto.Is<UsuarioDtoNull>())
            {
                if (!usuario.Is<UsuarioAdministrador>())
                {
                    return usuarioDto.Morfar();
                }

                return
                    FluentFactory<UsuarioFactory>.Init()
                        .SetarId(usuarioDto.Id)
                        .SetarAtivo(usuarioDto.Ativo)
                        .SetarVersao(usuarioDto.Versao)
                        .SetarNome(usuarioDto.Nome)
                        .SetarUsuarioNaoPrecisaAbrirTurno(usuarioDto.UsuarioNaoPrecisaAbrirTurno)
                        .SetarAcessoAlternativo(usuarioDto.AcessoAlternativo)
                        .SetarSenha(usuarioDto.Senha)
                        .SetarPessoaReferencia(usuarioDto.Pessoa.Id)
                        .AdicionarPerfis(usuario.Perfis)
                        .SetarModulosPinados(usuarioDto.ModulosPinados.MorfarCollection())
                        .SetarPinAtualizado(usuarioDto.PinAtualizado)
                        .SetarLimiteDesconto(usuarioDto.LimiteDesconto)
                        .SetarAdministrador()
                        .SetarImpressaoDigitalId(usuarioDto.ImpressaoDigitalId)
                        .SetarImpressaoDigitalTemplate(usuarioDto.ImpressaoDigitalTemplate)
                        .SetarImpressaoDigitalBytes(usuarioDto.ImpressaoDigitalBytes)
                        .Criar();
            }

            return null;
        }

        /// <summary>
        /// Copies only Modulo and View, and a missing module becomes a ModuloPinadoDtoNull.
        /// </summary>
        private static ModuloPinadoDto ProjectedAsDto(this ModuloPinado moduloPinado)
        {
            if (moduloPinado.IsNull())
            {
                return new ModuloPinadoDtoNull();
            }

            return new ModuloPinadoDto
            {
                Modulo = moduloPinado.Modulo,
                View = moduloPinado.View
            };
        }

        /// <summary>
        /// Follows the same rule as the other collections: a null or empty input yields an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<ModuloPinadoDto> ProjectedAsCollectionDto(this IEnumerable<ModuloPinado> modulosPinados)
        {
            var l = modulosPinados.ToListEmptyWhenNull();

            if (l.Any())
            {
                return l.Select(ProjectedAsDto);
            }

            IEnumerable<ModuloPinadoDto> list = new List<ModuloPinadoDtoNull>();

            return list;
        }

        /// <summary>
        /// Returns a new ModuloPinado carrying the DTO's Modulo and View, or null when the IsNot
        /// test fails.
        /// </summary>
        public static ModuloPinado Morfar(this ModuloPinadoDto moduloPinadoDto)
        {
            return moduloPinadoDto.IsNot<PerfilEmpresaDtoNull>()
                ? new ModuloPinado(moduloPinadoDto.Modulo, moduloPinadoDto.View)
                : null;
        }

        /// <summary>
        /// Converts each DTO lazily through Morfar. When the IsNot test fails, the result is null
        /// instead of a sequence, and the user Morfar methods pass that value straight to
        /// SetarModulosPinados.
        /// </summary>
        public static IEnumerable<ModuloPinado> MorfarCollection(this IEnumerable<ModuloPinadoDto> modulosPinados)
        {
            return modulosPinados.IsNot<IEnumerable<PerfilEmpresaDtoNull>>()
                ? modulosPinados.Select(Morfar)
                : null;
        }
    }
}
