/*
 * Event data for a line read from a file. Detalhe is typed object, so a subscriber must cast it to
 * the detail type the reader produced. Each property is get-only, so its value is fixed at
 * construction.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
	public class LinhaDeArquivoLidaArgs : EventArgs
	{
		/// <summary>
		/// This overload leaves TipoLinha at the default EnumTipodeLinhaLida value, which is zero,
		/// so a caller can't tell the line kind from it.
		/// </summary>
		public LinhaDeArquivoLidaArgs(object detalhe, string linha)
		{
			try
			{
				this.Linha = linha;
				this.Detalhe = detalhe;
			}
			catch (Exception erro)
			{
				throw new Exception("Erro ao instanciar objeto", erro);
			}
		}

		public LinhaDeArquivoLidaArgs(object detalhe, string linha, EnumTipodeLinhaLida tipoLinha)
		{
			try
			{
				this.Linha = linha;
				this.Detalhe = detalhe;
				this.TipoLinha = tipoLinha;
			}
			catch (Exception erro)
			{
				throw new Exception("Erro ao instanciar objeto", erro);
			}
		}
		
		public string Linha { get; }

		public object Detalhe { get; }

		public EnumTipodeLinhaLida TipoLinha { get; }
	}
}
