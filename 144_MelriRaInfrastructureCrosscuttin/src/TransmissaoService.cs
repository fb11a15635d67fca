/*
 * Keeps a folder-based queue of fiscal submissions, with a hidden backup copy of each folder, and
 * moves each file through the folders as it is sent and then checked. Salvar writes a new XML into
 * the pending folders. Transmitir sends each pending file through the abstract ExecutarTransmissao
 * and moves successes into the transmitted folders. Consultar starts a timer that runs
 * RodarConsulta, which queries each receipt file in the transmitted folder through
 * ExecutarConsulta and, by the returned status code, moves the submission to the sent or error
 * folders or just drops it. Folder paths are always read from a fresh TIn, so a subclass fixes its
 * folders through TIn's defaults, and the main folders are refilled from their backups before each
 * listing.
 */
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioEstoque;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    using File = System.IO.File;
    /// <summary>
    /// TIn needs a parameterless constructor because most methods build a new TIn just to read its
    /// folder paths, and the log path, rather than using the file being handled.
    /// </summary>
    public abstract class TransmissaoService<TIn, TOut, TOutManutencao>
        where TIn : EnvioFisco<TIn>, new()
        where TOut : Resposta
        where TOutManutencao : RespostaManutencao
    {
        /// <summary>
        /// Shared by the timer in Consultar and RodarConsulta, so that a tick arriving while a
        /// query pass is running is skipped instead of starting a second pass.
        /// </summary>
        private bool _rodandoConsulta = false;

        /// <summary>
        /// These four values are matched against SituacaoProcessamentoCodigo in RodarConsulta; any
        /// other code, or a missing one, takes the default branch and throws.
        /// </summary>
        protected const int CodigoAguardando = 0;
        protected const int CodigoSucesso = 1;
        protected const int CodigoErro = 2;
        protected const int CodigoCancelado = 3;

        /// <summary>
        /// Transmitir moves the file out of the pending folders only when this returns true; on
        /// false the file stays and is sent again on the next call.
        /// </summary>
        public abstract Task<bool> ExecutarTransmissao(TIn objeto);

        /// <summary>
        /// Receives the receipt string read from a receipt file; the response's Arquivo, which may
        /// be null, carries the status code and description that RodarConsulta branches on.
        /// </summary>
        public abstract TOutManutencao ExecutarConsulta(string envio);

        /// <summary>
        /// True only when the file is present both in the sent folder and in its backup; a copy in
        /// just one of them gives false.
        /// </summary>
        public bool VerificarExistenciaArquivoEnviadoTransmitido(TIn envioFisco)
        {
            bool retorno = File.Exists(Path.Combine(envioFisco.CaminhoEnviados, envioFisco.Arquivo)) && File.Exists(Path.Combine(envioFisco.CaminhoEnviadosBackup, envioFisco.Arquivo));
            bool retorno2 = File.Exists(Path.Combine(envioFisco.CaminhoEnviados, envioFisco.Arquivo)) && File.Exists(Path.Combine(envioFisco.CaminhoEnviadosBackup, envioFisco.Arquivo));
            return retorno || retorno2;
        }

        public void Salvar(TIn envioFisco)
        {
            // Transmitir and RodarConsulta log through LoggerFactory.CreateLog without setting a
            // factory themselves, so they rely on a current factory being set.
            LoggerFactory.SetCurrent(new NetFramework.Logging.TraceSourceLogFactory());

            ValidarDiretorios(envioFisco);

            // The file is written only when it is in neither sent folder, so a submission already
            // confirmed is not queued again; a file already pending is overwritten.
            if (!(File.Exists(Path.Combine(envioFisco.CaminhoEnviados, envioFisco.Arquivo)) || File.Exists(Path.Combine(envioFisco.CaminhoEnviadosBackup, envioFisco.Arquivo))))
            {
                var xmlTransmissao = Path.Combine(envioFisco.CaminhoPendentes, envioFisco.Arquivo);
                var xmlTransmissaoBackup = Path.Combine(envioFisco.CaminhoPendentesBackup, envioFisco.Arquivo);

                // The same content goes to the main and the hidden backup pending folder, so
                // ObterArquivosPendentes can restore the main copy if it is deleted.
                HelperXml.GerarArquivo(envioFisco, xmlTransmissao);
                HelperXml.GerarArquivo(envioFisco, xmlTransmissaoBackup);
                LoggerFactory.CreateLog().LogInfo($"Arquivo criado: {xmlTransmissao}", Array.Empty<object>());
            }
        }

        /// <summary>
        /// Safe to call repeatedly: CreateDirectory returns existing folders unchanged, so every
        /// call only re-applies the Hidden attribute to the backup folders. The log folder is not
        /// created here.
        /// </summary>
        private static void ValidarDiretorios(TIn envioFisco)
        {
            Directory.CreateDirectory(envioFisco.CaminhoBackup).Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            Directory.CreateDirectory(envioFisco.CaminhoPendentesBackup).Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            Directory.CreateDirectory(envioFisco.CaminhoEnviadosBackup).Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            Directory.CreateDirectory(envioFisco.CaminhoRecibosBackup).Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            Directory.CreateDirectory(envioFisco.CaminhoTransmitidosBackup).Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            Directory.CreateDirectory(envioFisco.CaminhoErrosBackup).Attributes = FileAttributes.Hidden | FileAttributes.Directory;

            // The main working folders are created without the Hidden attribute.
            Directory.CreateDirectory(envioFisco.CaminhoPendentes);
            Directory.CreateDirectory(envioFisco.CaminhoEnviados);
            Directory.CreateDirectory(envioFisco.CaminhoRecibos);
            Directory.CreateDirectory(envioFisco.CaminhoTransmitidos);
            Directory.CreateDirectory(envioFisco.CaminhoErros);
        }

        public async Task<string> Transmitir()
        {
            // This instance is never filled in; it only supplies folder paths and the texts used
            // in the returned messages.
            TIn objeto = new TIn();
            ValidarDiretorios(objeto);
            List<string> listaArquivos = ObterArquivosPendentes().ToListEmptyWhenNull();
            // With no pending files, ValidarEnvioArquivoPendentes either throws, when error files
            // exist, or returns its success text, which makes this condition true and gives the
            // "nothing pending" message. With pending files it is not called here.
            if (!listaArquivos.Any() && ValidarEnvioArquivoPendentes(objeto).Contains("transmitido com sucesso"))
            {
                return $"Nenhum arquivo com informações {objeto.MensagemTransmissao} pendente para transmissão.";
            }

            foreach (var arquivoPendente in listaArquivos)
            {
                // Deserialization is outside the try, so a file that cannot be read ends the loop
                // and leaves Transmitir with the exception.
                TIn envioFisco = HelperXml.DeserializeFromXmlFile<TIn>(arquivoPendente);
                try
                {
                    // Receives the path of the pending XML before the transmission is made.
                    envioFisco.Compactar(arquivoPendente);
                    SalvarLog(envioFisco, $"Transmitindo arquivo: {envioFisco.Arquivo}");
                    var resultado = await ExecutarTransmissao(envioFisco);

                    SalvarLog(envioFisco, resultado ? $"Resultado da transmissão do arquivo: {envioFisco.Arquivo} é: Sucesso" : $"Resultado da transmissão do arquivo: {envioFisco.Arquivo} é: Falha");

                    if (resultado)
                    {
                        // Any exception from the move, rethrown by MoverArquivoTransmitido, is
                        // caught below, so the loop goes on to the next file.
                        MoverArquivoTransmitido(envioFisco);
                    }
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Erro ao transmitir arquivo fisco.", ex, Array.Empty<object>());
                }
            }

            // Runs after every file has been tried: it throws with the pending message when the
            // error folder holds any file, otherwise it returns the success text.
            return ValidarEnvioArquivoPendentes(objeto);
        }

        /// <summary>
        /// Any file in the backup folder that is missing from the main pending folder is copied
        /// back (never overwriting), then the main folder's full paths are returned in string
        /// order, so backups are included in the listing.
        /// </summary>
        public IOrderedEnumerable<string> ObterArquivosPendentes()
        {
            TIn objeto = new TIn();
            ValidarDiretorios(objeto);

            var filesBackup = Directory.GetFiles(objeto.CaminhoPendentesBackup);

            foreach (var file in filesBackup)
            {
                if (!File.Exists(Path.Combine(objeto.CaminhoPendentes, Path.GetFileName(file))))
                {
                    File.Copy(file, Path.Combine(objeto.CaminhoPendentes, Path.GetFileName(file)), false);
                }
            }

            return Directory.GetFiles(objeto.CaminhoPendentes).OrderBy(x => x);
        }

        /// <summary>
        /// Same restore-then-list pattern as ObterArquivosPendentes, applied to the error folders.
        /// </summary>
        public IOrderedEnumerable<string> ObterArquivosErros()
        {
            TIn objeto = new TIn();
            ValidarDiretorios(objeto);

            var filesBackup = Directory.GetFiles(objeto.CaminhoErrosBackup);

            foreach (var file in filesBackup)
            {
                if (!File.Exists(Path.Combine(objeto.CaminhoErros, Path.GetFileName(file))))
                {
                    File.Copy(file, Path.Combine(objeto.CaminhoErros, Path.GetFileName(file)), false);
                }
            }

            return Directory.GetFiles(objeto.CaminhoErros).OrderBy(x => x);
        }

        /// <summary>
        /// The main copy is moved before the backup copy; if the first move throws, the backup
        /// stays in pending and the error is logged and rethrown to Transmitir.
        /// </summary>
        private void MoverArquivoTransmitido(TIn objeto)
        {
            try
            {
                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta Pendente");
                File.Move(Path.Combine(objeto.CaminhoPendentes, objeto.Arquivo), Path.Combine(objeto.CaminhoTransmitidos, objeto.Arquivo));

                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta Pendente do Backup");
                File.Move(Path.Combine(objeto.CaminhoPendentesBackup, objeto.Arquivo), Path.Combine(objeto.CaminhoTransmitidosBackup, objeto.Arquivo));
            }
            catch(Exception ex)
            {
                SalvarLog(objeto, "Erro no método MoverArquivoTransmitido" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Any count above zero throws an Exception carrying the message; zero or a negative count
        /// passes. Being virtual, a subclass can replace this check.
        /// </summary>
        public virtual void ValidarQuantidadeDeArquivosPendentes(string mensagem, int numeroArquivos)
        {
            if (numeroArquivos > 0)
            {
                throw new Exception(mensagem);
            }
        }

        /// <summary>
        /// Counts the error files, and reads the first one, in path order, only to put its
        /// reference date in the message. For ReducaoZ the date uses FormatoData.AaaaMmDd, for
        /// Estoque FormatoData.AaaaMm; for any other TIn, or with no error files, informacao stays
        /// empty.
        /// </summary>
        private string ValidarEnvioArquivoPendentes(TIn envioFisco)
        {
            IOrderedEnumerable<string> listaArquivos = ObterArquivosErros();
            string informacao = string.Empty;
            var primeiroArquivo = listaArquivos.FirstOrDefault();

            if (primeiroArquivo.IsNotNull())
            {
                if (envioFisco is ReducaoZ)
                {
                    informacao = (HelperXml.Ler(primeiroArquivo, typeof(ReducaoZ)) as ReducaoZ)?.Mensagem.Ecf.DadoReducaoZ.DataReferencia.FormatarData(Enum.FormatoData.AaaaMmDd);
                }
                else if (envioFisco is Estoque)
                {
                    informacao = (HelperXml.Ler(primeiroArquivo, typeof(Estoque)) as Estoque)?.Mensagem.DadoEstoque.DataReferencia.FormatarData(Enum.FormatoData.AaaaMm);
                }
            }

            // With 2 error files the message starts "HÁ 2 ARQUIVOS COM INFORMAÇÕES …" and ends
            // with the command text followed by the date taken from the first file.
            var mensagem = $"HÁ {listaArquivos.Count()} ARQUIVOS COM INFORMAÇÕES {envioFisco.MensagemTransmissao} PENDENTES " +
                $"DE TRANSMISSÃO AO FISCO. O CONTRIBUINTE PODE TRANSMITIR OS ARQUIVOS PELO " +
                $"MENU FISCAL POR MEIO DO COMANDO 'TRANSMITIR ARQUIVO {envioFisco.MensagemComando} {informacao}' ";

            // Throws whenever the count is above zero, so the success text below is returned only
            // when the error folder is empty.
            ValidarQuantidadeDeArquivosPendentes(mensagem, listaArquivos.Count());

            return $"Arquivo com Informações {envioFisco.MensagemTransmissao} transmitido com sucesso.";
        }

        /// <summary>
        /// The interval is 30 seconds when AmbienteTeste.IsValid and 5 minutes otherwise; Interval
        /// waits one full period before the first tick.
        /// </summary>
        public void Consultar()
        {
            var Sincronizacao = (AmbienteTeste.IsValid) ? TimeSpan.FromSeconds(30) : TimeSpan.FromMinutes(5);

            var consultar = Observable
                .Interval(Sincronizacao)
                .Where(o => !_rodandoConsulta)
                .Subscribe(o =>
                {
                    RodarConsulta();
                });
        }

        private void RodarConsulta()
        {
            // Ensures every folder exists before the transmitted folder is listed.
            ValidarDiretorios(new TIn());

            var listaArquivosFora = HelperIEnumerable.ToListEmptyWhenNull(RetornarArquivosEnviadosTransmitidos());
            List<string> listaArquivos = listaArquivosFora;
            if ((listaArquivos != null && listaArquivos.Count() > 0))
            {
                // Set only when there is something to query, so idle ticks leave the flag
                // unchanged.
                _rodandoConsulta = true;

                foreach (string keyPasta in listaArquivos)
                {
                    // Each receipt file holds a RespostaEnvio wrapping the original submission and
                    // the response with its receipt; it is read outside the try below.
                    RespostaEnvio<TIn> objeto = HelperXml.DeserializeFromXmlFile<RespostaEnvio<TIn>>(keyPasta);

                    try
                    {
                        SalvarLog(objeto.EnvioFisco, $"Consultando arquivo: {objeto.NomeArquivo} - Recibo {objeto.Resposta.Recibo}");
                        TOutManutencao resposta = ExecutarConsulta(objeto.Resposta.Recibo);
                        // When Arquivo is null the code compares as null, which is not
                        // CodigoSucesso, so the "Falha" text is logged with an empty code.
                        SalvarLog(objeto.EnvioFisco, resposta.Arquivo?.SituacaoProcessamentoCodigo == CodigoSucesso ? $"Resultado da consulta do arquivo: {objeto.NomeArquivo} - Recibo {objeto.Resposta.Recibo} é: Sucesso" : $"Resultado da consulta do arquivo: {objeto.NomeArquivo} - Recibo {objeto.Resposta.Recibo} é: Falha {resposta.Arquivo?.SituacaoProcessamentoCodigo}");

                        // A null Arquivo gives a null switch value, which matches no case and goes
                        // to default.
                        switch (resposta.Arquivo?.SituacaoProcessamentoCodigo)
                        {
                            case CodigoAguardando:
                                SalvarLog(objeto.EnvioFisco, $"Recibo {objeto.Resposta.Recibo}: Aguardando.");
                                break;

                            // Success saves the receipt response, moves the submission from
                            // transmitted to sent (so Salvar will not queue it again), deletes the
                            // receipt and submission from the transmitted folders, and clears any
                            // earlier copy from the error folders.
                            case CodigoSucesso:
                                SalvarLog(objeto.EnvioFisco, $"Recibo {objeto.Resposta.Recibo}: Sucesso.");
                                SalvarRecibo(resposta);
                                MoverArquivoEnviado(objeto.EnvioFisco);
                                RemoverArquivoTransmitido(objeto);
                                RemoverArquivoErro(objeto);
                                break;

                            case CodigoErro:
                                SalvarLog(objeto.EnvioFisco, $"Recibo {objeto.Resposta.Recibo}: Erro - {resposta.Arquivo?.SituacaoProcessamentoCodigo}. {resposta.Arquivo?.SituacaoProcessamentoDescricao}");

                                // A description containing "4005" moves the submission to sent
                                // like a success, but no receipt is saved and the error folders
                                // are left as they are.
                                if (resposta.Arquivo.SituacaoProcessamentoDescricao.Contains("4005"))
                                {
                                    MoverArquivoEnviado(objeto.EnvioFisco);
                                    RemoverArquivoTransmitido(objeto);
                                }
                                else if (resposta.Arquivo.SituacaoProcessamentoDescricao.Contains("4002") || resposta.Arquivo.SituacaoProcessamentoDescricao.Contains("4011"))
                                {
                                    // For "4002" or "4011" the files are only deleted from the
                                    // transmitted folders; the submission goes neither to sent nor
                                    // to errors.
                                    RemoverArquivoTransmitido(objeto);
                                }
                                else
                                {
                                    // Any other error moves the submission to the error folders,
                                    // where it makes ValidarEnvioArquivoPendentes throw until a
                                    // later success for the same file name clears it.
                                    MoverArquivoTransmitidoErro(objeto.EnvioFisco);
                                    RemoverArquivoTransmitido(objeto);
                                }
                                break;

                            case CodigoCancelado:
                                SalvarLog(objeto.EnvioFisco, $"Recibo {objeto.Resposta.Recibo}: Cancelado - {resposta.Arquivo?.SituacaoProcessamentoCodigo}. {resposta.Arquivo?.SituacaoProcessamentoDescricao}");
                                // A cancelled submission is only deleted from the transmitted
                                // folders and is not put back into pending or errors.
                                RemoverArquivoTransmitido(objeto);
                                break;

                            default:
                                // The exception is caught below, so the receipt stays in the
                                // transmitted folder and is queried again on a later tick.
                                throw new Exception($"Situação processamento código não implementado: {resposta.Arquivo?.SituacaoProcessamentoCodigo}");
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerFactory.CreateLog().LogError("Erro ao consultar recibo do arquivo fisco.", ex, Array.Empty<object>());
                    }
                    finally
                    {
                        _rodandoConsulta = false;
                    }
                }

                _rodandoConsulta = false;
            }
        }

        /// <summary>
        /// Restores missing main copies from the transmitted backup without overwriting, then keeps
        /// only paths containing "Recibo_", which leaves out submission files whose names lack it.
        /// </summary>
        private IOrderedEnumerable<string> RetornarArquivosEnviadosTransmitidos()
        {
            TIn objeto = new TIn();
            ValidarDiretorios(objeto);

            var filesBackup = Directory.GetFiles(objeto.CaminhoTransmitidosBackup);

            foreach (var file in filesBackup)
            {
                if (!File.Exists(Path.Combine(objeto.CaminhoTransmitidos, Path.GetFileName(file))))
                {
                    File.Copy(file, Path.Combine(objeto.CaminhoTransmitidos, Path.GetFileName(file)), false);
                }
            }

            return Directory.GetFiles(objeto.CaminhoTransmitidos).Where(x => x.Contains("Recibo_")).OrderBy(x => x);
        }

        /// <summary>
        /// An existing file in the destination is deleted first because File.Move throws when the
        /// target exists. The main move is unconditional and throws if the transmitted copy is
        /// missing; the backup move happens only when the backup copy exists.
        /// </summary>
        private void MoverArquivoEnviado(TIn objeto)
        {
            try
            {
                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta Transmitido");
                if (File.Exists(Path.Combine(objeto.CaminhoEnviados, objeto.Arquivo)))
                {
                    File.Delete(Path.Combine(objeto.CaminhoEnviados, objeto.Arquivo));
                }
                File.Move(Path.Combine(objeto.CaminhoTransmitidos, objeto.Arquivo), Path.Combine(objeto.CaminhoEnviados, objeto.Arquivo));

                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta Transmitido do Backup");

                if (File.Exists(Path.Combine(objeto.CaminhoEnviadosBackup, objeto.Arquivo)))
                {
                    File.Delete(Path.Combine(objeto.CaminhoEnviadosBackup, objeto.Arquivo));
                }

                if (File.Exists(Path.Combine(objeto.CaminhoTransmitidosBackup, objeto.Arquivo)))
                {
                    File.Move(Path.Combine(objeto.CaminhoTransmitidosBackup, objeto.Arquivo), Path.Combine(objeto.CaminhoEnviadosBackup, objeto.Arquivo));
                }
            }
            catch (Exception ex)
            {
                SalvarLog(objeto, "Erro no método MoverArquivoEnviado" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Deletes both the receipt file and the submission file from the transmitted folders.
        /// File.Delete does not throw for a missing file, so the main deletes also cover a
        /// submission already moved by MoverArquivoEnviado or MoverArquivoTransmitidoErro.
        /// </summary>
        private void RemoverArquivoTransmitido(RespostaEnvio<TIn> objeto)
        {
            TIn envioFisco = new TIn();
            try
            {
                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.NomeArquivo} da pasta Transmitido");
                File.Delete(Path.Combine(envioFisco.CaminhoTransmitidos, objeto.NomeArquivo));

                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.EnvioFisco.Arquivo} da pasta Transmitido");
                File.Delete(Path.Combine(envioFisco.CaminhoTransmitidos, objeto.EnvioFisco.Arquivo));

                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.NomeArquivo} da pasta Transmitido do Backup");
                if (File.Exists(Path.Combine(envioFisco.CaminhoTransmitidosBackup, objeto.NomeArquivo)))
                {
                    File.Delete(Path.Combine(envioFisco.CaminhoTransmitidosBackup, objeto.NomeArquivo));
                }

                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.EnvioFisco.Arquivo} da pasta Transmitido do Backup");
                if (File.Exists(Path.Combine(envioFisco.CaminhoTransmitidosBackup, objeto.EnvioFisco.Arquivo)))
                {
                    File.Delete(Path.Combine(envioFisco.CaminhoTransmitidosBackup, objeto.EnvioFisco.Arquivo));
                }
            }
            catch (Exception ex)
            {
                SalvarLog(envioFisco, "Erro no método RemoverArquivoTransmitido" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Called only after a successful query, to delete the receipt name and the submission name
        /// from both error folders; missing files are ignored by File.Delete.
        /// </summary>
        private void RemoverArquivoErro(RespostaEnvio<TIn> objeto)
        {
            TIn envioFisco = new TIn();
            try
            {
                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.NomeArquivo} da pasta Erro");
                File.Delete(Path.Combine(envioFisco.CaminhoErros, objeto.NomeArquivo));

                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.EnvioFisco.Arquivo} da pasta Erro");
                File.Delete(Path.Combine(envioFisco.CaminhoErros, objeto.EnvioFisco.Arquivo));

                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.NomeArquivo} da pasta Erro do Backup");
                File.Delete(Path.Combine(envioFisco.CaminhoErrosBackup, objeto.NomeArquivo));

                SalvarLog(envioFisco, $"Removendo o arquivo: {objeto.EnvioFisco.Arquivo} da pasta Erro do Backup");
                File.Delete(Path.Combine(envioFisco.CaminhoErrosBackup, objeto.EnvioFisco.Arquivo));
            }
            catch (Exception ex)
            {
                SalvarLog(envioFisco, "Erro no método RemoverArquivoErro" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Same steps as MoverArquivoEnviado, with the error folders as the destination: existing
        /// targets are deleted first, the main move is unconditional and the backup move is
        /// guarded.
        /// </summary>
        private void MoverArquivoTransmitidoErro(TIn objeto)
        {
            try
            {
                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta Transmitido para Erro");
                if (File.Exists(Path.Combine(objeto.CaminhoErros, objeto.Arquivo)))
                {
                    File.Delete(Path.Combine(objeto.CaminhoErros, objeto.Arquivo));
                }
                File.Move(Path.Combine(objeto.CaminhoTransmitidos, objeto.Arquivo), Path.Combine(objeto.CaminhoErros, objeto.Arquivo));

                SalvarLog(objeto, $"Movendo o arquivo: {objeto.Arquivo} da pasta Transmitido do Backup para Erro Backup");
                if (File.Exists(Path.Combine(objeto.CaminhoErrosBackup, objeto.Arquivo)))
                {
                    File.Delete(Path.Combine(objeto.CaminhoErrosBackup, objeto.Arquivo));
                }

                if (File.Exists(Path.Combine(objeto.CaminhoTransmitidosBackup, objeto.Arquivo)))
                {
                    File.Move(Path.Combine(objeto.CaminhoTransmitidosBackup, objeto.Arquivo), Path.Combine(objeto.CaminhoErrosBackup, objeto.Arquivo));
                }
            }
            catch (Exception ex)
            {
                SalvarLog(objeto, "Erro no método MoverArquivoTransmitidoErro" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// A null response saves nothing. The name is a "yyyyMMdd_HHmmss_" timestamp, the receipt,
        /// "_" and the TIn type name, for example "&lt;timestamp&gt;ABC_ReducaoZ.xml" for receipt
        /// ABC; a null Arquivo leaves the receipt part empty. The same file goes to the receipts
        /// folder and its backup.
        /// </summary>
        public virtual void SalvarRecibo(TOutManutencao resposta)
        {
            if (resposta is null)
                return;

            TIn envioFisco = new TIn();
            ValidarDiretorios(envioFisco);

            string dataArquivo = DateTime.Now.ToString("yyyyMMdd_HHmmss_");
            string nomeArquivo = dataArquivo + resposta.Arquivo?.Recibo + "_" + envioFisco.GetType().Name + ".xml";
            HelperXml.GerarArquivo(resposta, Path.Combine(envioFisco.CaminhoRecibos, nomeArquivo));
            HelperXml.GerarArquivo(resposta, Path.Combine(envioFisco.CaminhoRecibosBackup, nomeArquivo));
        }

        /// <summary>
        /// Appends to one file per day, "Log_" plus today's yyyyMMdd plus ".txt", joined with a
        /// backslash. Each line has the current time in general format, the TIn type name, the
        /// message and a final period. The log folder must already exist, since AppendText does not
        /// create folders.
        /// </summary>
        protected void SalvarLog(TIn objeto, string mensagem)
        {
            using (StreamWriter sw = File.AppendText(objeto.CaminhoLogs + "\\Log_" + DateTime.Today.ToString("yyyyMMdd") + ".txt"))
            {
                sw.WriteLine($"{DateTime.Now:G}:({objeto.GetType().Name}) - {mensagem}.");
            }
        }
    }
}
