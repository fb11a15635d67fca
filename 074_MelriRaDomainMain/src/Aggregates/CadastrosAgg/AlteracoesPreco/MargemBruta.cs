/*
 * Gross-margin price change that raises the base value by Percentual percent and rounds the result
 * to two decimal places.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco
{
    public class MargemBruta : AlteracaoPreco
    {
        public MargemBruta(string descricao, decimal percentual, decimal valorBase, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId()) : base(descricao, percentual, valorBase, ativo, versao, id) { }

        /// <summary>
        /// Percentual is read as a percentage: a price of 200 with Percentual 15 gives 30.
        /// </summary>
        protected virtual decimal CalcularBase(decimal preco)
        {
            return preco * (Percentual / 100);
        }

        protected override decimal Calcular()
        {
            // A base of 200 with Percentual 15 gives 200 + 30 = 230.00. Subclasses can change only
            // the added part by overriding CalcularBase.
            return (ValorBase + CalcularBase(ValorBase)).ArredondarParaDuasCasasDecimais();
        }

        public MargemBruta() { }
    }
}
