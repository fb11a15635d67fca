/*
 * Declares vendor–client relation reports; both members take one vendor reference, no identity,
 * and return RelacaoVendedorClientesDto rows.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IRelacaoVendedorClienteRelatorioAppService
    {
        IEnumerable<RelacaoVendedorClientesDto> ObterRelacaoVendedorClientes(string vendedorReferencia);
        IEnumerable<RelacaoVendedorClientesDto> ObterClientesPorVendedor(string vendedorReferencia);
    }
}
