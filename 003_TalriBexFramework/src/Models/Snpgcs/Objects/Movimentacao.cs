/*
 * Builds a movement with a date and a display description from a database row. MovimentacaoNull
 * passes null, so both stay at their defaults.
 */
using System;
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Snpgcs.Objects
{
    public class MovimentacaoNull : Movimentacao
    {
        public MovimentacaoNull() : base(null)
        {
        }
    }

    public class Movimentacao : Model
    {
        public Movimentacao(MovimentacaoDb movimentacaoDb) : base(movimentacaoDb)
        {
            // Needed because the base accepts null; without this return, reading DataEmissao would
            // throw.
            if (movimentacaoDb == null) return;
            Data = movimentacaoDb.DataEmissao;
            Descricao = $"{movimentacaoDb.TipoMovimentacao} n°: {movimentacaoDb.Numero}";
        }
        public DateTime Data { get; private set; }

        public string Descricao { get; private set; }
    }
}
