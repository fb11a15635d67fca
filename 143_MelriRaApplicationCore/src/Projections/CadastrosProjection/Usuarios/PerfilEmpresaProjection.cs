/*
 * Maps a company profile pairing, IPerfilEmpresa, to PerfilEmpresaDto and back by delegating each
 * part to the projection of that part. The Sistema argument is passed only to the Perfil
 * projection. Going back, Morfar rebuilds Empresa and Perfil through their own Morfar methods,
 * then builds the entity with PerfilEmpresaFactory. MorfarCollection applies Morfar to each DTO in
 * a sequence.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios
{
    public static class PerfilEmpresaProjection
    {
        public static PerfilEmpresaDto ProjectedAsDto(this IPerfilEmpresa perfilEmpresa, Sistema sistema)
        {
            // Empresa, Perfil and Configuracao are each projected by their own ProjectedAsDto.
            // None of them is given to EntityProjection, unlike the simpler projections. A null
            // profile becomes a PerfilEmpresaDtoNull.
            return !perfilEmpresa.IsNull()
                ? new PerfilEmpresaDto()
                {
                    Empresa = perfilEmpresa.Empresa.ProjectedAsDto(),
                    Perfil = perfilEmpresa.Perfil.ProjectedAsDto(sistema),
                    Configuracao = perfilEmpresa.Configuracao.ProjectedAsDto()
                } : (PerfilEmpresaDto)new PerfilEmpresaDtoNull();
        }

        public static IEnumerable<PerfilEmpresaDto> ProjectedAsCollectionDto(this IEnumerable<IPerfilEmpresa> perfis, Sistema sistemas)
        {
            var enu = perfis.ToListEmptyWhenNull();
            return enu.Any()
                ? enu.Select(x => x.ProjectedAsDto(sistemas))
                : new List<PerfilEmpresaDtoNull>();
        }

        public static IPerfilEmpresa Morfar(this PerfilEmpresaDto perfilEmpresaDto)
        {
            // The factory receives only Empresa and Perfil, each rebuilt from its DTO. A
            // PerfilEmpresaDtoNull yields null.
            return !perfilEmpresaDto.Is<PerfilEmpresaDtoNull>()
                ? FluentFactory<PerfilEmpresaFactory>
                    .Init()
                    .SetarEmpresa(perfilEmpresaDto.Empresa.Morfar(false))
                    .SetarPerfil(perfilEmpresaDto.Perfil.Morfar())
                    .Criar()
                : null;
        }

        public static IEnumerable<IPerfilEmpresa> MorfarCollection(this IEnumerable<PerfilEmpresaDto> perfisEmpresaDto)
        {
            // Returns null when Is matches the sequence as IEnumerable<PerfilEmpresaDtoNull>, such
            // as the empty List<PerfilEmpresaDtoNull> from ProjectedAsCollectionDto. Otherwise
            // Morfar runs lazily on each enumeration.
            return !perfisEmpresaDto.Is<IEnumerable<PerfilEmpresaDtoNull>>()
                ? perfisEmpresaDto.Select(Morfar)
                : null;
        }
    }
}
