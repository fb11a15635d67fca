/*
 * Exception type that carries only a caller-supplied message.
 */
using System;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
	public class ExceptionOperacaoNaoSuportada : Exception
	{
		public ExceptionOperacaoNaoSuportada(string mensagem) : base(mensagem)
		{
		}
	}
}
