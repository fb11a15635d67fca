/*
 * Contract for reading a return file from a Stream for a given IBanco. LinhaDeArquivoLida hands
 * subscribers a LinhaDeArquivoLidaArgs with the line text and a detail object. Handlers must be
 * attached before LerArquivoRetorno runs, because raises that happen earlier reach no one.
 */
using System;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
	public interface IArquivoRetorno
	{
		IBanco Banco { get; }
        TipoArquivo TipoArquivo { get; }
		event EventHandler<LinhaDeArquivoLidaArgs> LinhaDeArquivoLida;

        void LerArquivoRetorno(IBanco banco, Stream arquivo);
	}
}
