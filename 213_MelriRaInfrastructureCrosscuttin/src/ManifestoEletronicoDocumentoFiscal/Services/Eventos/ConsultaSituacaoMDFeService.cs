/*
 * Asks the MDF-e web service for the situation of one manifest, identified by its access key, and
 * checks the reply. The constructor builds the request from the configured environment and the key
 * and routes it to the protocol query service; ProcessarRetorno then checks the returned status.
 */
using System;

using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos
{
    public class ConsultaSituacaoMDFeService
        : EventoBaseServiceMDFe<ConsSitMDFe, RetConsSitMDFe>
    {
        public ConsultaSituacaoMDFeService(Configuracao configuracao, string chaveAcesso)
            : base(configuracao
                    , new ConsSitMDFe(configuracao.TipoAmbiente, chaveAcesso)
                    , ServicoMDFe.MdfeConsultaProtocolo) { }

        protected override void ProcessarRetorno()
        {
            try
            {
                // Four status codes are accepted, 100, 101, 132 and 217; any other goes to
                // Rejeicao.
                if (Retorno.cStat != 101 && Retorno.cStat != 132 && Retorno.cStat != 100 && Retorno.cStat != 217)
                    Rejeicao(Retorno.cStat, Retorno.xMotivo);
            }
            catch (Exception e)
            {
                // The error file name is built from the timestamp alone, not the key; after
                // logging, throw keeps the original stack trace.
                GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(DateTime.Now.ToString("yyyyMMddHHmmss")), e.Message);
                throw;
            }
        }
    }
}
