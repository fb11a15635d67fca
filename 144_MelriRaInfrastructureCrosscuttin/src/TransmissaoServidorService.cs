/*
 * Transmits fiscal files to a state web service and sorts the local copies according to the
 * answer. Inicializar must run first, because it sets the web service and certificate that the
 * other methods need, and those methods throw when one is missing. ExecutarTransmissao sends an
 * object on a background task. An accepted answer is saved as a receipt in the transmitted
 * folders. A rejection may trigger a receipt query through ExecutarConsulta, whose outcome either
 * deletes the pending file or moves it to the error folders. Each file step works on a main folder
 * and its backup twin, logging before it acts.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    using File = System.IO.File;
    public class TransmissaoServidorService<TIn, TOut, TOutManutencao> : TransmissaoService<TIn, TOut, TOutManutencao>
        where TIn : EnvioFisco<TIn>, new()
        where TOut : Resposta
        where TOutManutencao : RespostaManutencao
    {
        #region Campos

        /// <summary>
        /// Set only by Inicializar; AssinarObjeto and Assinar throw while it is null.
        /// </summary>
        private X509Certificate2 _certificado;
        /// <summary>
        /// Built by Inicializar for the given state code; ValidarWebService throws while it is
        /// null.
        /// </summary>
        private WebServicePafEcf _webService;

        #endregion Campos

        #region Métodos

        /// <summary>
        /// Inicializa os serviços
        /// </summary>
        /// <param name="codigoUf">O código do estado</param>
        /// <param name="certificado">Certificado digital</param>
        public void Inicializar(int codigoUf, X509Certificate2 certificado)
        {
            // Creating the web service reads the address configuration and builds its proxy, so
            // calling Inicializar again rebuilds it for the new state.
            _webService = new WebServicePafEcf(codigoUf);
            _certificado = certificado;
        }

        /// <summary>
        /// Consulta os objetos que estão na fila de espera
        /// </summary>
        /// <param name="recibo">Recibo de envio</param>
        /// <returns>Objeto com a lista de pendências</returns>
        public override TOutManutencao ExecutarConsulta(string recibo)
        {
            // The web service is checked before the query is built, so a missing Inicializar fails
            // here rather than inside the call.
            ValidarWebService();

            // The nested initializer sets Recibo on the Mensagem instance the query object already
            // holds, rather than creating a new one.
            var pendencia = new ConsultaPendencias.ConsultarProcessamentoArquivo { Mensagem = { Recibo = recibo } };

            return _webService.Consultar<TOutManutencao>(AssinarObjeto(pendencia));
        }

        /// <summary>
        /// Assina o objeto com o certificado digital
        /// </summary>
        /// <param name="consulta">Objeto a ser assinado</param>
        /// <returns>Objeto assinado</returns>
        private ConsultaPendencias.ConsultarProcessamentoArquivo AssinarObjeto(
            ConsultaPendencias.ConsultarProcessamentoArquivo consulta)
        {
            if (_certificado == null)
            {
                // Signing without a certificate is refused before any signature work starts.
                throw new Exception("Certificado digital inválido. Verifique!");
            }

            AssinaturaEnvioFisco.Assinar(consulta, _certificado);

            return consulta;
        }

        /// <summary>
        /// Valida se o webservice foi iniciado
        /// </summary>
        private void ValidarWebService()
        {
            if (_webService == null)
            {
                throw new Exception("WebService inválido. Verifique as configurações!");
            }
        }

        /// <summary>
        /// Assina o objeto com o certificado digital
        /// </summary>
        /// <param name="objeto">Lote com qr-codes</param>
        /// <returns>Objeto assinado</returns>
        public TIn Assinar(TIn objeto)
        {
            if (_certificado == null)
            {
                throw new Exception("Certificado digital inválido. Verifique!");
            }

            ValidarWebService();

            // The accreditation number from the state's service information is set before signing,
            // so it is already on the object when the signature is applied.
            objeto.SetarNumeroCredenciamento(_webService.Informacao.NumeroCredenciamento); //Número do Credenciamento

            AssinaturaEnvioFisco.Assinar(objeto, _certificado);

            return objeto;
        }

        /// <summary>
        /// Transmite o objeto para o fisco
        /// </summary>
        /// <param name="objeto">Objeto a ser transmitido</param>
        /// <returns>Retorna se a transmissão foi concluída</returns>
        public override Task<bool> ExecutarTransmissao(TIn objeto)
        {
            // The validation and the send run on a thread-pool task, so a missing web service or a
            // failure while sending reaches the caller through the returned task.
            return Task.Factory.StartNew(delegate
            {
                ValidarWebService();

                var resultado = _webService.Enviar<TOut>(objeto);

                // The answer is logged before any folder handling, so even a rejected or
                // unrecognised answer leaves a trace.
                SalvarLog(objeto, $"Arquivo enviado. Código retorno: {resultado.SituacaoProcessamentoCodigo}{resultado.Mensagem}. {resultado.SituacaoProcessamentoDescricao}");

                if (resultado.SituacaoProcessamentoCodigo != null)
                {
                    switch (resultado.SituacaoProcessamentoCodigo.Value)
                    {
                        // Codes 0 and 1 both count as accepted: the answer is stored as a receipt
                        // and true is returned.
                        case 0: //Recebido com sucesso
                        case 1: //Recebido com Pendência  
                            SalvarReciboEnviado(resultado, objeto);
                            return true;
                        // Code 2 means rejection, and the pending-file follow-up runs before false
                        // is returned.
                        case 2: //Arquivo rejeitado
                            RemoverArquivoPendente(resultado, objeto);
                            return false;
                    }
                }

                // Reached when the answer has no processing code or has a code outside 0 to 2.
                return resultado.SituacaoProcessamentoCodigo == 1;
            });
        }

        /// <summary>
        /// Remove da pasta pendente o arquivo enviado
        /// </summary>
        private void RemoverArquivoPendente(TOut resposta, TIn objeto)
        {
            // A rejection whose message lacks the "1009:" prefix leaves the files where they are.
            if (!resposta.Mensagem.Contains("1009:"))
            {
                return;
            }

            // The receipt from the rejected answer is queried again, and the query's own file
            // status decides where the pending file goes.
            var consultaPendencia = ExecutarConsulta(resposta.Recibo);

            SalvarLog(objeto, $"Consulta do recibo: {resposta.Recibo} - {consultaPendencia.SituacaoOperacaoCodigo} - {consultaPendencia.SituacaoOperacaoDescricao}");

            // When the query returns no Arquivo, the null matches no case and nothing is moved or
            // deleted.
            switch (consultaPendencia.Arquivo?.SituacaoProcessamentoCodigo)
            {
                case 1:
                    RemoverDaPastaPendente(objeto);
                    break;
                case 2:
                    MoverParaPastaErro(objeto);
                    break;
            }
        }

        /// <summary>
        /// Remove o arquivo da pendente e pendente do backup
        /// </summary>
        private void RemoverDaPastaPendente(TIn objeto)
        {
            try
            {
                SalvarLog(objeto,$"Removendo o arquivo: {objeto.Arquivo} da pasta Pendente");

                // The main pending copy is deleted first, so if that fails, the backup copy is
                // left untouched and the error is rethrown.
                File.Delete(Path.Combine(objeto.CaminhoPendentes, objeto.Arquivo));

                SalvarLog(objeto, $"Removendo o arquivo: {objeto.Arquivo} da pasta Pendente do Backup");

                File.Delete(Path.Combine(objeto.CaminhoPendentesBackup, objeto.Arquivo));
            }
            catch (Exception exception)
            {
                SalvarLog(objeto, "Erro no método RemoverArquivoPendente" + exception.Message);
                // The failure is logged and then rethrown, so it propagates out of the
                // transmission task.
                throw;
            }
        }

        /// <summary>
        /// Moves the pending file and its backup to the error folder and backup error folder,
        /// replacing any earlier file with the same name.
        /// </summary>
        private void MoverParaPastaErro(TIn objeto)
        {
            try
            {
                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta pendente para Erro");

                // File.Move throws when the target already exists, so a previous error copy is
                // deleted first.
                if (File.Exists(Path.Combine(objeto.CaminhoErros, objeto.Arquivo)))
                {
                    File.Delete(Path.Combine(objeto.CaminhoErros, objeto.Arquivo));
                }

                File.Move(Path.Combine(objeto.CaminhoPendentes, objeto.Arquivo), Path.Combine(objeto.CaminhoErros, objeto.Arquivo));

                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta pendente do Backup para Erro Backup");

                if (File.Exists(Path.Combine(objeto.CaminhoErrosBackup, objeto.Arquivo)))
                {
                    File.Delete(Path.Combine(objeto.CaminhoErrosBackup, objeto.Arquivo));
                }

                File.Move(Path.Combine(objeto.CaminhoPendentesBackup, objeto.Arquivo), Path.Combine(objeto.CaminhoErrosBackup, objeto.Arquivo));
            }
            catch (Exception exception)
            {
                SalvarLog(objeto, "Erro no método MoverArquivoPendenteErro" + exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Salva o recibo enviado nas pastas de recibos enviados
        /// </summary>
        /// <param name="resposta">Arquivo de resposta padrão SEFAZ</param>
        /// <param name="objeto">Arquivo para ser enviado</param>
        private void SalvarReciboEnviado(TOut resposta, TIn objeto)
        {
            try
            {
                // The answer and the sent object are wrapped together, and the wrapper supplies
                // the file name used in both transmitted folders.
                var respostaEnvio = new RespostaEnvio<TIn> { Resposta = resposta, EnvioFisco = objeto };

                SalvarLog(objeto, $"Salvando o arquivo: {respostaEnvio.NomeArquivo} da pasta Transmitido");

                HelperXml.GerarArquivo(respostaEnvio, Path.Combine(objeto.CaminhoTransmitidos, respostaEnvio.NomeArquivo));

                SalvarLog(objeto, $"Salvando o arquivo: {respostaEnvio.NomeArquivo} da pasta Transmitido do Backup");

                // The same receipt is written again to the backup transmitted folder; a failure in
                // the first write skips this one.
                HelperXml.GerarArquivo(respostaEnvio, Path.Combine(objeto.CaminhoTransmitidosBackup, respostaEnvio.NomeArquivo));
            }
            catch (Exception exception)
            {
                SalvarLog(objeto, "Erro no método SalvarReciboEnviado" + exception.Message);
                throw;
            }
        }
        #endregion Métodos
    }
}
