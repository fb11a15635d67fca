/*
 * Event data for a generated file line: the boleto, the line text and its EnumTipodeLinha. The
 * values are stored as given, with no null checks. Any failure in the constructor is thrown again
 * as a plain Exception that keeps the cause as InnerException.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
	public class LinhaDeArquivoGeradaArgs : EventArgs
	{
		public LinhaDeArquivoGeradaArgs(Boleto.Boleto boleto, string linha, EnumTipodeLinha tipoLinha)
		{
			try
			{
				this.Boleto = boleto;
				this.Linha = linha;
				this.TipoLinha = tipoLinha;
			}
			catch (Exception erro)
			{
				throw new Exception("Erro ao instanciar objeto", erro);
			}
		}

		public string Linha { get; }

		public Boleto.Boleto Boleto { get; }

		public EnumTipodeLinha TipoLinha { get; }
	}
}
