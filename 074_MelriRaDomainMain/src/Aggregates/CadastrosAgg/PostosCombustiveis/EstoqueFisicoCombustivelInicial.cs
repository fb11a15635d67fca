/*
 * Marks a record as the first, or initial, physical stock record. EstoqueFisicoCombustivel.Build
 * and the type filters in the specifications test for this subtype.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public class EstoqueFisicoCombustivelInicial : EstoqueFisicoCombustivel
    {
        /// <summary>
        /// Passes all arguments through unchanged and adds no state.
        /// </summary>
        public EstoqueFisicoCombustivelInicial(DateTime data, ObjectId empresaReferencia, ObjectId id = default(ObjectId)) : base(data, empresaReferencia, id) { }
        public EstoqueFisicoCombustivelInicial() { this.SetThis(this); }
    }
}
