/*
 * Checks whether the NF-e web service is operating. The constructor first tests the configured
 * certificate, if there is one. A parsed answer with any cStat other than 107 goes to Rejeicao.
 * Exceptions raised while parsing or handling the rejection are logged to a time-stamped error
 * file and rethrown.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
	public class ConsultaStatusService : EventoBaseService<ConsStatServ, RetConsStatServ>
	{
		public ConsultaStatusService(ConfiguracaoNfe configuracao, ConsStatServ consStatServ) 
			: base(configuracao, consStatServ, ServicoNFe.ConsultaStatusServicoNFe)
		{
            configuracao.CertificadoDigital?.TestarCertificado();
        }

		protected override void ProcessarRetorno(string arquivoXml)
		{
			try
			{
				Retorno = HelperXml.StringXmlToObject<RetConsStatServ>(arquivoXml);
				// 107 is the only status treated as success; every other code, including other
				// non-error codes, goes to Rejeicao.
				if (Retorno.cStat != 107)
				{
					Rejeicao(Retorno.cStat, Retorno.xMotivo);
				}
			}
			catch (Exception ex)
			{
				GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(DateTime.Now.ToString("yyyyMMddHHmmss")), ex.Message);
				throw;
			}
		}
	}
}
