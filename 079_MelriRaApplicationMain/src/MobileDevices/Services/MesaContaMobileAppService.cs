/*
 * Builds the mobile view of one open table account: its open items for the user's company,
 * enriched with their printers and waiters, plus the account's unused credits. Items are loaded
 * first because the printer and waiter lookups are driven by the ids they reference. Both result
 * sets are projected to mobile DTOs and combined into a single MesaContaMobileDto inside ApiData,
 * and any exception is reported as its message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class MesaContaMobileAppService : IMesaContaMobileAppService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IRepositoryRead<ItemMesaConta> _itemMesaContaRepositoryRead;
        private readonly IRepositoryRead<MesaContaCredito> _mesaContaCreditoRepositoryRead;


        public MesaContaMobileAppService(IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryRead<Impressora> impressoraRepositoryRead, IRepositoryRead<ItemMesaConta> itemMesaContaRepositoryRead, IRepositoryRead<MesaContaCredito> mesaContaCreditoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
            _itemMesaContaRepositoryRead = itemMesaContaRepositoryRead;
            _mesaContaCreditoRepositoryRead = mesaContaCreditoRepositoryRead;
        }

        public async Task<ApiData<MesaContaMobileDto>> Obter(long numeroMesaConta, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<MesaContaMobileDto>();
            try
            {
                // The specifications nest from the inside out: company filter, then account
                // number, then open situation, so all three conditions apply together. This is the
                // only awaited query.
                var itemMesaContas = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(usuarioIdentity.IdEmpresa), numeroMesaConta), SituacaoMesaConta.Aberto));

                // Distinct removes repeated ids before the lookup; for example, five items sent to
                // the same printer produce one id in the GetIn list.
                var impressoras = _impressoraRepositoryRead.GetIn(x => x.Id, (itemMesaContas.Select(x => x.ImpressoraReferencia)).Distinct());
                var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, (itemMesaContas.Select(x => x.GarcomReferencia)).Distinct());

                var pessoaMobiles = RestauranteProjection.ProjectedAsCollectionMobileDto(itemMesaContas, impressoras, pessoas);

                // This query combines the account-number and unused-credit filters and runs
                // separately from the item query.
                var listaMesaContaCredito = _mesaContaCreditoRepositoryRead.Find(MesaContaCreditoSpecification.PorCreditoNaoUtilizado(MesaContaCreditoSpecification.PorNumeroMesaConta(numeroMesaConta)));

                var mesaContaCreditoMobiles = MesaContaCreditoProjection.ProjectedAsMobileCollectionDto(listaMesaContaCredito);

                // The DTO is only assigned after every query and projection has succeeded, so on
                // failure Data is left untouched and only Exception is set.
                var mesaContaMobile = new MesaContaMobileDto()
                {
                    Itens = pessoaMobiles.ToListEmptyWhenNull(),
                    ItensMesaContaCredito = mesaContaCreditoMobiles.ToListEmptyWhenNull()
                };
                result.Data = mesaContaMobile;
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }

            return result;
        }
    }
}
