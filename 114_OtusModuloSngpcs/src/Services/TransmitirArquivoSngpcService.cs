/*
 * Sends a chosen SNGPC file to the Anvisa API and returns the reply as text. The file bytes are
 * uploaded with a token obtained from the email and password stored in the system configuration.
 * When the reply carries a transmission record, its header is copied into an ArquivoSngpcDto and
 * saved through the module service. In every case the raw reply comes back with its separators
 * turned into line breaks.
 */
using System;
using System.IO;
using System.Xml;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiSngpc;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Sngpcs.Services
{
    public class TransmitirArquivoSngpcService
    {
        public string TransmitirArquivoSngpc(string caminhoArquivo)
        {
            var arquivoByte = File.ReadAllBytes(caminhoArquivo);

            var service = new ApiSngpcService();
            var token = service.ObterToken(DadosSistema.ConfiguracaoDto.Saida.EmailSngpcAnvisa.Valor, DadosSistema.ConfiguracaoDto.Saida.SenhaSngpcAnvisa.Valor);

            var retorno = service.EnviarArquivoXmlSngpc(token, arquivoByte);

            // A plain substring test decides the save path; if the marker is present but the reply
            // is not well-formed XML, LoadXml throws and the exception reaches the caller.
            if (retorno.Contains("transmissaoSNGPC"))
            {
                // With no resolver set, loading the reply does not fetch external DTDs or
                // entities.
                var xmlDoc = new XmlDocument { XmlResolver = null };
                xmlDoc.LoadXml(retorno);
                var transmissaoSngpcSucesso = HelperXml.StringXmlToObject<TransmissaoSNGPC>(xmlDoc.OuterXml);

                if (HelperObject.IsNotNull(transmissaoSngpcSucesso))
                {
                    var arquivoSngpcDto = new ArquivoSngpcDto
                    {
                        CodigoHash = HelperString.ToStringEmptyWhenNull(transmissaoSngpcSucesso.Cabecalho.CodigoHash),
                        NomeArquivo = HelperString.ToStringEmptyWhenNull(Path.GetFileName(caminhoArquivo)),
                        DataTransmissao =
                            HelperDate.TryToDateTime(transmissaoSngpcSucesso.Cabecalho.DataTransmissao),
                        DataValidacao =
                            HelperDate.TryToDateTime(transmissaoSngpcSucesso.Cabecalho.DataValidacao),
                        InicioReferencia =
                            HelperDate.TryToDateTime(transmissaoSngpcSucesso.Cabecalho.InicioReferencia),
                        FimReferencia =
                            HelperDate.TryToDateTime(transmissaoSngpcSucesso.Cabecalho.FimReferencia),
                        MensagemValidacao = HelperString.ToStringEmptyWhenNull(transmissaoSngpcSucesso.Cabecalho.MensagemValidacao),
                    };
                    DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.ISngpcModuleService>(
                        canal => canal.SalvarArquivoSngpc(arquivoSngpcDto));
                }
            }
            // This runs on the raw reply whether or not anything was saved, so a reply such as
            // "Erro A|Erro B" comes back as two lines.
            return retorno.Replace("|", Environment.NewLine)
                .Replace(@"<BR>", Environment.NewLine);
        }
    }
}
