using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        /// <summary>
        /// Every map load also deletes this company's expired bookings before anything is read, so
        /// the method has a side effect and is not read-only. The result merges open, reserved and
        /// blocked tables and is ordered by table account number.
        /// </summary>
        public async Task<IEnumerable<ItemMapaMesaMobileDto>> ObterItensMapaMesasMobile(string idEmpresa)
        {
            /* Aqui ele verifica todas as contas bloqueadas na empresa passada pelo parametro*/
            var bloqueadas = _mesaContaBloqueadaRepositoryRead.Find(EntityEmpresaSpecification<MesaContaClienteBloqueada>.AtivoPorEmpresa(idEmpresa));
            /*Aqui ele verifica se existe alguma reserva de mesa que já passou da data e hora que vai durar e deleta ela da collection*/
            await _reservaMesaRepositoryWrite.DeleteAsync(ReservaMesaSpecifications.PorDataHoraExpiradaAteDiaAnterior(EntityBaseEmpresaSpecification<ReservaMesa>.PorEmpresa(idEmpresa)));
            /*aqui verifica quanto tempo configurado que determinada mesa tem que ficar sem nenhum pedido ser lançado nela, para que ela seja verificada e passe para uma determinada situação*/
            var tempoNaoConsumo = ((Inteiro) _configuracaoRepositoryRead.Get(idEmpresa).Saida.TempoNaoConsumo).Valor;
            /*Aqui ele verifica agrupa todos os itens das contas em aberto pelo numero da mesa*/
            var listaAgrupadaItensMesasAbertas = (from i in await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), SituacaoMesaConta.Aberta))
                group i by i.NumeroMesaConta).Select(x => new
            {
                NumeroMesaConta = x.Key,
                ClienteNome = x.FirstOrDefault()?.PessoaNome.ToStringEmptyWhenNull(),
                ClienteReferencia = x.FirstOrDefault()?.PessoaReferencia.ToStringEmptyWhenDefault(),
                DataHoraAbertura = x.Min(z => z.DataHora),
                UltimoItem = x.Max(z => z.DataHora),
                ContaEmitida = x.All(z => z.ContaEmitida),
                Total = x.Where(z => !z.Cancelado).Sum(z => z.Total),
                NumeroMesa = x.LastOrDefault().NumeroMesa
            }).ToListEmptyWhenNull();

            /*Aqui ele recupera todas as reservas com data e hora de expiração válida*/
            var reservas = ReservaMesaProjection.ProjectedAsCollectionMobileDto(_reservaMesaRepositoryRead.Find(ReservaMesaSpecifications.PorDataHoraExpiracaoValida(EntityBaseEmpresaSpecification<ReservaMesa>.PorEmpresa(idEmpresa)))).ToListEmptyWhenNull();
            /*Aqui ele aplica as mesas abertas no mapa, e verifica se naquela determinada mesa possui alguma reserva,
             a mesa receber uma determinada situação, verifica se contas daquela mesa forem emitidas ela passa a ter a situação diferente se a mesma estive bloqueada, passa a ter situação diferente, 
             ele verifica se existe essa mesa na collection de bloqueadas*/
            var mesasAbertas = (from x in listaAgrupadaItensMesasAbertas
                select new ItemMapaMesaMobileDto
                {
                    // Status precedence is blocked, then bill issued, then idle, then open. Idle
                    // applies only when the configured minutes are above zero. For example, a last
                    // item at 12:00 with 30 minutes configured reads as NaoConsumo from 12:31 on.
                    NumeroMesaConta = x.NumeroMesaConta,
                    NomeCliente = x.ClienteNome,
                    PessoaReferencia = x.ClienteReferencia,
                    ReservasMesa = (reservas.Where(i => i.NumeroMesa.Equals(x.NumeroMesaConta)).OrderBy(i => i.DataHora)).ToListEmptyWhenNull(),
                    Situacao = !bloqueadas.Any(a=>a.Numero.Equals(x.NumeroMesaConta)) ?  !x.ContaEmitida ? tempoNaoConsumo > 0 && x.UltimoItem.AddMinutes(tempoNaoConsumo) < DateTime.Now ? SituacaoMesaConta.NaoConsumo.ToString() : SituacaoMesaConta.Aberta.ToString() : SituacaoMesaConta.Emitida.ToString() : SituacaoMesaConta.Bloqueada.ToString(),
                    Total = x.Total,
                    DataHoraAbertura = x.DataHoraAbertura.ToString("dd/MM/yyyy HH:mm"),
                    NumeroMesa = x.NumeroMesa
                }).ToListEmptyWhenNull();
            /*Aqui ele agrupa as mesas por numero e traz todas que tem reservas, que não tem nenhuma conta em aberto no momento.*/
            var mesasReservadas = (from r in reservas.Where(x => !x.NumeroMesa.In(mesasAbertas.Select(a => a.NumeroMesaConta).ToArray())).GroupBy(x => x.NumeroMesa)
                select new ItemMapaMesaMobileDto
                {
                    // Only tables with no open account get a reserved entry. An open table instead
                    // carries its bookings inside its own entry, so no table number appears twice
                    // from these two lists.
                    NumeroMesaConta = r.Key,
                    ReservasMesa = r.Where(x => x.NumeroMesa.Equals(r.Key)).OrderBy(x => x.DataHora).ToListEmptyWhenNull(),
                    Situacao = SituacaoMesaConta.Reservada.ToString()
                }).ToListEmptyWhenNull();
            /*Aqui ele verifica se possui alguma mesa que não está na lista de mesas abertas que esteja bloqueada, então ele adiciona no total de mapa de mesas que tem que ser retornadas para tela*/
            var mesasBloqueadas = (from r in bloqueadas.Where(x=>!x.Numero.In(mesasAbertas.Select(a => a.NumeroMesaConta).ToArray()))
                group r by r.Numero
                into r
                select new ItemMapaMesaMobileDto
                {
                    // A blocked table that already has an open account is left out here, because
                    // its open entry already shows Bloqueada. Grouping by number yields one entry
                    // per blocked table even when several block records exist.
                    NumeroMesaConta = r.Key,
                    Situacao = SituacaoMesaConta.Bloqueada.ToString()
                }).ToListEmptyWhenNull();
            /*Aqui ele une os 3 resultados: as mesas abertas, as mesas reservadas e as mesas que estão bloqueadas*/
            return (mesasAbertas.Union(mesasReservadas).Union(mesasBloqueadas).OrderBy(x => x.NumeroMesaConta)).ToListEmptyWhenNull();
        }

        public async Task ExcluirReserva(ReservaMesaDto reserva, string idEmpresa)
        {
            // The booking is rebuilt from the DTO together with the company id, and that rebuilt
            // entity is what gets deleted.
            await _reservaMesaRepositoryWrite.DeleteAsync(ReservaMesaProjection.Morfar(reserva, idEmpresa));
        }
        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(long numeroMesaConta, string idEmpresa)
        {
            // This path also marks the table's items as issued, through the shared method below.
            return RestauranteProjection.ProjectedAsCollectionDto(await ObterItensParaImprimirConferenciaMesa(numeroMesaConta, idEmpresa));
        }

        /// <summary>
        /// Printing a check marks the table's open items as issued, which changes that table's
        /// status on the map to Emitida once every item is issued.
        /// </summary>
        public async Task<IEnumerable<ItemMesaConta>> ObterItensParaImprimirConferenciaMesa(long numeroMesaConta, string idEmpresa)
        {
            // Only items still in the open status for this table and company are taken. With none,
            // the list is empty and the update receives an empty sequence.
            var listaItens =  (await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numeroMesaConta), SituacaoMesaConta.Aberta))).ToListEmptyWhenNull();
            // SetarContaEmitida runs inside a lazy Select, so items are marked only while
            // UpdateAsync enumerates them. The caller gets the list as it was read.
            await _itemMesaContaRepositoryWrite.UpdateAsync(listaItens.Select(x => x.SetarContaEmitida()));
            return listaItens;
        }
    }
}
