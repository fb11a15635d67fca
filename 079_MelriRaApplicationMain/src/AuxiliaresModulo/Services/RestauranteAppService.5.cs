/*
 * Builds restaurant data for tables and customer accounts: a header block for a printed check, the
 * next ticket number, and the table map. The map method first deletes old reservations. It then
 * groups the company's open items into one entry per table or account and gives each entry a
 * status. Finally it merges those entries with reserved and blocked tables into a single list
 * ordered by table number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        /// <summary>
        /// Appends two lines to impresso: a label naming a table or a customer account, chosen by
        /// habilitadoMesa, then a separator of caracteres dashes (caracteres 5 gives "-----").
        /// </summary>
        private static void AdicionarTituloImpressoConferencia(int caracteres, long numeroMesaConta, ICollection<string> impresso, bool habilitadoMesa)
        {
            var tipo = habilitadoMesa ? "MESA" : "CONTA DE CLIENTE";
            impresso.Add($"REFERENTE A {tipo} {numeroMesaConta}");
            impresso.Add("".PadRight(caracteres, '-'));
        }

        public int ObterProximaSenha(IUsuarioIdentity usuarioIdentity)
        {
            // The counter hands out the next value for the user's company, and that value is
            // returned even if recording the ticket below fails.
            var valorSenha = _contadorSenhaRepositoryWrite.Proximo(usuarioIdentity.IdEmpresa);

            // Any exception from Adicionar is caught and discarded, so the caller always receives
            // the number.
            try
            {
                _senhaAppService.Adicionar(new Dto.Movimentacoes.SenhaDto { Valor = valorSenha.ToStringOrEmpty() }, false, usuarioIdentity);
            }
            catch (Exception)
            {
            }
            return valorSenha;
        }

        public async Task<IEnumerable<ItemMapaMesaDto>> ObterItensMapaMesas(string idEmpresa)
        {
            var bloqueadas = _mesaContaBloqueadaRepositoryRead.Find(EntityEmpresaSpecification<MesaContaClienteBloqueada>.AtivoPorEmpresa(idEmpresa));

            // Old reservations are deleted before the valid ones are read further down, so they do
            // not reach the map.
            await _reservaMesaRepositoryWrite.DeleteAsync(ReservaMesaSpecifications.PorDataHoraExpiradaAteDiaAnterior(EntityBaseEmpresaSpecification<ReservaMesa>.PorEmpresa(idEmpresa)));

            // The setting is cast to Inteiro and read as a number of minutes; a value of zero or
            // less turns off the no-consumption status.
            var tempoNaoConsumo = ((Inteiro)_configuracaoRepositoryRead.Get(idEmpresa).Saida.TempoNaoConsumo).Valor;
            var itensMesaContas = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), SituacaoMesaConta.Aberta));
            // Items are grouped by the whole key, so one table number with a different title or
            // delivery flag gives separate entries. ContaEmitida is true only when every item is
            // emitted, and Total skips cancelled items.
            var itensMesaCollection = itensMesaContas.GroupBy(i => new
            {
                i.NumeroMesaConta,
                i.NumeroMesa,
                i.TituloAutoAtendimento,
                i.Delivery
            }).Select(x => new
            {
                x.Key.NumeroMesaConta,
                NumeroMesaMobile = x.Key.NumeroMesa,
                x.Key.TituloAutoAtendimento,
                UltimoItem = x.Max(z => z.DataHora),
                DataHoraAbertura = x.Min(z => z.DataHora),
                ContaEmitida = x.All(z => z.ContaEmitida),
                Total = x.Where(z => !z.Cancelado).Sum(z => z.Total),
                IsDelivery = x.Key.Delivery
            }).ToListEmptyWhenNull();

            var reservas = ReservaMesaProjection.ProjectedAsCollectionDto(_reservaMesaRepositoryRead.Find(ReservaMesaSpecifications.PorDataHoraExpiracaoValida(EntityBaseEmpresaSpecification<ReservaMesa>.PorEmpresa(idEmpresa)))).ToListEmptyWhenNull();

            // Status precedence is blocked, then emitted, then no-consumption, then open. Example:
            // with 30 minutes set and a last item at 12:00, a check at 12:40 marks the table
            // NaoConsumo.
            var mesasAbertas = itensMesaCollection.Select(x => new ItemMapaMesaDto
            {
                NumeroMesa = x.NumeroMesaConta,
                NumeroMesaMobile = x.NumeroMesaMobile,
                TituloAutoAtendimento = x.TituloAutoAtendimento.ToStringEmptyWhenNull(),
                ReservasMesa = reservas.Where(i => i.NumeroMesa.Equals(x.NumeroMesaConta)).OrderBy(i => i.DataHora).ToListEmptyWhenNull(),
                Situacao = bloqueadas.Any(a => a.Numero == x.NumeroMesaConta) ? SituacaoMesaConta.Bloqueada : !x.ContaEmitida ? tempoNaoConsumo > 0 && x.UltimoItem.AddMinutes((double)tempoNaoConsumo) < DateTime.Now ? SituacaoMesaConta.NaoConsumo : SituacaoMesaConta.Aberta : SituacaoMesaConta.Emitida,
                Total = x.Total,
                DataHoraAbertura = x.DataHoraAbertura,
                IsDelivery = x.IsDelivery,
            }).ToListEmptyWhenNull();


            // Each reserved table number gets one Reservada entry with its reservations sorted by
            // time, whether or not that table also has open items.
            var reservadas = reservas.GroupBy(x => x.NumeroMesa).Select(r => new ItemMapaMesaDto
            {
                NumeroMesa = r.Key,
                ReservasMesa = reservas.Where(x => x.NumeroMesa.Equals(r.Key)).OrderBy(x => x.DataHora).ToListEmptyWhenNull(),
                Situacao = SituacaoMesaConta.Reservada,
            }).ToListEmptyWhenNull();

            // Blocked numbers that already have open items are left out here, because those
            // entries were already marked Bloqueada above.
            var bloqueados = bloqueadas.Where(x => !x.Numero.In(mesasAbertas.Select(a => a.NumeroMesa).ToArray()))
                .GroupBy(x => x.Numero)
                .Select(r => new ItemMapaMesaDto
                {
                    NumeroMesa = r.Key,
                    Situacao = SituacaoMesaConta.Bloqueada,
                })
                .ToListEmptyWhenNull();

            // Union removes duplicates using the DTO's default equality, and the merged list is
            // then ordered by table number.
            var result = mesasAbertas.Union(reservadas).Union(bloqueados).OrderBy(x => x.NumeroMesa).ToListEmptyWhenNull();
            return result;
        }
    }
}
