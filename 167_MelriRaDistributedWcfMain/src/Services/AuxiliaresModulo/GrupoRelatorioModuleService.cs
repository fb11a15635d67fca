using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

using System.Collections;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;


namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// Every call gets a fresh instance, so holding the per-request identity in a field is tied to
    /// one request; Multiple concurrency is harmless since no instance is shared.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GrupoRelatorioModuleService : IGrupoRelatorioModuleService
    {
        /// <summary>
        /// Both dependencies come through the constructor, which lets the container build one
        /// instance per call.
        /// </summary>
        private readonly IGrupoRelatorioAppService _grupoRelatorioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GrupoRelatorioModuleService(IGrupoRelatorioAppService grupoRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _grupoRelatorioAppService = grupoRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// RelatorioItensVendidosPorSubGrupo - Obtém a lista de itens vendidos por Subgrupo 
        /// </summary>
        /// <param name="dataInicial">Data Inicial</param>
        /// <param name="dataFinal">Data Fim</param>
        /// <param name="consolidado">Consolidado</param>
        /// <param name="subGrupoReferencia">SubGrupo Referencia. Caso seja null serão consultados todos os subgrupos</param>
        /// <param name="vendedorReferencia">Vendedor Referencia. Caso seja null serão consultados todos os vendedores</param>
        /// <returns>A lista de itens vendidos por Subgrupo</returns>
        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enum.DireitoAcessoRelatorios.GrupoSubgrupo)]
        public Task<IEnumerable<ItemVendidoPorSubGrupoDto>> ObterItensVendidosPorSubGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado, string subGrupoReferencia, string vendedorReferencia)
        {
            // The application call is synchronous, so it runs on a thread-pool task; the identity
            // is passed so the report is limited to what this user may see.
            return Task.Factory.StartNew(() => _grupoRelatorioAppService.ObterItensVendidosPorSubGrupo(dataInicial, dataFinal, _usuarioIdentity, consolidado, subGrupoReferencia, vendedorReferencia));
        }

        /// <summary>
        /// RelatorioItensCompradosPorSubGrupo - Obtém a lista de itens comprados por Subgrupo 
        /// </summary>
        /// <param name="dataInicial">Data Inicial</param>
        /// <param name="dataFinal">Data Fim</param>
        /// <param name="consolidado">Consolidado</param>
        /// <param name="subGrupoReferencia">SubGrupo Referencia. Caso seja null serão consultados todos os subgrupos</param>
        /// <returns>A lista de itens comprados por Subgrupo</returns>
        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enum.DireitoAcessoRelatorios.GrupoSubgrupo)]
        public Task<IEnumerable<ItemCompradoPorSubGrupoDto>> ObterItensCompradosPorSubGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado, string subGrupoReferencia)
        {
            // Unlike the sales report there is no seller filter here; a null subgroup reference
            // asks for every subgroup.
            return Task.Factory.StartNew(() => _grupoRelatorioAppService.ObterItensCompradosPorSubGrupo(dataInicial, dataFinal, _usuarioIdentity, consolidado, subGrupoReferencia));
        }

        /// <summary>
        /// Retorna uma lista com os dados de vendas agrupados por grupo
        /// </summary>
        /// <param name="dataInicial">Data limite Inicial</param>
        /// <param name="dataFinal">Data limite Final</param>
        /// <param name="consolidado">Flag informando se o consolidado está ativado</param>
        /// <returns>Uma lista com os dados de vendas agrupados por grupo</returns>
        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enum.DireitoAcessoRelatorios.GrupoSubgrupo)]
        public Task<IEnumerable<VendasPorGrupoDto>> ObterVendasPorGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia)
        {
            // Watch the argument order: here the identity comes last, while the two subgroup
            // reports pass it third.
            return Task.Factory.StartNew(() => _grupoRelatorioAppService.ObterVendasPorGrupo(dataInicial, dataFinal, consolidado, vendedorReferencia, _usuarioIdentity));
        }
        
        /// <summary>
        /// Retorna uma lista com os dados de vendas agrupados por Subgrupo
        /// </summary>
        /// <param name="dataInicial">Data limite Inicial</param>
        /// <param name="dataFinal">Data limite Final</param>
        /// <param name="grupoReferencia">Referencia do Grupo</param>
        /// <param name="consolidado">Flag informando se o consolidado está ativado</param>
        /// <param name="tipoPrecoCusto">Tipo de preço de custo</param>
        /// <returns>Uma lista com os dados de vendas agrupados por Subgrupo</returns>
        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enum.DireitoAcessoRelatorios.GrupoSubgrupo)]
        public Task<IEnumerable<VendasPorGrupoDto>> ObterVendasPorSubgrupo(DateTime dataInicial, DateTime dataFinal, string grupoReferencia, bool consolidado, int tipoPrecoCusto)
        {
            // tipoPrecoCusto is passed through as a raw int, so the application layer decides
            // which values it accepts.
            return Task.Factory.StartNew(() => _grupoRelatorioAppService.ObterVendasPorSubgrupo(dataInicial, dataFinal, grupoReferencia, consolidado, tipoPrecoCusto, _usuarioIdentity));
        }

        /// <summary>
        /// Retorna uma lista com os dados de vendas dos subgrupos por dia da semana
        /// </summary>
        /// <param name="dataInicial">Data limite Inicial</param>
        /// <param name="dataFinal">Data limite Final</param>
        /// <param name="subGrupoReferencia">Referencia do Subrupo</param>
        /// <param name="consolidado">Flag informando se o consolidado está ativado</param>
        /// <returns>Uma lista com os dados de vendas dos subgrupos por dia da semana</returns>
        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enum.DireitoAcessoRelatorios.GrupoSubgrupo)]
        public Task<IEnumerable<VendasPorDiaSemanaSubgrupoDto>> ObterVendasPorDiaSemanaSubgrupo(DateTime dataInicial, DateTime dataFinal, string subGrupoReferencia, bool consolidado)
        {
            // Same rights check as the other reports in this class: module 3, group and subgroup
            // right.
            return Task.Factory.StartNew(() => _grupoRelatorioAppService.ObterVendasPorDiaSemanaSubgrupo(dataInicial, dataFinal, subGrupoReferencia, consolidado, _usuarioIdentity));
        }
    }
}
