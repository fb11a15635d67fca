/*
 * Exception with no message or data, identified only by its type.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.Exceptions
{
	public class DocumentoFiscalAbertoException : Exception
	{
		public DocumentoFiscalAbertoException()
		{
		}
	}
}
