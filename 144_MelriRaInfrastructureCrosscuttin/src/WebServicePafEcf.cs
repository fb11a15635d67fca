using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    using File = System.IO.File;
    public class WebServicePafEcf : WebServicePafEcfBase
    {
        #region Campos

        private readonly int _codigoUf;

        #endregion Campos

        protected EnderecoWebServicePafEcf EnderecoWebServicePafEcf;

        /// <summary>
        /// The state's service comes from the address file when there is one; its proxy is built
        /// from the service description and instantiated here, before any send or query.
        /// </summary>
        public WebServicePafEcf(int codigoUf)
        {
            _codigoUf = codigoUf;
            EnderecoWebServicePafEcf = new EnderecoWebServicePafEcf();
            LerArquivoConfiguracao();
            GerarProxyAssembly();
            GerarService();
        }

        #region Propriedades

        /// <summary>
        /// An unknown state code gives an empty InformacaoServico instead of null, so callers never
        /// get null here, though its fields may be unset.
        /// </summary>
        public override InformacaoServico Informacao => EnderecoWebServicePafEcf.Ufs.FirstOrDefault(o => o.Codigo == _codigoUf)?.Informacao ?? new InformacaoServico();

        /// <summary>
        /// Lê o arquivo de UFs existentes na funcionalidade no formato Xml
        /// </summary>
        private void LerArquivoConfiguracao()
        {
            // Replaces the address list with the file's contents only when the file exists;
            // otherwise the current list is kept.
            if (File.Exists(EnderecoWebServicePafEcf.Arquivo))
            {
                EnderecoWebServicePafEcf = (EnderecoWebServicePafEcf)HelperXml.Ler(EnderecoWebServicePafEcf.Arquivo, typeof(EnderecoWebServicePafEcf));
            }
        }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Envia o objeto para o webservice    
        /// </summary>
        /// <param name="objeto">Conteúdo que será enviado</param>
        /// <returns>Resposta do envio</returns>
        public TOut Enviar<TOut>(EnvioFiscoBase objeto)
        {
            // The method name and argument list come from the object sent, so each fiscal type
            // chooses its own web method.
            return Executar<TOut>(objeto.MetodoEnviar, objeto.ParametrosEnvio);
        }

        /// <summary>
        /// Consulta o processamento do arquivo enviado    
        /// </summary>     
        /// <param name="recibo">Consulta com o recibo do envio</param>   
        /// <returns>Retorna o resultado da consulta</returns> 
        public TOutManutencao Consultar<TOutManutencao>(ConsultaPendencias.ConsultarProcessamentoArquivo recibo)
        {
            // The query goes out as its text form, a single argument.
            return Executar<TOutManutencao>(recibo.MetodoEnviar, new object[] { recibo.ToText() });
        }

        #endregion Métodos
    }
}
