/*
 * Signs, saves and transmits ReducaoZ objects, queries a receipt for a RespostaManutencao, and
 * lists pending XMLs. Assinar returns a ReducaoZ that can be passed on to Salvar or
 * ExecutarTransmissao.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;

namespace Otus.Infraestrutura.Interfaces
{
    public interface ITransmissaoClienteReducaoZService
    {
        ReducaoZ Assinar(ReducaoZ reducaoZ);
        RespostaManutencao ExecutarConsulta(string recibo);
        Task<bool> ExecutarTransmissao(ReducaoZ objeto);
        void Salvar(ReducaoZ envioFisco);
        Task<string> Transmitir();
        IEnumerable<string> ObterXmlsPendentes();
    }
}
