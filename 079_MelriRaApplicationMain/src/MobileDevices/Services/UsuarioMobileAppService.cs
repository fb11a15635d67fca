/*
 * Returns one page of users for mobile clients: it chains three UsuarioSpecifications filters onto
 * an all-users predicate, reads that page through the read repository, and projects the rows into
 * UsuarioMobileDto2 items inside an ApiData wrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class UsuarioMobileAppService : IUsuarioMobileAppService
    {
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;

        public UsuarioMobileAppService(IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
        }


        public async Task<ApiData<IEnumerable<UsuarioMobileDto2>>> Obter(short pagina, int tamanho)
        {
            var result = new ApiData<IEnumerable<UsuarioMobileDto2>>();

            try
            {
                // Each specification call takes the predicate built so far and returns the one
                // used next, so the query gets all three filters.
                var predicate = UsuarioSpecifications.ExcetoUsuarioRevenda(EntitySpecification<UsuarioBase>.All());
                predicate = UsuarioSpecifications.ExcetoUsuarioSuporte(predicate);
                predicate = UsuarioSpecifications.ExcetoUsuarioPedirMenu(predicate);


                // pagina and tamanho go to the repository unchecked.
                var listaUsuario = await _usuarioRepositoryRead.Find(predicate, string.Empty, pagina, tamanho);

                result.Data = UsuarioMobileProjection.ProjectedAsCollectionMobileDto(listaUsuario.Lista);
            }
            catch (System.Exception ex)
            {
                // Any failure is caught and only its message is returned, leaving Data unset here.
                result.Exception = ex.Message;
            }

            return result;
        }

    }
}
