/*
 * Describes one salesperson together with the clients to link to them and the clients to unlink,
 * with no stored identity of its own. Null client sequences become empty lists before any check
 * runs. The seller must be present and have a non-null Vendedor value, at least one list must
 * contain someone, and no Id may appear more than once across both lists combined.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesVendedorCliente
{
    public class RelacaoVendedorCliente
    {
        public RelacaoVendedorCliente(Fisica vendedor, IEnumerable<Pessoa> clientes, IEnumerable<Pessoa> clientesRemover)
        {
            // Converting before validation lets a caller pass null for one side and still pass the
            // non-empty check through the other list.
            var clientesLista = HelperIEnumerable.ToListEmptyWhenNull(clientes);
            var clientesRemoverLista = HelperIEnumerable.ToListEmptyWhenNull(clientesRemover);

            AssertionConcern.AssertArgumentNotNull(vendedor, string.Format(Messages.exception_NaoPodeSerNulo, nameof(vendedor), GetType().Name));
            // Both null checks report the same parameter name, so the message does not say which
            // of the two failed.
            AssertionConcern.AssertArgumentNotNull(vendedor.Vendedor, string.Format(Messages.exception_NaoPodeSerNulo, nameof(vendedor), GetType().Name));

            // For example, clientes with one person and clientesRemover null passes, while both
            // null or empty throws.
            AssertionConcern.AssertArgumentTrue(clientesLista.Any() || clientesRemoverLista.Any(), string.Format(Messages.exception_Invalido, nameof(clientes), GetType().Name));
            // The two lists are grouped together, so one Id listed both to add and to remove is
            // rejected, as is an Id repeated within a single list.
            AssertionConcern.AssertArgumentFalse(clientesLista.Concat(clientesRemoverLista).GroupBy(x => x.Id).Any(x => x.Count() > 1), string.Format(Messages.exception_Invalido, nameof(clientes), GetType().Name));

            Vendedor = vendedor;
            Clientes = clientesLista;
            ClientesRemover = clientesRemoverLista;
        }

        public RelacaoVendedorCliente()
        {
        }

        public virtual Fisica Vendedor { get; protected set; }
        public virtual IEnumerable<Pessoa> Clientes { get; protected set; }
        public virtual IEnumerable<Pessoa> ClientesRemover { get; protected set; }
    }
}
