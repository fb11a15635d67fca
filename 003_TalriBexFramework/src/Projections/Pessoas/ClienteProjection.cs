/*
 * Projects the framework's client model into the domain Cliente. It copies the credit limit,
 * reference price table and last-sale date, and links a reference salesperson when one is given.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class ClienteProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cliente Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Cliente cliente, bool tipoCliente)
        {
            // Null comes back for the null-object case or when the caller says the person is not a
            // client, so callers must accept a missing Cliente.
            if (cliente.Is<ClienteNull>() || !tipoCliente)
                return null;
            

            var clienteFactory = FluentFactory<ClienteFactory>.Init()
                                                                      .SetarLimiteCredito(cliente.LimiteCredito)
                                                                      .SetarTabelaPrecoReferencia(cliente.TabelaDePrecoReferencia)
                                                                      .SetarDataUltimaVenda(cliente.DataUltimaVenda)
                                                                      .Criar();

            // The salesperson id is set on the object already built by Criar. ObjectId.Parse
            // throws FormatException for any non-empty text that is not a 24-digit hex id.
            if (cliente.VendedorReferencia.IsNotNullOrEmpty())
                clienteFactory.SetarVendedorReferencia(ObjectId.Parse(cliente.VendedorReferencia));

            return clienteFactory;

        }
    }
}
