/*
 * Handles delivery-person records tied to order numbers and resets table-account credits, as part
 * of the restaurant application service. Queries go through the read repositories and changes
 * through the write repositories, with every lookup filtered by company.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        /// <summary>
        /// Only the order number of the given entregador is used to find its records. Every match
        /// for that company is deleted, one awaited call at a time. If nothing matches, nothing
        /// changes.
        /// </summary>
        public async Task RemoverEntregador( string idEmpresa, EntregadorDto entregador )
        {
            var entregadoresSalvos = await _itemMesaContaEntregadorRepositoryRead.FindAsync( ItemMesaContaEntregadorSpecification.PorEmpresa(
                ItemMesaContaEntregadorSpecification.PorNumeroMesaContaPedirMenu( new List<long>{ entregador.NumeroMesaContaPedirMenu } ),
                idEmpresa ) );

            foreach ( var entregadorExcluir in entregadoresSalvos )
            {
                await _itemMesaContaEntregadorRepositoryWrite.DeleteAsync( entregadorExcluir );
            }
        }

        public async Task<EntregadorDto> ObterDadosEntregador( IEnumerable<long> numerosMesaContaPedirMenu, IUsuarioIdentity usuarioIdentity )
        {
            var entregadores = await _itemMesaContaEntregadorRepositoryRead.FindAsync( ItemMesaContaEntregadorSpecification.PorEmpresa(
                ItemMesaContaEntregadorSpecification.PorNumeroMesaContaPedirMenu( numerosMesaContaPedirMenu ),
                usuarioIdentity.IdEmpresa ) );

            // When several records match, the one with the highest Id supplies all three fields.
            // For example, Ids 4 and 9 yield the data of 9. Null document or name become empty
            // strings.
            if ( entregadores.Any() )
                return new EntregadorDto
                {
                    NumeroMesaContaPedirMenu = entregadores.OrderBy(x=> x.Id).LastOrDefault().NumeroMesaContaPedirMenu,
                    Documento = entregadores.OrderBy( x=> x.Id ).LastOrDefault().Documento.ToStringEmptyWhenNull(),
                    Nome = entregadores.OrderBy( x => x.Id ).LastOrDefault().Nome.ToStringEmptyWhenNull()
                }
                ;

            // Callers get null rather than an empty DTO when no record exists.
            return null;
        }

        public void SetarMesaContaCreditoParaNaoUtilizado(string idMesaContaCredito )
        {
            var mesaContaCredito = _mesaContaCreditoRepositoryRead.GetById( HelperObjectId.TryParseReferencia( idMesaContaCredito ) );
            // The credit is marked as not used in memory first. The following Update then saves
            // that state.
            mesaContaCredito.SetarCreditoNaoUtilizado();
            _mesaContaCreditoRepositoryWrite.Update( mesaContaCredito );
        }
    }
}
