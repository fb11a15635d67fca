/*
 * Read contract for Cardapio queries by company and channel, plus an enum that names the kinds of
 * remapping change.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public interface ICardapioRepositoryRead : Infrastructure.Data.Core.Interfaces.IRepositoryRead<Cardapio> 
    {
        /// <summary>
        /// versao is a TimeSpan, and cardapiosReferencia defaults to null, so callers can leave out
        /// the menu-reference filter.
        /// </summary>
        IEnumerable<Cardapio> ObterParaRestaurante(string idEmpresa, TimeSpan versao, string[] cardapiosReferencia = null);
        IEnumerable<Cardapio> ObterParaPedirMenu(string idEmpresa, TimeSpan versao, string[] cardapiosReferencia = null);
        IEnumerable<Cardapio> ObterParaSite(string idEmpresa);
        /// <summary>
        /// idCardapio defaults to null, so callers can omit it.
        /// </summary>
        IEnumerable<Cardapio> ObterCardapiosDeliveryOnline(string idEmpresa, string idCardapio = null);
    }
}




namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    /// <summary>
    /// Members take the implicit values 0 to 5 in declared order, so reordering them changes their
    /// numbers.
    /// </summary>
    public enum TipoAlteracaoRemapeamentoIfood
    {
        Categoria,
        Item,
        Produto,
        Opcao,
        Grupo,
        GrupoMenu
    }
}
