/*
 * Sends a distribution request for documents of interest and turns the reply's status into either
 * a normal return or an exception. The base class handles sending, and only the reply is handled
 * here. Status 137 with an empty document list, or any status other than 137 and 138, is rejected
 * through Rejeicao.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
    public class DistribuirInformacoesDfeService : EventoBaseService<DistDFeInt, RetDistDFeInt>
    {
        public DistribuirInformacoesDfeService(ConfiguracaoNfe configuracao, DistDFeInt distDFeInt) : base(configuracao, distDFeInt, ServicoNFe.DistribuicaoInformacoesDFe)
        {
        }

        protected override void ProcessarRetorno(string arquivoXml)
        {
            try
            {
                // On success the parsed reply replaces the default Retorno that the base
                // constructor created.
                Retorno = (RetDistDFeInt)HelperXml.StringXmlToObject(arquivoXml, typeof(RetDistDFeInt));

                if (Retorno.cStat != 137 && Retorno.cStat != 138)
                {
                    Rejeicao(Retorno.cStat, Retorno.xMotivo);
                }

                // The check for an empty list only fires when loteDistDFeInt and docZip are both
                // present and the list has zero items. If either is null, the comparison is false
                // and the reply is accepted.
                if (Retorno.cStat == 137 && Retorno.loteDistDFeInt?.docZip?.Count == 0)
                {
                    Rejeicao(Retorno.cStat, Retorno.xMotivo);
                }
            }
            catch (Exception e)
            {
                GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(DateTime.Now.ToString("yyyyMMddHHmmss")), e.Message);

                if (Retorno.cStat == 656)
                {
                    // If ultNSU can't be parsed, TryParse leaves the value at 0, and the exception
                    // still carries it.
                    long.TryParse(Retorno.ultNSU, out var ultNSU);
                    throw new ExceptionConsumoIndevido(e.Message, ultNSU);
                }

                throw;
            }
        }
    }
}
