/*
 * Sends a batch of NF-e for synchronous processing and files the results. The constructor marks
 * the batch as synchronous and validates it. EnviarXml corrects and signs every note before the
 * base send, whose answer reaches ProcessarRetorno. For a processed batch, each protocol is
 * matched to its note by access key and written as authorized, denied or error output. Any other
 * batch status produces one error file named from IdLote. Duplicates are checked through a
 * separate ConsultaSituacaoLoteNfeService query instead of by resending this batch.
 */
using System.Linq;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
	public class EnvioLoteSincronoNfeService : EventoBaseService<EnviNFe, RetEnvioNFeSincrono>
	{
		private const int ProcessamentoSincronoLoteNFe = 1;

		public EnvioLoteSincronoNfeService(ConfiguracaoNfe configuracao, EnviNFe enviNFe, ServicoNFe servicoEnviarLoteNFe)
			: base(configuracao, enviNFe, servicoEnviarLoteNFe)
		{
			// The flag is set before Validar runs, so the batch being validated already carries
			// the synchronous value 1.
			enviNFe.indSinc = ProcessamentoSincronoLoteNFe;
			enviNFe.Validar();
		}
        
        public override void EnviarXml()
        {
            AssinarNotasFiscaisEletronicas();

            base.EnviarXml();
        }
        
        private void AssinarNotasFiscaisEletronicas()
        {
            foreach (var notaFiscal in Envio.NotasFiscais)
            {
	            // Corrections must come before signing: the signature covers infNFe by its Id, and
	            // any later change to the items would no longer match it.
	            NFeXmlCorretor.CorrigirCodigosBarraInvalidos(notaFiscal);
	            NFeXmlCorretor.CorrigircBenefInvalidos(notaFiscal);
	            NFeXmlCorretor.CorrigirNcmInvalido(notaFiscal);
	            NFeXmlCorretor.CorrigirCestInvalido(notaFiscal);
                var signature = Util.AssinaturaDigital.Assinar(notaFiscal, notaFiscal.InfNFe.stringId, Configuracao.CertificadoDigital);
                notaFiscal.Signature = signature;
                // The ?. skips notes without infNFeSupl; when that element exists, it receives the
                // same signature and the certificate.
                notaFiscal.infNFeSupl?.AdicionarSignature(signature);
                notaFiscal.infNFeSupl?.AdicionarCertificadoDigital(Configuracao.CertificadoDigital);
            }
        }

		protected override void ProcessarRetorno(string arquivoXml)
		{
            // Retorno is filled in place here rather than replaced by a parse, so it must already
            // exist when this runs.
            Retorno.LerArquivoRetorno(arquivoXml);
            var statusLote = Retorno.CodigoStatus;

			if (statusLote == (int) StatusLoteConsultaSituacao.Processado || statusLote == (int) StatusLoteConsultaSituacao.ProcessadoComErro)
			{
				ProcessarRetornoDasNotasFiscaisEletronicas();
			}
			else
			{
				GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.IdLote.ToString()), string.Format("{0} - ", Retorno.CodigoStatus) + string.Format("{0}.", Retorno.Motivo));
			}
		}

		private void ProcessarRetornoDasNotasFiscaisEletronicas()
		{
			foreach (var protNfe in Retorno.ProtocolosNFe)
			{
				// The match uses the key extracted from each note's Id. If nothing matches, the
				// first note of the batch is used instead. For an empty batch notaFiscal stays
				// null, which the null-conditional calls in the authorized and default branches
				// tolerate.
				var notaFiscal = Envio.NotasFiscais.FirstOrDefault(x => x.InfNFe.stringId.ExtrairChaveDfe() == protNfe.infProt.chNFe);

				if (notaFiscal.IsNull())
				{
					notaFiscal = Envio.NotasFiscais.FirstOrDefault();
				}

				var nfeProc = new NFeProc
				{
					protNFe = protNfe,
					NFe = notaFiscal
				};

				switch (protNfe.infProt.cStat)
				{
					case (int) Enums.CstatNFe.AutorizadoUsoDaNFe:
					case (int) Enums.CstatNFe.LoteProcessado:
						var nomeArquivoNfeAutorizada = notaFiscal?.ObterNomeDoArquivo(protNfe.infProt.chNFe);
						var nomeArquivoProcNfeAutorizada = nfeProc.ObterNomeDoArquivo(protNfe.infProt.chNFe);
						GeradorArquivos.GerarArquivoAutorizado(nomeArquivoNfeAutorizada, notaFiscal, Configuracao.TipoDocumento, protNfe.infProt.chNFe.ExtrairChaveDfe());
						GeradorArquivos.GerarArquivoAutorizado(nomeArquivoProcNfeAutorizada, nfeProc, Configuracao.TipoDocumento, protNfe.infProt.chNFe.ExtrairChaveDfe());
						break;
					case (int) Enums.CstatNFe.NfeUsoDenegado:
					case 205:
					case (int) Enums.CstatNFe.InscricaoEmitenteNFeDenegado:
					case (int) Enums.CstatNFe.InscricaoDestinatarioNFeDenegado:
						var nomeArquivoNfeDenegada = nfeProc.ObterNomeDoArquivoDenegado(protNfe.infProt.chNFe);
						nfeProc = new NFeProc { protNFe = protNfe, NFe = notaFiscal };
						GeradorArquivos.GerarArquivoDenegado(nomeArquivoNfeDenegada, nfeProc, Configuracao.TipoDocumento);
						break;
					case (int) Enums.CstatNFe.NfeJaCadastrada:
						ConsultarSituacaoLoteNfeEmDuplicidade(protNfe);
						break;
					default:
						var nomeArquivo = notaFiscal?.ObterNomeDoArquivo(protNfe.infProt.chNFe);
						GeradorArquivos.GerarArquivoDeErros(nomeArquivo, nfeProc);
						break;
				}
			}
		}

		/// <summary>
		/// Reads the receipt number from xMotivo and queries it with a new
		/// ConsultaSituacaoLoteNfeService built on the same configuration. It calls Rejeicao when
		/// the note registered under this key has a different digest. The nested query also writes
		/// its own files for each protocol it returns.
		/// </summary>
		private void ConsultarSituacaoLoteNfeEmDuplicidade(ProtNFe protNFe)
		{
			if (protNFe.infProt.xMotivo.Contains("nRec"))
			{
				// Takes the 15 characters after "nRec: "; long.Parse below throws if they are not
				// a valid number.
				var nRec = protNFe.infProt.xMotivo.CopiarTexto("nRec: ", 15);
				var digestValue = protNFe.infProt.digVal;
				var chaveNFe = protNFe.infProt.chNFe;

				var consReciNFe = new ConsReciNFe
				{
					tpAmb = (int) Configuracao.TipoAmbiente,
					nRec = long.Parse(nRec)
				};

				var consultaSituacaoLoteNfeService = new ConsultaSituacaoLoteNfeService(Configuracao, consReciNFe);
				consultaSituacaoLoteNfeService.EnviarXml();
				var retornoConsulta = consultaSituacaoLoteNfeService.ObterRetorno();

				if (retornoConsulta.ProtNFe.Any(p =>
					p.infProt.chNFe == chaveNFe &&
					!p.infProt.digVal.Equals(digestValue)))
				{
					Rejeicao(protNFe.infProt.cStat,
						string.Format("{0} {1}", protNFe.infProt.xMotivo, protNFe.infProt.MensagemSefaz));
				}
			}
			else
			{
				// A duplicate without a receipt number cannot be checked, so it is raised as a
				// FaultException with the SEFAZ message.
				throw new FaultException(string.Format("{0} {1}", protNFe.infProt.xMotivo, protNFe.infProt.MensagemSefaz));
			}
		}
    }
}
