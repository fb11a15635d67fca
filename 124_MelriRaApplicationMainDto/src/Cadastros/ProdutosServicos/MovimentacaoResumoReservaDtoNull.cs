/*
 * Null-object movement summary whose getters return zero, DateTime.MinValue and an empty person.
 * Tipo is not overridden, so it stays settable and defaults to empty.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	public class MovimentacaoResumoReservaDtoNull : MovimentacaoResumoReservaDto
    {
        public override long Numero { get { return 0; } }
        public override DateTime DataHoraEmissao { get { return DateTime.MinValue; } }
        /// <summary>
        /// Builds a new PessoaDtoNull on each read, so two reads give different instances.
        /// </summary>
        public override PessoaDto Pessoa { get { return new PessoaDtoNull(); } }
        public override decimal Quantidade { get { return Decimal.Zero; } }
        public override decimal TotalItem { get { return Decimal.Zero; } }
	}
}
