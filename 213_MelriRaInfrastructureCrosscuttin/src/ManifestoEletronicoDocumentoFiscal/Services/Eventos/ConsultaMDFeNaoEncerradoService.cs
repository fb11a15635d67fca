/*
 * Queries the MDF-e web service for manifests that are still open for the configured emitter, and
 * checks the reply. The base class gets the request, built from the environment and the emitter's
 * CPF/CNPJ, plus the service kind that selects the endpoint. After the call, ProcessarRetorno
 * inspects the returned status.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos
{
    public class ConsultaMDFeNaoEncerradoService
        : EventoBaseServiceMDFe<ConsMDFeNaoEnc, RetConsMDFeNaoEnc>
    {
        public ConsultaMDFeNaoEncerradoService(Configuracao configuracao)
            : base(configuracao
                    , new ConsMDFeNaoEnc(configuracao.TipoAmbiente, configuracao.CpfCnpjEmitente)
                    , ServicoMDFe.MdfeConsultaNaoEncerrados) { }

        protected override void ProcessarRetorno()
        {
            try
            {
                // Only status 111 is accepted; every other code is handed to Rejeicao.
                if (Retorno.cStat != 111)
                    Rejeicao(Retorno.cStat, Retorno.xMotivo);
            }
            catch (Exception e)
            {
                // Whatever the check throws is written to an error file named from the sent Cnpj
                // and a timestamp with one-second resolution, then rethrown unchanged.
                GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.Cnpj, DateTime.Now.ToString("yyyyMMddHHmmss")), e.Message);
                throw;
            }
        }
    }
}
