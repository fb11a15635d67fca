/*
 * Queries the result of a previously received MDF-e by receipt number through MdfeRetRecepcao. For
 * status 104 it reloads the MDF-e saved in the processing folder, wraps it with the returned
 * protocol, and deletes the processing file. The protocol status then decides the output: 100
 * writes authorized files, 110 and 205 write a denied file, and 204 writes authorized files
 * best-effort and re-queries. Anything else writes an error file. The duplicate path reuses this
 * same object, changing Envio.nRec and calling EnviarXml again, so Retorno is replaced by the
 * second answer.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos
{
    using System;
    using Classes;
    using Util.Configuracoes;
    using Enums;
    using Util;
    using Classes.ManifestoDocumentoFiscal;
    using Helper;

    public class RetornoRecepcaoMDFeService : EventoBaseServiceMDFe<ConsReciMDFe, RetConsReciMDFe>
    {
        public RetornoRecepcaoMDFeService(Configuracao configuracao, string numeroRecibo)
            : base(configuracao, new ConsReciMDFe((int)configuracao.TipoAmbiente, numeroRecibo), ServicoMDFe.MdfeRetRecepcao)
        {
        }

        protected override void ProcessarRetorno()
        {
            switch (Retorno.cStat)
            {
                case 104:
                    ProcessarRetornoManifestoDocumentoFiscalEletronico();
                    break;

                default:
                    // The error file is named from the queried receipt number.
                    GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.nRec), $"{Retorno.cStat} - " + $"{Retorno.xMotivo}.");
                    break;
            }
        }

        private void ProcessarRetornoManifestoDocumentoFiscalEletronico()
        {
            // This instance only serves to compute the file name. It is replaced by the stored
            // copy two lines below.
            var manifestoDocumentoFiscalEletronico = new MDFe();

            var nomeArquivo = manifestoDocumentoFiscalEletronico.ObterNomeDoArquivo(Retorno.ProtMDFe.InfProt.chMDFe);

            manifestoDocumentoFiscalEletronico = GeradorArquivos.LerArquivoProcessamento<MDFe>(nomeArquivo);

            var manifestoDocumentoFiscalEletronicoProc = new MDFeProc
            {
                protMDFe = Retorno.ProtMDFe,
                MDFe = manifestoDocumentoFiscalEletronico
            };

            
            // The processing file is deleted before the protocol status is examined, so it is gone
            // on every branch, including errors and denials.
            GeradorArquivos.RemoverArquivoProcessamento(nomeArquivo);

            switch (Retorno.ProtMDFe.InfProt.cStat)
            {
                case 100:
                    // Both the bare MDF-e and the proc wrapper are saved, each under the name its
                    // own type derives from the key.
                    var nomeArquivoMDFe = manifestoDocumentoFiscalEletronico.ObterNomeDoArquivo(Retorno.ProtMDFe.InfProt.chMDFe);
                    var nomeArquivoMDFeProc = manifestoDocumentoFiscalEletronicoProc.ObterNomeDoArquivo(Retorno.ProtMDFe.InfProt.chMDFe);
                    GeradorArquivos.GerarArquivoAutorizado(nomeArquivoMDFe, manifestoDocumentoFiscalEletronico, Configuracao.TipoDocumento, Retorno.ProtMDFe.InfProt.chMDFe.ExtrairChaveDfe());
                    GeradorArquivos.GerarArquivoAutorizado(nomeArquivoMDFeProc, manifestoDocumentoFiscalEletronicoProc, Configuracao.TipoDocumento, Retorno.ProtMDFe.InfProt.chMDFe.ExtrairChaveDfe());
                    break;

                case 110:
                case 205:
                    var nomeArquivoMDFeDenegado = manifestoDocumentoFiscalEletronicoProc.ObterNomeDoArquivoDenegado(Retorno.ProtMDFe.InfProt.chMDFe);
                    // A fresh MDFeProc with the same protocol and MDF-e is built after the denied
                    // name is taken from the first one.
                    manifestoDocumentoFiscalEletronicoProc = new MDFeProc
                    {
                        protMDFe = Retorno.ProtMDFe,
                        MDFe = manifestoDocumentoFiscalEletronico
                    };
                    GeradorArquivos.GerarArquivoDenegado(nomeArquivoMDFeDenegado, manifestoDocumentoFiscalEletronicoProc, Configuracao.TipoDocumento);
                    break;

                case 204:
                    // Write failures are swallowed so the duplicate re-query below still runs.
                    try
                    {
                        var nomeArquivoMDFeDuplicidade = manifestoDocumentoFiscalEletronico.ObterNomeDoArquivo(Retorno.ProtMDFe.InfProt.chMDFe);
                        var nomeArquivoMDFeProcDuplicidade = manifestoDocumentoFiscalEletronicoProc.ObterNomeDoArquivo(Retorno.ProtMDFe.InfProt.chMDFe);
                        GeradorArquivos.GerarArquivoAutorizado(nomeArquivoMDFeDuplicidade, manifestoDocumentoFiscalEletronico, Configuracao.TipoDocumento, Retorno.ProtMDFe.InfProt.chMDFe.ExtrairChaveDfe());
                        GeradorArquivos.GerarArquivoAutorizado(nomeArquivoMDFeProcDuplicidade, manifestoDocumentoFiscalEletronicoProc, Configuracao.TipoDocumento, Retorno.ProtMDFe.InfProt.chMDFe.ExtrairChaveDfe());
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                    ConsultarSituacaoLoteMDFeEmDuplicidade(Retorno.ProtMDFe);
                    break;

                default:
                    var nomeArquivoMDFeErro = manifestoDocumentoFiscalEletronico.ObterNomeDoArquivo(Retorno.ProtMDFe.InfProt.chMDFe);
                    // Unlike the text error files elsewhere, this one receives the proc object
                    // itself.
                    GeradorArquivos.GerarArquivoDeErros(nomeArquivoMDFeErro, manifestoDocumentoFiscalEletronicoProc);
                    break;
            }
        }

        private void ConsultarSituacaoLoteMDFeEmDuplicidade(ProtMDFe protMDFe)
        {
            // The receipt number for the re-query is cut from the rejection text by CopiarTexto
            // with the "nProt:" marker and 15.
            string nRec = protMDFe.InfProt.xMotivo.CopiarTexto("nProt:", 15);
            // The first response's digVal and key are kept because EnviarXml below overwrites
            // Retorno.
            string backupChaveAcesso = protMDFe.InfProt.digVal;
            string chMotivo = protMDFe.InfProt.chMDFe;

            Envio.nRec = nRec;
            // This reruns the whole pipeline, including ProcessarRetorno, which can come back here
            // if the second answer is also 204.
            EnviarXml();

            // If the second answer has no protocol, nothing more is checked.
            if (Retorno.ProtMDFe.IsNull()) return;

            if (Retorno.ProtMDFe.InfProt.chMDFe == chMotivo)
            {
                // Same key but a different digVal means the stored document is not the one on
                // record, so Rejeicao throws with the first response's cStat and xMotivo.
                if (!Retorno.ProtMDFe.InfProt.digVal.Equals(backupChaveAcesso))
                {
                    Rejeicao(protMDFe.InfProt.cStat, protMDFe.InfProt.xMotivo);
                }
            }
        }
    }
}
