/*
 * Stock quantity entry for a production order that adds a completion date to what
 * EstoqueQuantidadeOrdemProducao already carries.
 */
using System;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeOrdemProducaoSaida : EstoqueQuantidadeOrdemProducao
    {
        public virtual DateTime DataFinalizacao { get; set; }

        /// <summary>
        /// DataFinalizacao stays at DateTime.MinValue until it is assigned.
        /// </summary>
        public EstoqueQuantidadeOrdemProducaoSaida()
        {
        }

    }
}
