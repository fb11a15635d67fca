/*
 * Queries the situation of one NF-e and saves the parsed answer as a query file named from chNFe.
 * On any failure, an error file stamped with the current time in yyyyMMddHHmmss form is written
 * and the exception is rethrown.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.SituacaoNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
	public class ConsultaSituacaoService : EventoBaseService<ConsSitNFe, RetConsSitNFe>
	{
		public ConsultaSituacaoService(ConfiguracaoNfe configuracao, ConsSitNFe consSitNfe) 
			: base(configuracao, consSitNfe, ServicoNFe.ConsultaSituacaoNFe)
		{
		}

		protected override void ProcessarRetorno(string arquivoXml)
		{
			try
			{
				Retorno = HelperXml.StringXmlToObject<RetConsSitNFe>(arquivoXml);
				GeradorArquivos.GerarArquivoConsultaSituacao(RetConsSitNFe.ObterNomeDoArquivo(Retorno.chNFe), Retorno);
			}
			catch (Exception ex)
			{
				GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(DateTime.Now.ToString("yyyyMMddHHmmss")), ex.Message);
				// A bare throw keeps the original stack trace for the caller.
				throw;
			}
		}
	}
}
