/*
 * Returns one page of kits for the caller's company as mobile DTOs, optionally limited to records
 * whose version is above a timestamp. The repository query is scoped by the company id taken from
 * the user identity. Errors come back as the ApiData Exception message rather than being thrown.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class KitMobileAppService : IKitMobileAppService
    {
        private readonly IKitRepositoryRead _kitRepositoryRead;

        public KitMobileAppService(IKitRepositoryRead kitRepositoryRead)
        {
            _kitRepositoryRead = kitRepositoryRead;
        }

        public async Task<ApiData<System.Collections.Generic.IEnumerable<KitMobileDto>>> Obter(short pagina, int registros, TimeSpan lastTs, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<System.Collections.Generic.IEnumerable<KitMobileDto>>();

            try
            {
                // Unlike the subgroup sync, the full list starts from All, so no Ativo filter is
                // applied here.
                ISpecification<Kit> specification = EntitySpecification<Kit>.All();
                // A zero or negative lastTs keeps the full list.
                if (lastTs > TimeSpan.Zero)
                {
                    specification = EntitySpecification<Kit>.VersaoMaiorQue(lastTs);
                }

                // usuarioIdentity is read inside the try, so a null identity ends up as an
                // exception message in the result rather than escaping to the caller.
                var pageResult =
                    await
                        _kitRepositoryRead.Find(specification, string.Empty, usuarioIdentity.IdEmpresa, pagina, registros, SortType.Ascending,
                            default(Expression<Func<Kit, object>>));
               
                result.Data = KitMobileProjection.ProjectedAsCollectionMobileDto(pageResult.Lista); 
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }

            return result;
        }
    }
}
