/*
 * Checks whether the MDF-e service is working for the configured environment; the request carries
 * only the environment, and ProcessarRetorno checks the reply's status.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos
{
    public class ConsultaStatusServicoMDFeService
        : EventoBaseServiceMDFe<ConsStatServMDFe, RetConsStatServMDFe>
    {
        public ConsultaStatusServicoMDFeService(Configuracao configuracao) : base(configuracao, new ConsStatServMDFe(configuracao.TipoAmbiente), ServicoMDFe.MdfeStatusServico) { }

        protected override void ProcessarRetorno()
        {
            try
            {
                // Only status 107 passes and other codes go to Rejeicao; anything thrown here is
                // logged to a timestamped error file and rethrown.
                if (Retorno.cStat != 107)
                    Rejeicao(Retorno.cStat, Retorno.xMotivo);
            }
            catch (Exception e)
            {
                GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(DateTime.Now.ToString("yyyyMMddHHmmss")), e.Message);
                throw;
            }
        }
    }
}
