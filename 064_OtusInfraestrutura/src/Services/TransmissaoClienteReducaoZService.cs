/*
 * Handles reduction Z documents: signing one through a remote module, transmitting it, and reading
 * the pending files kept by the TransmissaoService base class. Remote calls go through
 * IWService.Canal with IEnvioPafEcfModuleService, sending the document as text from ToText. Saving
 * and the transmit loop live in the base class. This class exposes them through explicit interface
 * members and supplies the consultation and transmission steps as overrides.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Services
{
    public class TransmissaoClienteReducaoZService : TransmissaoService<ReducaoZ, Resposta, RespostaManutencao>, ITransmissaoClienteReducaoZService
    {
        private readonly IWService _service;

        public TransmissaoClienteReducaoZService(IWService service)
        {
            _service = service;
        }

        /// <summary>
        /// Sends the document text for signing and parses the returned XML string back into a new
        /// ReducaoZ; the input object is not changed.
        /// </summary>
        public ReducaoZ Assinar(ReducaoZ reducaoZ)
        {
            return (ReducaoZ)HelperXml.StringXmlToObject(_service.Canal<IEnvioPafEcfModuleService, string>(service => service.AssinarReducaoZ(reducaoZ.ToText())), typeof(ReducaoZ));
        }

        /// <summary>
        /// Builds a fixed response with SituacaoProcessamentoCodigo 1 without any remote call,
        /// whatever the recibo.
        /// </summary>
        public override RespostaManutencao ExecutarConsulta(string recibo)
        {
            return new RespostaManutencao { Arquivo = new Arquivo { SituacaoProcessamentoCodigo = 1 } };
        }

        /// <summary>
        /// Counts any non-blank reply as success; a blank reply or any exception, including a
        /// failed channel, yields false instead of throwing.
        /// </summary>
        public override async Task<bool> ExecutarTransmissao(ReducaoZ reducaoZ)
        {
            try
            {
                var xmlResposta = await _service.Canal<IEnvioPafEcfModuleService, Task<string>>(service => service.TransmitirReducaoZ(reducaoZ.ToText()));

                return !string.IsNullOrWhiteSpace(xmlResposta);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deserializes each pending file the base class reports and converts it back to text; one
        /// file that fails to deserialize stops the whole call with that exception.
        /// </summary>
        public IEnumerable<string> ObterXmlsPendentes()
        {
            IList<string> xmls = new List<string>();

            foreach (var arquivosPendente in base.ObterArquivosPendentes())
            {
                var reducao = HelperXml.DeserializeFromXmlFile<ReducaoZ>(arquivosPendente);

                xmls.Add(reducao.ToText());
            }

            return xmls;
        }

        /// <summary>
        /// Explicit interface members forward to the base implementations, so callers see them only
        /// through ITransmissaoClienteReducaoZService.
        /// </summary>
        void ITransmissaoClienteReducaoZService.Salvar(ReducaoZ envioFisco)
        {
            base.Salvar(envioFisco);
        }

        Task<string> ITransmissaoClienteReducaoZService.Transmitir()
        {
            return base.Transmitir();
        }
    }
}
