/*
 * Settable cheque fields (bank code, amount, payee, city, date) passed to IEcf.ImprimirCheque.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfCheque
	{
		int CodigoBanco { get; set; }

		decimal Valor { get; set; }

		string Favorecido { get; set; }

		string Cidade { get; set; }

		DateTime Data { get; set; }
	}
}
