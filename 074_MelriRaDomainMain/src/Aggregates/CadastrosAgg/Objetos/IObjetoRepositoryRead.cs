/*
 * Read contract for Objeto that adds history queries, each scoped by the object's ObjectId, a date
 * range and a company id. It covers technical, service, product and DavOs histories.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos
{
    public interface IObjetoRepositoryRead : IRepositoryRead<Objeto>
    {
        IEnumerable<HistoricoTecnicoObjeto> ObterHistoricosTecnicoObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        /// <summary>
        /// Service and product histories return the same HistoricoProdutoServicoObjeto type, so
        /// only the method called separates them.
        /// </summary>
        IEnumerable<HistoricoProdutoServicoObjeto> ObterHistoricosServicoObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        IEnumerable<HistoricoProdutoServicoObjeto> ObterHistoricosProdutoObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        IEnumerable<HistoricoDavOsObjeto> ObterHistoricosDavOsObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
    }
}
