/*
 * Queries the status of a batch that was already sent, using its receipt number, and turns the
 * answer into files. When the batch is Processado or ProcessadoComErro, each protocol is paired
 * with its NF-e XML. That XML is read from the processing folder or, failing that, from the
 * authorized folder. The processing file is then removed, and the pair is written as authorized,
 * denied or error output according to the protocol's cStat. Any other batch status writes one
 * error file named from nRec. For a duplicate, the service takes a receipt number from xMotivo,
 * resends itself and compares digest values.
 */
using System;
using System.Linq;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
	public class ConsultaSituacaoLoteNfeService : EventoBaseService<ConsReciNFe, RetConsReciNFe>
	{
		public ConsultaSituacaoLoteNfeService(
			ConfiguracaoNfe configuracao, ConsReciNFe consReciNFe) : base(
			configuracao, consReciNFe, ServicoNFe.ConsultaSituacaoLoteNFe)
		{
		}

		protected override void ProcessarRetorno(string arquivoXml)
		{
			// Retorno is replaced here, so the per-note processing and callers of the base class
			// read this parsed answer.
			Retorno = HelperXml.StringXmlToObject<RetConsReciNFe>(arquivoXml);
			var statusLote = Retorno.cStat;

			if (statusLote == (int) StatusLoteConsultaSituacao.Processado ||
				statusLote == (int) StatusLoteConsultaSituacao.ProcessadoComErro)
			{
				ProcessarRetornoDasNotasFiscaisEletronicas();
			}
			else
			{
				GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.nRec), string.Format("{0} - ", Retorno.cStat) + string.Format("{0}.", Retorno.xMotivo));
			}
		}

		private void ProcessarRetornoDasNotasFiscaisEletronicas()
		{
			foreach (var protNfe in Retorno.ProtNFe)
			{
				var notaFiscal = new NFe();
				// A blank NFe is used only to build the file name from the protocol's access key,
				// before the stored XML is read.
				var nomeArquivoNfeEmProcessamento = notaFiscal.ObterNomeDoArquivo(protNfe.infProt.chNFe);

				try
				{
					notaFiscal = GeradorArquivos.LerArquivoProcessamento<NFe>(nomeArquivoNfeEmProcessamento);
				}
				catch (Exception)
				{
					try
					{
						// The fallback path takes its year and month from the digits of the access
						// key in the file name. If both reads fail, the inner exceptions are
						// dropped and a generic "XML não encontrado" is thrown, which ends the
						// loop for the remaining protocols.
						notaFiscal = GeradorArquivos.LerArquivoDaPastaAutorizado<NFe>(nomeArquivoNfeEmProcessamento, Configuracao.TipoDocumento, GeradorArquivos.ObterAnoMesPorChaveAcesso(HelperString.ApenasNumeros(nomeArquivoNfeEmProcessamento)));
					}
					catch (Exception)
					{
						throw new Exception("XML não encontrado");
					}
				}

				var nfeProc = new NFeProc
				{
					protNFe = protNfe,
					NFe = notaFiscal
				};

				// Removal happens before the cStat switch, so the processing file is gone whatever
				// the outcome, including the error and duplicate branches.
				GeradorArquivos.RemoverArquivoProcessamento(nomeArquivoNfeEmProcessamento);

				switch (protNfe.infProt.cStat)
				{
					case (int) CstatNFe.AutorizadoUsoDaNFe:
                    case (int) CstatNFe.LoteProcessado:
                        var nomeArquivoNfeAutorizada = notaFiscal.ObterNomeDoArquivo(protNfe.infProt.chNFe);
                        var nomeArquivoProcNfeAutorizada = nfeProc.ObterNomeDoArquivo(protNfe.infProt.chNFe);
                        GeradorArquivos.GerarArquivoAutorizado(nomeArquivoNfeAutorizada, notaFiscal, Configuracao.TipoDocumento, HelperString.ApenasNumeros(protNfe.infProt.chNFe));
						GeradorArquivos.GerarArquivoAutorizado(nomeArquivoProcNfeAutorizada, nfeProc, Configuracao.TipoDocumento, HelperString.ApenasNumeros(protNfe.infProt.chNFe));
						break;
					case (int) CstatNFe.NfeUsoDenegado:
					case 205:
					case (int) CstatNFe.InscricaoEmitenteNFeDenegado:
					case (int) CstatNFe.InscricaoDestinatarioNFeDenegado:
                        var nomeArquivoNfeDenegada = nfeProc.ObterNomeDoArquivoDenegado(protNfe.infProt.chNFe);
						nfeProc = new NFeProc { protNFe = protNfe, NFe = notaFiscal };
						GeradorArquivos.GerarArquivoDenegado(nomeArquivoNfeDenegada, nfeProc, Configuracao.TipoDocumento);
						break;
                    case (int) CstatNFe.NfeJaCadastrada:
                        ConsultarSituacaoLoteNfeEmDuplicidade(protNfe);
                        break;
					default:
                        var nomeArquivo = notaFiscal.ObterNomeDoArquivo(protNfe.infProt.chNFe);
                        GeradorArquivos.GerarArquivoDeErros(nomeArquivo, nfeProc);
						break;
				}
			}
		}

        private void ConsultarSituacaoLoteNfeEmDuplicidade(ProtNFe protNFe)
        {
            if (protNFe.infProt.xMotivo.Contains("nRec"))
            {
                var nRec = protNFe.infProt.xMotivo.CopiarTexto("nRec: ", 15);
                var digestValue = protNFe.infProt.digVal;
                var chaveNFe = protNFe.infProt.chNFe;

                // This overwrites the receipt on this same service and sends again. That reruns
                // ProcessarRetorno, replaces Retorno and processes every protocol in the new
                // answer. The outer foreach keeps iterating the collection it started with.
                Envio.nRec = long.Parse(nRec);
                EnviarXml();

                // A protocol with the same key but a different digVal means the note registered
                // under that key differs from the one sent, so the duplicate is passed to Rejeicao
                // with xMotivo and MensagemSefaz.
                if (Retorno.ProtNFe.Any(p =>
                    p.infProt.chNFe == chaveNFe &&
                    !p.infProt.digVal.Equals(digestValue)))
                {
                    Rejeicao(protNFe.infProt.cStat, string.Format("{0} {1}", protNFe.infProt.xMotivo, protNFe.infProt.MensagemSefaz));
                }
            }
            else
            {
                // With no receipt number in the message there is nothing to query, so the
                // duplicate surfaces as a FaultException.
                throw new FaultException(string.Format("{0} {1}", protNFe.infProt.xMotivo, protNFe.infProt.MensagemSefaz));
            }
        }
    }
}
