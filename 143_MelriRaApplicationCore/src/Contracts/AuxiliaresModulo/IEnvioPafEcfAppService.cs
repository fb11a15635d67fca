using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IEnvioPafEcfAppService
    {
        /// <summary>
        /// Test connection to fisco webservice
        /// </summary>
        Task<bool> VerificarWebServiceAtivo();

        /// <summary>
        /// Assina o xml da XML da Redução Z antes de enviar ao webservice
        /// </summary>
        string AssinarReducaoZ(string reducaoZ);

        /// <summary>
        /// Realiza a transmissão da redução z para o webservice da fisco.
        /// </summary>
        Task<string> TransmitirReducaoZ(string reducaoZ);

        /// <summary>
        /// Realiza a transmissão da redução z para o webservice da fisco.
        /// </summary>
        Task<string> TransmitirReducoesZ(IEnumerable<string> xmls);

        /// <summary>
        /// Salva o arquivo de estoque em disco e marca para transmitir depois
        /// </summary>
        Task SalvarEstoque(bool arquivoMensal, string xml, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Método para transmitir o estoque para fisco
        /// </summary>
        Task<string> TransmitirEstoques();

        /// <summary>
        /// Validates the company's certificate before anything is signed or sent.
        /// </summary>
        void ValidarCertificado(IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Gera o arquivo de redução Z por:
        /// - pela crz: neste caso deve enviar as propriedades crzInicial, crzFinal e numeroFabricacao
        /// - pela data: neste caso deve enviar as propriedades dataInicial, dataFinal
        /// </summary>
        Task<string> GerarArquivoReducaoZ(int crzInicial, int crzFinal, string numeroFabricacao,
            bool isPorCrz, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        
        /// <summary>
        /// Inicia threads para realizar consultas que foram solicitadas previamente e deixadas guardadas em arquivos
        /// Não pode aguardar nenhuma consulta pois a comunicação com a SEFAZ pode ser que demore para responder
        /// </summary>
        void IniciarConsultas();

        /// <summary>
        /// O atributo arquivoMensal indica-se é a geração do estoque mensal (true) ou o estoque é para a data atual (false)
        /// </summary>
        Task<string> GerarArquivoEstoque(bool arquivoMensal, DateTime dataReferencia, ValorEscriturarInventario valorEscriturarInventario, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Consultar pendencia operacional
        /// </summary>
        Task<string> ConsultarPendencias(IUsuarioIdentity usuarioIdentity);
        
        /// <summary>
        /// Consulta os arquivos enviados em aberto no fisco
        /// </summary>
        Task<string> ConsultarArquivos(IUsuarioIdentity usuarioIdentity);
    }
}
