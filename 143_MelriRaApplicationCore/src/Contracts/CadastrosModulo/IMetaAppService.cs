/*
 * Declares the Meta contract: generic CRUD plus two asynchronous report queries. Both queries
 * share the same filter set: a month/year base date, integer origin and situation codes, a
 * BaseCalculoComissao calculation basis and the caller's identity.
 */
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IMetaAppService : ICrudAppService<MetaDto>
    {
        /// <summary>
        /// Returns per-salesperson moved items, whereas ObterMetaGeral returns a single aggregate
        /// MetaGeralRelatorioDto for the same filters.
        /// </summary>
        Task<IEnumerable<ItensMovimentadosPorVendedorMetaDto>> ObterMetas(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo, IUsuarioIdentity usuarioIdentity);
        Task<MetaGeralRelatorioDto> ObterMetaGeral(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo, IUsuarioIdentity usuarioIdentity);
    }
}
