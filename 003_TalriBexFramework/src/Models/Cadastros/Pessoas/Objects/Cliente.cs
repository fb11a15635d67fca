/*
 * Builds the customer part of a person record. It turns the optional last-sale date and credit
 * limit into plain values, and resolves numeric price-table and seller ids into ObjectId
 * references through the InformacaoPropriedade lookups.
 */
using System;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Cliente
    {
        public DateTime DataUltimaVenda { get; }
        public decimal LimiteCredito { get; }
        public string TabelaDePrecoReferencia { get; private set; }
        public string VendedorReferencia { get; private set; }

        public Cliente(DateTime? dataUltimaVenda, decimal? limiteCredito, int? idTabelaDePreco,
            int? idVendedor)
        {
            DataUltimaVenda = dataUltimaVenda.ToDateTimeMinValue();
            LimiteCredito = limiteCredito.ToDefaultDecimal();

            SetarTabelaDePreco(idTabelaDePreco);
            SetarVendedor(idVendedor);
        }

        private void SetarTabelaDePreco(int? idTabelaDePreco)
        {
            // A null or non-positive id makes the lifted comparison false, so the reference stays
            // null. SingleOrDefault yields null when the lookup is empty and throws when it holds
            // more than one entry.
            if (idTabelaDePreco > 0) TabelaDePrecoReferencia = InformacaoPropriedade.TabelasPrecos[idTabelaDePreco.Value].SingleOrDefault()?.ObjectId;
        }

        private void SetarVendedor(int? idVendedor)
        {
            if (idVendedor > 0) VendedorReferencia = InformacaoPropriedade.Pessoas[idVendedor.Value].SingleOrDefault()?.ObjectId;
        }
    }

    public class ClienteNull : Cliente
    {
        /// <summary>
        /// Passing 0 for both ids skips both lookups, so both references stay null.
        /// </summary>
        public ClienteNull() : base(DateTime.MinValue, decimal.Zero, 0, 0)
        {

        }
    }
}
