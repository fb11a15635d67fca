/*
 * Rebuilds a RelacaoVendedorCliente entity from its DTO; this file has no entity-to-DTO direction.
 * The seller goes through PessoaProjection.Morfar. The customer entries are split by their Remover
 * flag into customers to add and customers to remove, and each group is converted with
 * MorfarCollection before Criar builds the relation.
 */
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesVendedorCliente;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class RelacaoVendedorClienteProjection
    {
        public static RelacaoVendedorCliente Morfar(this RelacaoVendedorClienteDto relacaoVendedorClienteDto)
        {
            if (!relacaoVendedorClienteDto.Is<RelacaoVendedorClienteDtoNull>()) 
                return FluentFactory<RelacaoVendedorClienteFactory>.Init()
                                                              .SetarVendedor(PessoaProjection.Morfar(relacaoVendedorClienteDto.Vendedor, false) as Fisica)
                                                              .AdicionarClientes(relacaoVendedorClienteDto
                                                                                .Clientes
                                                                                .Where(x => !x.Remover)
                                                                                .Select(x => x.Cliente)
                                                                                .MorfarCollection())
                                                              .AdicionarClientesRemover(relacaoVendedorClienteDto
                                                                                       .Clientes
                                                                                       .Where(x => x.Remover)
                                                                                       .Select(x => x.Cliente)
                                                                                       .MorfarCollection())
                                                              .Criar();
            // A RelacaoVendedorClienteDtoNull produces no entity.
            return null;
        }
    }
}
