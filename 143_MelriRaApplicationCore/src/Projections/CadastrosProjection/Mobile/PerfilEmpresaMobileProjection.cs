/*
 * Turns a company profile and a Sistema into flat mobile DTOs, one at a time or for a whole
 * collection. The single projection nests projected company, profile and Sistema DTOs and also
 * copies a few company and Sistema fields directly for easy reading on the device.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class PerfilEmpresaMobileProjection
    {
        /// <summary>
        /// A null profile yields an empty DTO rather than null. Otherwise the company is projected
        /// using the profile's Configuracao, and text fields go through ToStringEmptyWhenNull.
        /// </summary>
        public static PerfilEmpresaMobileDto ProjectedAsMobileDto(this IPerfilEmpresa perfilEmpresa, Sistema sistema)
        {
            if (!perfilEmpresa.IsNull())
                return new PerfilEmpresaMobileDto
                       {
                           Empresa = perfilEmpresa.Empresa.ProjectedAsMobileDto(perfilEmpresa.Configuracao),
                           Perfil = perfilEmpresa.Perfil.ProjectedAsMobileDto(),
                           Sistema = sistema.ProjectedAsMobileDto(),
                           EmpresaReferencia = perfilEmpresa.Empresa.Id.ToStringEmptyWhenDefault(),
                           EmpresaNome = perfilEmpresa.Empresa.Nome.ToStringEmptyWhenNull(),
                           EmpresaCnpjFormatado = perfilEmpresa.Empresa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                           SistemaCodigo = sistema.Codigo,
                           Ativo = perfilEmpresa.Empresa.Ativo
                       };

            // Reached only when perfilEmpresa is null, so callers always receive an instance.
            return new PerfilEmpresaMobileDto();
        }

        /// <summary>
        /// The same Sistema is applied to every profile. The returned sequence is a lazy LINQ
        /// Select, so each enumeration projects the profiles again.
        /// </summary>
        public static IEnumerable<PerfilEmpresaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<IPerfilEmpresa> perfis, Sistema sistemas)
        {
            var empresas = perfis.ToListEmptyWhenNull();
            // ToListEmptyWhenNull has already turned a null input into a list, so an empty or null
            // input falls through to the fresh empty list below.
            if (empresas.Any())
                return empresas.Select(perfilEmpresa => perfilEmpresa.ProjectedAsMobileDto(sistemas));

            var collect = new List<PerfilEmpresaMobileDto>();
            return collect;
        }
    }
}
