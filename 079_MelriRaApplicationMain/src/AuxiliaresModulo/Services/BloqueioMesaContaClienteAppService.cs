/*
 * Keeps per-empresa blocks on numbered tables or customer accounts and a history of every block
 * and unblock. Bloquear and Desbloquear both check their arguments and then look up the active
 * block for the caller's IdEmpresa, number and type. Bloquear refuses if one exists, and
 * Desbloquear refuses if none does. Each change makes two separate writes: the block record is
 * added or deleted first, then a history entry built from that same entity is added.
 * ObterRelatorio only reads those history entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class BloqueioMesaContaClienteAppService : IBloqueioMesaContaClienteAppService
    {
        /// <summary>
        /// Writes go through plain write repositories, while reads go through the empresa-scoped
        /// read repositories declared below.
        /// </summary>
        private readonly IRepositoryWrite<MesaContaClienteBloqueada> _mesaContaClienteBloqueadaRepositoryWrite;
        private readonly IRepositoryWrite<HistoricoBloqueioMesaContaCliente> _historicoBloqueioMesaContaClienteRepositoryWrite;

        private readonly IRepositoryEmpresaRead<MesaContaClienteBloqueada> _mesaContaClienteBloqueadaRepositoryRead;
        private readonly IRepositoryEmpresaRead<HistoricoBloqueioMesaContaCliente> _historicoBloqueioMesaContaClienteRepositoryRead;

        public BloqueioMesaContaClienteAppService(
            IRepositoryWrite<MesaContaClienteBloqueada> mesaContaClienteBloqueadaRepositoryWrite,
            IRepositoryEmpresaRead<MesaContaClienteBloqueada> mesaContaClienteBloqueadaRepositoryRead,
            IRepositoryWrite<HistoricoBloqueioMesaContaCliente> historicoBloqueioMesaContaClienteWrite,
            IRepositoryEmpresaRead<HistoricoBloqueioMesaContaCliente> historicoBloqueioMesaContaClienteRepositoryRead)
        {
            _mesaContaClienteBloqueadaRepositoryWrite = mesaContaClienteBloqueadaRepositoryWrite;
            _mesaContaClienteBloqueadaRepositoryRead = mesaContaClienteBloqueadaRepositoryRead;

            _historicoBloqueioMesaContaClienteRepositoryWrite = historicoBloqueioMesaContaClienteWrite;
            _historicoBloqueioMesaContaClienteRepositoryRead = historicoBloqueioMesaContaClienteRepositoryRead;
        }

        public void Bloquear(long numero, TipoMesaContaCliente tipo, IUsuarioIdentity usuarioIdentity)
        {
            // Guards shared with Desbloquear: numero must be above zero and tipo must not be
            // Nenhum, and each message names the argument that failed.
            AssertionConcern.AssertArgumentTrue(numero > 0, string.Format(Messages.exception_Invalido, "Número"));
            AssertionConcern.AssertArgumentTrue(tipo != TipoMesaContaCliente.Nenhum, string.Format(Messages.exception_Invalido, "Tipo Mesa/Conta Cliente"));

            // The lookup matches number and type together, so number 5 as a table and number 5 as
            // a customer account are separate blocks that do not collide.
            var presenteBloqueio = _mesaContaClienteBloqueadaRepositoryRead.FindOne(EntityEmpresaSpecification<MesaContaClienteBloqueada>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                .PorNumero(numero)
                .PorTipo(tipo));

            // A second block on the same number and type is rejected, and the message uses the
            // type's description text plus the number.
            if (HelperObject.IsNotNull(presenteBloqueio))
            {
                throw new Exception(string.Format("{0} #{1} já está bloqueada!", HelperEnum.RetornarDescricao(tipo), numero));
            }

            // The new block is created active and tied to the empresa parsed from the caller's
            // IdEmpresa, so the active-by-empresa lookups above will find it later.
            var mesaContaClienteBloqueada = MesaContaClienteBloqueada.Criar()
                .ComEmpresaReferencia(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))
                .ComAtivo(true)
                .ComNumero(numero)
                .ComTipo(tipo);

            _mesaContaClienteBloqueadaRepositoryWrite.Add(mesaContaClienteBloqueada);
            // The history entry is derived from the entity just added and records the caller's
            // user name. If the first Add throws, this line is not reached.
            _historicoBloqueioMesaContaClienteRepositoryWrite.Add(mesaContaClienteBloqueada.ObterHistoricoBloqueado(usuarioIdentity.NomeUsuario));
        }

        public void Desbloquear(long numero, TipoMesaContaCliente tipo, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentTrue(numero > 0, string.Format(Messages.exception_Invalido, "Número"));
            AssertionConcern.AssertArgumentTrue(tipo != TipoMesaContaCliente.Nenhum, string.Format(Messages.exception_Invalido, "Tipo Mesa/Conta Cliente"));

            var presenteBloqueio = _mesaContaClienteBloqueadaRepositoryRead.FindOne(EntityEmpresaSpecification<MesaContaClienteBloqueada>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                .PorNumero(numero)
                .PorTipo(tipo));

            // Unblocking a number and type that has no active block is rejected with a matching
            // message.
            if (HelperObject.IsNull(presenteBloqueio))
            {
                throw new Exception(string.Format("{0} #{1} não está bloqueada!", HelperEnum.RetornarDescricao(tipo), numero));
            }

            // The block record is deleted rather than deactivated. The history entry is then built
            // from the in-memory entity that was just deleted.
            _mesaContaClienteBloqueadaRepositoryWrite.Delete(presenteBloqueio);
            _historicoBloqueioMesaContaClienteRepositoryWrite.Add(presenteBloqueio
                .ObterHistoricoDesbloqueado(usuarioIdentity.NomeUsuario));
        }

        public async Task<IEnumerable<HistoricoBloqueioMesaContaDto>> ObterRelatorio(long numero, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<HistoricoBloqueioMesaContaCliente> specification = EntityEmpresaSpecification<HistoricoBloqueioMesaContaCliente>
                .AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // A numero of zero or less skips the number filter, so the report covers every number
            // in the caller's empresa.
            if (numero > 0)
            {
                specification = specification.PorNumero(numero);
            }

            // A null user name becomes an empty string and the type becomes its description text.
            // Rows sort by number and then by time: entries for 3 at 10:00 and 2 at 11:00 come out
            // with 2 first.
            var historico = (await _historicoBloqueioMesaContaClienteRepositoryRead.FindAsync(specification)).Select(x => new HistoricoBloqueioMesaContaDto
            {
                Numero = x.Numero,
                DataHora = x.DataHora,
                NomeUsuario = x.NomeUsuario.ToStringEmptyWhenNull(),
                Tipo = x.Tipo.RetornarDescricao(),
                Bloqueado = x.Bloqueado
            }).OrderBy(x => x.Numero).ThenBy(x => x.DataHora);

            // The ordered sequence is materialised into a list before it is returned.
            return historico.ToListEmptyWhenNull();
        }
    }
}
