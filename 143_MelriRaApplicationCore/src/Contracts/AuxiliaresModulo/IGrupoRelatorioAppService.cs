/*
 * Declares synchronous sales and purchase reports over a date range, grouped by group and
 * subgroup. Each report has a consolidated flag and is narrowed by group, subgroup or salesperson
 * reference strings.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGrupoRelatorioAppService
    {
        IEnumerable<ItemVendidoPorSubGrupoDto> ObterItensVendidosPorSubGrupo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado, string subGrupoReferencia, string vendedorReferencia);
        IEnumerable<ItemCompradoPorSubGrupoDto> ObterItensCompradosPorSubGrupo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado, string subGrupoReferencia);
        /// <summary>
        /// Parameter order differs between these methods: here the identity comes last, while the
        /// subgroup item queries take it third, so positional calls must follow each signature
        /// exactly.
        /// </summary>
        IEnumerable<VendasPorGrupoDto> ObterVendasPorGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Only this query takes an integer price-or-cost type code, and it narrows by group
        /// reference rather than subgroup reference.
        /// </summary>
        IEnumerable<VendasPorGrupoDto> ObterVendasPorSubgrupo(DateTime dataInicial, DateTime dataFinal, string grupoReferencia, bool consolidado, int tipoPrecoCusto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<VendasPorDiaSemanaSubgrupoDto> ObterVendasPorDiaSemanaSubgrupo(DateTime dataInicial, DateTime dataFinal, string subGrupoReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity);
    }
}
