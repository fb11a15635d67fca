/*
 * Reads and transfers open table/account items for a company. Obter and ObterMobile reject a
 * blocked number first, then load the open items for that number, and look up a current
 * reservation only when no items are open. The mobile variants also load the printers and people
 * the items reference, which the mobile projection needs. Both transfer methods share
 * TransferirItens, which logs an occurrence per item, renumbers the items, writes PAF-ECF records,
 * reloads the destination's open items and, when every item moves, carries unused credits along.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        /// <summary>
        /// An account with open items returns without Reserva, so a reservation only shows up for
        /// an idle number.
        /// </summary>
        public async Task<MesaContaDto> Obter(long numero, string idEmpresa)
        {
            // Throws before any read, so a blocked number surfaces as an exception rather than an
            // empty result.
            VerificarMesaContaBloqueada(numero, idEmpresa);
            var itensMesaConta = await ObterItensMesaConta(numero, idEmpresa);
            if (itensMesaConta.Any())
                return new MesaContaDto() { Itens = itensMesaConta };

            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
            // Reservations are matched by company, number and expiration, using the configured
            // TempoIntervaloReserva; Saida is read directly from the configuration, so a company
            // without configuration fails here.
            var reservaMesa = _reservaMesaRepositoryRead.Find(ReservaMesaSpecifications.PorDataHoraExpiracao(ReservaMesaSpecifications.PorNumero(EntityBaseEmpresaSpecification<ReservaMesa>.PorEmpresa(idEmpresa), numero), configuracao.Saida.TempoIntervaloReserva.Valor));

            return new MesaContaDto()
            {
                Itens = itensMesaConta,
                Reserva = reservaMesa.ToListEmptyWhenNull().FirstOrDefault().ProjectedAsDto()
            };
        }

        /// <summary>
        /// Only items in the Aberta situation count, so closed items under the same number are
        /// ignored; Obter relies on this to choose between items and reservation.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaConta(long numero, string idEmpresa)
        {
            var itensMesaConta = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numero), SituacaoMesaConta.Aberta));
            return itensMesaConta.ProjectedAsCollectionDto();
        }

        /// <summary>
        /// The company filter is combined with the ids, so ids belonging to another company return
        /// nothing.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaContaPorId(string idEmpresa, IEnumerable<string> ids)
        {
            var itensMesaConta = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorId(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), ids));
            return itensMesaConta.ProjectedAsCollectionDto();
        }

        /// <summary>
        /// isAutoatendimento arrives as text; bool.TryParse leaves false on null or unparsable
        /// input, so anything but "true" (any case) is treated as not self-service.
        /// </summary>
        public async Task<MesaContaMobileDto> ObterMobile(long numero, string idEmpresa, string isAutoatendimento)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            //Quando não vier do autoatendimento, verifica se o número informado está dentro do limite
            bool isAutoatendimentoReferencia;
            bool.TryParse(isAutoatendimento, out isAutoatendimentoReferencia);
            // A limit of zero or less turns the check off. With a limit of 30, number 31 throws
            // and 30 passes; self-service requests skip the check entirely.
            if (!isAutoatendimentoReferencia && configuracao.Saida.NumeroMaximoMesasContasCliente.Valor > 0 && (numero > configuracao.Saida.NumeroMaximoMesasContasCliente.Valor))
            {
                throw new Exception("Número informado fora do limite estabelecido.");
            }

            // The limit check runs before the block check, which decides which message a number
            // that is both out of range and blocked receives.
            VerificarMesaContaBloqueada(numero, idEmpresa);
            var itensMesaConta = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numero), SituacaoMesaConta.Aberta));

            // References are made distinct so each printer and person is fetched once; both
            // lookups run even when there are no items.
            var referenciasImpressoras = itensMesaConta.Select(x => x.ImpressoraReferencia).Distinct();
            var impressoras = _impressoraRepositoryRead.GetIn(x => x.Id, referenciasImpressoras);
            var referenciasPessoas = itensMesaConta.Select(x => x.GarcomReferencia).Distinct();
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, referenciasPessoas);

            if (itensMesaConta.Any())
                return new MesaContaMobileDto()
                {
                    Itens = itensMesaConta.ProjectedAsCollectionMobileDto(impressoras, pessoas),
                };

            var reservaMesa = _reservaMesaRepositoryRead.Find(ReservaMesaSpecifications.PorDataHoraExpiracao(ReservaMesaSpecifications.PorNumero(EntityBaseEmpresaSpecification<ReservaMesa>.PorEmpresa(idEmpresa), numero), configuracao.Saida.TempoIntervaloReserva.Valor));

            return new MesaContaMobileDto()
            {
                Itens = itensMesaConta.ProjectedAsCollectionMobileDto(impressoras, pessoas),
                Reserva = reservaMesa.ToListEmptyWhenNull().FirstOrDefault().ProjectedAsMobileDto()
            };
        }

        /// <summary>
        /// Only active block entries for the company count; the message is built from the
        /// description of the entry's Tipo.
        /// </summary>
        private void VerificarMesaContaBloqueada(long numero, string idEmpresa)
        {
            var mesaContaBloqueada = _mesaContaBloqueadaRepositoryRead.FindOne(MesaContaClienteBloqueadaSpecifications.PorNumero(EntityEmpresaSpecification<MesaContaClienteBloqueada>.AtivoPorEmpresa(idEmpresa), numero));
            if (HelperObject.IsNotNull(mesaContaBloqueada))
            {
                throw new Exception(string.Format("{0} bloqueada!", HelperEnum.RetornarDescricao(mesaContaBloqueada.Tipo)));
            }
        }

        public async Task<IEnumerable<ItemMesaContaDto>> TransferirItensMesaConta(IEnumerable<ItemMesaContaDto> itens, long mesaContaDestino, bool transferirTodosItens, int numeroMesa, string idEmpresa, string nomeUsuario)
        {
            var itensMesaConta = await TransferirItens(itens, mesaContaDestino, transferirTodosItens, numeroMesa, idEmpresa, nomeUsuario);
            return itensMesaConta.ProjectedAsCollectionDto();
        }

        public async Task<IEnumerable<ItemMesaContaMobileDto>> TransferirItensMesaContaMobile(IEnumerable<ItemMesaContaDto> itens, long mesaContaDestino, bool transferirTodosItens, int numeroMesa, string idEmpresa, string nomeUsuario)
        {
            var itensMesaConta = await TransferirItens(itens, mesaContaDestino, transferirTodosItens, numeroMesa, idEmpresa, nomeUsuario);
            // References come from the input items, not from the reloaded destination items, so
            // printers or people used only by items already at the destination are not in these
            // lists.
            var referenciasImpressoras = itens.Select(x => HelperObjectId.TryParseReferencia(x.ImpressoraReferencia)).Distinct();
            var impressoras = _impressoraRepositoryRead.GetIn(x => x.Id, referenciasImpressoras);
            var referenciasPessoas = itens.Select(x => HelperObjectId.TryParseReferencia(x.GarcomReferencia)).Distinct();
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, referenciasPessoas);

            return itensMesaConta.ProjectedAsCollectionMobileDto(impressoras, pessoas);
        }

        private async Task<IEnumerable<ItemMesaConta>> TransferirItens(IEnumerable<ItemMesaContaDto> itens, long mesaContaDestino, bool transferirTodosItens, int numeroMesa, string idEmpresa, string nomeUsuario)
        {
            // Entities are built from the incoming DTOs for this company, so the stored state is
            // whatever the caller sent.
            var itensParaAtualizar = RestauranteProjection.MorfarCollection(itens, idEmpresa).ToListEmptyWhenNull();

            var itensAtualizados = itensParaAtualizar
                             .Select(item =>
                             {
                                 // The occurrence is recorded with the item's current
                                 // NumeroMesaConta before renumbering; swapping the two steps
                                 // would log the destination as the origin. This side effect runs
                                 // only when the Select is enumerated.
                                 AdicionarOcorrencia(idEmpresa, item.Id, item.NumeroMesaConta, mesaContaDestino, nomeUsuario);
                                 return item.AtualizarNumeroMesaConta(mesaContaDestino).AtualizarNumeroMesa(numeroMesa);
                             })
                             .ToListEmptyWhenNull();

            // The PAF-ECF records are written from the same updated list, after the item update.
            await _itemMesaContaRepositoryWrite.UpdateAsync(itensAtualizados);
            await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itensAtualizados);

            // The result holds every open item at the destination, including items that were there
            // before the transfer.
            var itensMesaConta = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), mesaContaDestino), SituacaoMesaConta.Aberta));

            if (transferirTodosItens)
            {
                // Origin numbers are taken from the input items, duplicates included.
                await TransferirMesaContaCredito(itens.Select(x => x.NumeroMesaConta), mesaContaDestino, idEmpresa);
            }

            return itensMesaConta;
        }

        /// <summary>
        /// The origin number is the item's account number at the moment of transfer; the timestamp
        /// is local time from DateTime.Now.
        /// </summary>
        private void AdicionarOcorrencia(string idEmpresa, ObjectId itemMesaContaReferencia, long numeroMesa, long mesaContaDestino, string nomeUsuario)
        {
            var itemMesaContaOcorrencia = new ItemMesaContaOcorrencia(
                HelperObjectId.TryParseReferencia(idEmpresa),
                itemMesaContaReferencia,
                TipoOcorrencia.Transferencia,
                numeroMesa,
                mesaContaDestino,
                DateTime.Now,
                nomeUsuario);

            // Each occurrence is added on its own, apart from the batched item update.
            _itemMesaContaOcorrenciaRepositoryWrite.Add(itemMesaContaOcorrencia);
        }

        private async Task TransferirMesaContaCredito(IEnumerable<long> numerosMesasContas, long numeroMesaContaDestino, string idEmpresa)
        {
            // Only credits not yet used, belonging to the origin numbers, are moved.
            var mesaContaCredito = await _mesaContaCreditoRepositoryRead.FindAsync(MesaContaCreditoSpecification.PorCreditoNaoUtilizado(MesaContaCreditoSpecification.PorNumerosMesaConta(EntityBaseEmpresaSpecification<MesaContaCredito>.PorEmpresa(idEmpresa), numerosMesasContas)));

            foreach (var mesaContaCred in mesaContaCredito)
            {
                mesaContaCred.Transferir(numeroMesaContaDestino);
            }

            // Update is called even when no credits were found.
            _mesaContaCreditoRepositoryWrite.Update(mesaContaCredito);
        }
    }
}
