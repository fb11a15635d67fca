/*
 * Builds a seller-client relation step by step, keeping the seller and two growing lists of
 * clients until the relation is created. Each add call appends to the current lists instead of
 * replacing them. Validation is left entirely to the relation's constructor, which runs when Criar
 * is called.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesVendedorCliente
{
    public class RelacaoVendedorClienteFactory
    {
        public RelacaoVendedorClienteFactory()
        {
            // Both lists start empty, so calling Criar without adding any clients fails the
            // constructor's non-empty check rather than passing null.
            _clientes = new List<Pessoa>();
            _clientesRemover = new List<Pessoa>();
        }

        public virtual RelacaoVendedorClienteFactory AdicionarClientesRemover(IEnumerable<Pessoa> clientesLista)
        {
            // A null sequence is ignored and the chain continues unchanged.
            if (HelperObject.IsNull(clientesLista))
                return this;

            _clientesRemover.AddRange(clientesLista);
            return this;
        }

        public virtual RelacaoVendedorClienteFactory AdicionarClientes(IEnumerable<Pessoa> clientesLista)
        {
            if (HelperObject.IsNull(clientesLista))
                return this;

            // Adding the same person in two calls leaves a repeated Id that Criar's constructor
            // rejects.
            _clientes.AddRange(clientesLista);
            return this;
        }

        public virtual RelacaoVendedorClienteFactory SetarVendedor(Fisica vendedor)
        {
            _vendedor = vendedor;
            return this;
        }

        /// <summary>
        /// The seller is not checked here, so a missing SetarVendedor call surfaces as a
        /// null-argument failure from the constructor.
        /// </summary>
        public virtual RelacaoVendedorCliente Criar()
            => new RelacaoVendedorCliente(_vendedor, _clientes, _clientesRemover);

        #region Atributos

        private Fisica _vendedor;

        private readonly List<Pessoa> _clientes;
        private readonly List<Pessoa> _clientesRemover;

        #endregion
    }
}
