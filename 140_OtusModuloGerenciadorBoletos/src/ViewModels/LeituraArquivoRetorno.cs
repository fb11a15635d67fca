/*
 * Lets the user pick bank return files and settles or updates the boletos they report, building a
 * summary list for the screen. The caller chains Init and the Com... setters and then calls
 * LerArquivoRetorno. That call opens the chosen files and queues LerArquivo on the process
 * service. For each record, LerArquivo finds the matching boleto through the remote services and
 * then does one of three things: it records a settlement through Quitar, it collects the changed
 * boleto for the update callback, or it adds a row saying nothing was found or the boleto was
 * already paid. When processing ends, RetornoLerArquivo passes the collected rows to the
 * navigation callback, or shows the error in a dialog.
 */
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Enums;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    /// <summary>
    /// Configured through a fluent builder. ComConta must be called before LerArquivoRetorno,
    /// because the file dialog and the destination folder both read the account's boleto settings.
    /// The Resumos list lives as long as the instance, so rows from every file read through one
    /// instance build up in it.
    /// </summary>
    public class LeituraArquivoRetorno
    {
        private ContaDto _conta;
        private IExecutarProcessoService _executarProcessoService;
        private IWService _service;
        /// <summary>
        /// Receives the final summary rows, and is called only when at least one row exists.
        /// </summary>
        private Action<IEnumerable<ItemResumoViewModel>> _navegarResumo;
        /// <summary>
        /// Receives, per file, the boletos whose status changed without being paid; settled boletos
        /// go through Quitar instead.
        /// </summary>
        private Action<IEnumerable<BoletoDto>> _atualizarBoletosProcessados;

        /// <summary>
        /// Private so that instances are created only through Init.
        /// </summary>
        private LeituraArquivoRetorno()
        {
            Resumos = new Lista<ItemResumoViewModel>();
        }
        public Lista<ItemResumoViewModel> Resumos { get; set; }

        public static LeituraArquivoRetorno Init()
        {
            return new LeituraArquivoRetorno();
        }
        public LeituraArquivoRetorno ComConta(ContaDto conta)
        {
            _conta = conta;
            return this;
        }
        public LeituraArquivoRetorno ComExecutarProcessoService(IExecutarProcessoService executarProcessoService)
        {
            _executarProcessoService = executarProcessoService;
            return this;
        }
        public LeituraArquivoRetorno ComService(IWService service)
        {
            _service = service;
            return this;
        }
        public LeituraArquivoRetorno ComActioNavegarResumo(Action<IEnumerable<ItemResumoViewModel>> navegarResumo)
        {
            _navegarResumo = navegarResumo;
            return this;
        }
        public LeituraArquivoRetorno ComActionAtualizarBoletosProcessados(Action<IEnumerable<BoletoDto>> atualizarBoletosProcessados)
        {
            _atualizarBoletosProcessados = atualizarBoletosProcessados;
            return this;
        }
        /// <summary>
        /// Throws before anything is queued if the dialog was cancelled (null) or no file could be
        /// opened (empty list). Otherwise the streams are captured in the lambda and read later by
        /// the process service, with RetornoLerArquivo as the completion callback.
        /// </summary>
        public void LerArquivoRetorno()
        {
            var arquivos = ObterArquivos();
            if (arquivos.IsNull() || !arquivos.Any())
            {
                throw new Exception("Nenhum arquivo selecionado!");
            }
            _executarProcessoService.AdicionarProcesso(() => LerArquivo(_conta, arquivos), RetornoLerArquivo);
        }
        /// <summary>
        /// Files are read one by one with the parser chosen from the account's remittance/return
        /// layout. An exception from a file (no records, wrong account, no settlement date) stops
        /// the loop, and the finally block still moves all the selected files into the processed
        /// folder.
        /// </summary>
        private void LerArquivo(ContaDto conta, IEnumerable<Stream> arquivosRetorno)
        {
            var codigoBanco = conta.Agencia.Banco.Codigo;
            // Looks up the layout entry whose Codigo matches the one configured on the account's
            // agency.
            var layoutsArquivoRemessaRetorno = LayoutsArquivoRemessaRetorno.Dados.FirstOrDefault(x => x.Codigo.Equals(conta.Agencia.Boleto.LayoutArquivoRemessaRetorno.Codigo));
            var bancoBoleto = new Banco(codigoBanco);
            try
            {
                IEnumerable<BoletoDto> boletos = null;
                foreach (var arquivoRetorno in arquivosRetorno)
                {
                    if (layoutsArquivoRemessaRetorno.Is<CNAB240>())
                    {
                        boletos = LerRetornoCnab240(arquivoRetorno, bancoBoleto, conta);
                    }
                    if (layoutsArquivoRemessaRetorno.Is<CNAB400>())
                    {
                        boletos = LerRetornoCnab400(arquivoRetorno, bancoBoleto, conta);
                    }
                    // Each file's result is sent to the callback separately, so the callback runs
                    // once per file that has non-paid status changes.
                    if ((boletos.IsNotNull() && boletos.Any()))
                    {
                        _atualizarBoletosProcessados?.Invoke(boletos);
                    }
                    // The stream is closed before the move in the finally block, because the file
                    // is moved while it is not held open by this stream.
                    arquivoRetorno.Close();
                }
            }
            finally
            {
                MoverArquivos(arquivosRetorno);
            }
        }
        /// <summary>
        /// Builds the destination from the configured return directory. If that directory is empty,
        /// it falls back to ArquivosRetorno/&lt;account description&gt; beside the executable. A
        /// Processados subfolder and a month-year folder (two-digit month then four-digit year) are
        /// then appended. Every exception during the move is caught and discarded, so a failed move
        /// never replaces the reading result.
        /// </summary>
        private void MoverArquivos(IEnumerable<Stream> arquivosRetorno)
        {
            try
            {
                var caminhoParaMoverArquivo = Path.Combine(string.IsNullOrEmpty(_conta.Agencia.Boleto.DiretorioArquivoRetorno) ? Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "ArquivosRetorno", _conta.Descricao) : _conta.Agencia.Boleto.DiretorioArquivoRetorno, "Processados", DateTime.Now.ToString("MMyyyy"));
                if (!Directory.Exists(caminhoParaMoverArquivo))
                {
                    Directory.CreateDirectory(caminhoParaMoverArquivo);
                }
                foreach (var arquivo in arquivosRetorno)
                {
                    // Needs a FileStream to learn the original path; the file name is the text
                    // after the last backslash.
                    var arquivoMovido = arquivo.To<FileStream>();
                    var nomeArquivo = arquivoMovido.Name.Split('\\');
                    File.Move(arquivoMovido.Name, Path.Combine(caminhoParaMoverArquivo, nomeArquivo[nomeArquivo.Length - 1]));
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Parses a CNAB240 file and matches each detail to a boleto, trying the lookups in order.
        /// First comes the 24-character id in the company-use field. Next is the nosso número
        /// within the account, then a shortened form of that nosso número, and last the document
        /// number together with the raw nosso número. Paid records are settled immediately. Other
        /// statuses are written onto the boleto and returned for the update callback.
        /// </summary>
        private IEnumerable<BoletoDto> LerRetornoCnab240(Stream arquivoRetorno, IBanco bancoBoleto, ContaDto conta)
        {
            var boletosProcessados = new List<BoletoDto>();
            var arquivoRetornoCnab240 = new ArquivoRetornoCNAB240() { Solucao = TipoSolucao.CNAB240 };
            arquivoRetornoCnab240.LerArquivoRetorno(bancoBoleto, arquivoRetorno);
            // An empty or null detail list aborts the whole file with its path in the message.
            if (!arquivoRetornoCnab240.ListaDetalhes.ToListEmptyWhenNull().Any())
            {
                throw new Exception($"Nenhum registro a ser processado no arquivo {arquivoRetorno.To<FileStream>().Name}.");
            }
            foreach (var detalhe in arquivoRetornoCnab240.ListaDetalhes)
            {
                var nossoNumero = detalhe.SegmentoT.NossoNumero?.Trim();
                // Normalized with spaces cleared and lower case so it can act as the key for
                // summary rows in RemoverResumoExistente.
                var usoEmpresa = detalhe.SegmentoT.UsoEmpresa?.LimparEspacos()?.ToLower();
                if (nossoNumero.IsNull())
                {
                    AdicionarItemResumoNossoNumeroNulo(detalhe.SegmentoT.StatusProcessamentoDoBoleto, detalhe.SegmentoT.ValorTitulo, detalhe.SegmentoT.DataVencimento, detalhe.SegmentoT.NumeroDocumento?.Trim(), usoEmpresa, false, DateTime.MinValue);
                }
                if (!nossoNumero.IsNull())
                {
                    BoletoDto boleto = null;
                    // Only a 24-character company-use value is treated as a boleto id; any other
                    // value goes straight to the nosso número lookup.
                    if (!string.IsNullOrWhiteSpace(usoEmpresa) && usoEmpresa.Length == 24)
                    {
                        boleto = ObterBoletoPorIdParaQuitar(usoEmpresa);
                    }

                    if (boleto.IsNull() || boleto.Is<BoletoDtoNull>())
                    {
                        boleto = ObterBoletoParaQuitar(nossoNumero, conta.Id);
                    }

                    // This retry uses the text returned by CopiarTexto over Length - 1 characters.
                    // The value it returns also replaces nossoNumero for the rows added below.
                    if (boleto.Is<BoletoDtoNull>())
                    {
                        nossoNumero = nossoNumero.CopiarTexto(0, nossoNumero.Length - 1, true);
                        boleto = ObterBoletoParaQuitar(nossoNumero.Trim(), conta.Id);
                    }

                    if (boleto.IsNull() || boleto.Is<BoletoDtoNull>())
                    {
                        boleto = ObterBoletoPorDocumentoParaQuitar(detalhe.SegmentoT.NumeroDocumento, detalhe.SegmentoT.NossoNumero);
                    }

                    if (boleto.Is<BoletoDtoNull>())
                    {
                        AdicionarItemResumoBoletoNulo(nossoNumero, detalhe.SegmentoT.ValorTitulo, detalhe.SegmentoT.DataVencimento, detalhe.SegmentoT.NumeroDocumento?.Trim(), usoEmpresa, detalhe.SegmentoT.NomeSacado?.Trim(), false, DateTime.MinValue);
                        continue;
                    }

                    //BOLETO JÁ QUITADO OU SEM PERMISSÃO DE SER QUITADO
                    if (boleto.SituacaoBoleto == SituacaoBoleto.Pago || !boleto.ParcelaRecebimento.Situacao.PodeSerQuitada)
                    {
                        AdicionarItemResumoQuitado(boleto.ParcelaRecebimento.DataQuitacao, boleto.ParcelaRecebimento.ValorQuitacao, boleto.NossoNumero, boleto.ParcelaRecebimento, boleto.SituacaoBoleto.RetornarDescricao(), usoEmpresa, boleto.Antecipado, boleto.DataAntecipacao);
                        continue;
                    }

                    if (detalhe.SegmentoT.StatusProcessamentoDoBoleto == SituacaoBoleto.Pago)
                    {
                        // The settlement date is the credit date from segment U; when that is
                        // DateTime.MinValue (absent), the occurrence date is used instead.
                        BaixarBoleto(detalhe.SegmentoU.DataCredito == DateTime.MinValue ? detalhe.SegmentoU.DataOcorrencia : detalhe.SegmentoU.DataCredito, detalhe.SegmentoU.ValorPagoPeloSacado, detalhe.SegmentoT.StatusProcessamentoDoBoleto, nossoNumero, boleto, detalhe.SegmentoT.UsoEmpresa.Trim());
                        continue;
                    }

                    // The reported status is written onto the fetched boleto, and the boleto is
                    // handed to the caller rather than saved here.
                    boleto.SituacaoBoleto = detalhe.SegmentoT.StatusProcessamentoDoBoleto;
                    AdicionarBoletoAtualizado(boletosProcessados, boleto);
                    AdicionarItemResumoBoletoNaoLiquidado(nossoNumero, detalhe.SegmentoT.ValorTitulo, detalhe.SegmentoT.DataVencimento, $"{boleto.ParcelaRecebimento.Documento}-{boleto.ParcelaRecebimento.Ordem}", detalhe.SegmentoT.StatusProcessamentoDoBoleto, usoEmpresa, detalhe.SegmentoT.NomeSacado?.Trim(), boleto.Antecipado, boleto.DataAntecipacao);
                }
            }
            return boletosProcessados;
        }

        /// <summary>
        /// Keeps one entry per boleto Id, holding the last one seen. If no earlier entry exists,
        /// Remove is called with null, which leaves the list unchanged.
        /// </summary>
        private static void AdicionarBoletoAtualizado(ICollection<BoletoDto> boletosAtualizados, BoletoDto boleto)
        {
            var boletoExistenteProcessado = boletosAtualizados.FirstOrDefault(x => x.Id == boleto.Id);
            boletosAtualizados.Remove(boletoExistenteProcessado);
            boletosAtualizados.Add(boleto);
        }

        /// <summary>
        /// Works like the CNAB240 reader over the flat CNAB400 detail, with two differences. It
        /// first checks the account number of the first detail, and its fallback lookup strips
        /// leading zeros instead of using the document number.
        /// </summary>
        private IEnumerable<BoletoDto> LerRetornoCnab400(Stream arquivoRetorno, IBanco bancoBoleto, ContaDto conta)
        {
            var boletosProcessados = new List<BoletoDto>();
            var arquivoRetornoCnab400 = new ArquivoRetornoCNAB400();
            arquivoRetornoCnab400.LerArquivoRetorno(bancoBoleto, arquivoRetorno);
            if (!arquivoRetornoCnab400.ListaDetalhes.ToListEmptyWhenNull().Any())
            {
                throw new Exception($"Nenhum registro a ser processado no arquivo {arquivoRetorno.To<FileStream>().Name}.");
            }
            // A first detail with account 0 skips the check; otherwise it must equal the agency's
            // account number converted to int, or the file is rejected.
            if (arquivoRetornoCnab400.ListaDetalhes.FirstOrDefault().Conta != 0)
            {
                if (!arquivoRetornoCnab400.ListaDetalhes.FirstOrDefault().Conta.Equals(conta.Agencia.NumeroConta.ToInt()))
                {
                    throw new Exception($"Conta do arquivo diferente da conta selecionada.");
                }
            }

            foreach (var detalhe in arquivoRetornoCnab400.ListaDetalhes)
            {
                // Dots, slashes and hyphens are removed from nosso número before trimming.
                var nossoNumero = detalhe.NossoNumero.RemoverPontoBarraHifen()?.Trim();
                var usoEmpresa = detalhe.UsoEmpresa?.LimparEspacos()?.ToLower();
                if (nossoNumero.IsNull())
                {
                    AdicionarItemResumoNossoNumeroNulo(detalhe.StatusProcessamentoDoBoleto, detalhe.ValoTitulo, detalhe.DataVencimento, detalhe.NumeroDocumento?.Trim(), usoEmpresa, false, DateTime.MinValue);
                }
                if (!nossoNumero.IsNull())
                {
                    BoletoDto boleto = null;
                    if (!string.IsNullOrWhiteSpace(usoEmpresa) && usoEmpresa.Length == 24)
                    {
                        boleto = ObterBoletoPorIdParaQuitar(usoEmpresa);
                    }

                    if (boleto.IsNull() || boleto.Is<BoletoDtoNull>())
                    {
                        boleto = ObterBoletoParaQuitar(nossoNumero, conta.Id);
                    }

                    if (boleto.Is<BoletoDtoNull>())
                    {
                        // Retries with leading zeros removed, for example "000123" parses to 123
                        // and is looked up as "123". Text that does not parse, or parses to 0 or
                        // less, gets no retry.
                        var nossoNumeroComZero = 0;
                        int.TryParse(nossoNumero, out nossoNumeroComZero);
                        if (nossoNumeroComZero > 0)
                        {
                            nossoNumero = nossoNumeroComZero.ToString();
                            boleto = ObterBoletoParaQuitar(nossoNumero, conta.Id);
                        }
                    }
                    if (boleto.Is<BoletoDtoNull>())
                    {
                        // Unlike the CNAB240 branch, the row for a boleto that was not found shows
                        // the amount paid rather than the face value.
                        AdicionarItemResumoBoletoNulo(nossoNumero, detalhe.ValorPago, detalhe.DataVencimento, detalhe.NumeroDocumento?.Trim(), usoEmpresa, detalhe.NomeSacado?.Trim(), false, DateTime.MinValue);
                        continue;
                    }
                    //BOLETO JÁ QUITADO OU SEM PERMISSÃO DE SER QUITADO
                    if (boleto.SituacaoBoleto == SituacaoBoleto.Pago || !boleto.ParcelaRecebimento.Situacao.PodeSerQuitada)
                    {
                        AdicionarItemResumoQuitado(boleto.ParcelaRecebimento.DataQuitacao, boleto.ParcelaRecebimento.ValorQuitacao, boleto.NossoNumero, boleto.ParcelaRecebimento, boleto.SituacaoBoleto.RetornarDescricao(), usoEmpresa, boleto.Antecipado, boleto.DataAntecipacao);
                        continue;
                    }
                    if (detalhe.StatusProcessamentoDoBoleto == SituacaoBoleto.Pago)
                    {
                        BaixarBoleto(ObterDataQuitacao(detalhe), detalhe.ValorPago, detalhe.StatusProcessamentoDoBoleto, nossoNumero, boleto, detalhe.UsoEmpresa.Trim());
                        continue;
                    }
                    boleto.SituacaoBoleto = detalhe.StatusProcessamentoDoBoleto;
                    AdicionarBoletoAtualizado(boletosProcessados, boleto);
                    AdicionarItemResumoBoletoNaoLiquidado(nossoNumero, detalhe.ValorTitulo, detalhe.DataVencimento, $"{boleto.ParcelaRecebimento.Documento} {boleto.ParcelaRecebimento.Ordem}", detalhe.StatusProcessamentoDoBoleto, usoEmpresa, detalhe.NomeSacado?.Trim(), boleto.Antecipado, boleto.DataAntecipacao);
                }
            }
            return boletosProcessados;
        }

        /// <summary>
        /// Picks the first date that is not DateTime.MinValue, in this order: credit, then
        /// liquidation, then occurrence. If all three are absent the record cannot be settled and
        /// the whole file stops with this exception.
        /// </summary>
        private DateTime ObterDataQuitacao(DetalheRetornoCNAB400 detalhe)
        {
            if (detalhe.DataCredito != DateTime.MinValue)
            {
                return detalhe.DataCredito;
            }
            if (detalhe.DataLiquidacao != DateTime.MinValue)
            {
                return detalhe.DataLiquidacao;
            }
            if (detalhe.DataOcorrencia != DateTime.MinValue)
            {
                return detalhe.DataOcorrencia;
            }
            throw new Exception($"Boleto {detalhe.NossoNumero}: não foi possível determinar a data de quitação.");
        }

        /// <summary>
        /// Settles the installment on the server and builds the summary row from the returned
        /// receipt, so the row reflects the server's data for document, payer and due date.
        /// </summary>
        private void BaixarBoleto(DateTime dataCredito, decimal valorPago, SituacaoBoleto statusProcessamentoBoleto, string nossoNumero, BoletoDto boleto, string usoEmpresa)
        {
            var quitacao = ObterDtoQuitacao(boleto, dataCredito, valorPago);
            var recebimento = Quitar(quitacao);
            AdicionarItemResumoQuitado(dataCredito, valorPago, nossoNumero, recebimento, statusProcessamentoBoleto.RetornarDescricao(), usoEmpresa, boleto.Antecipado, boleto.DataAntecipacao);
        }

        /// <summary>
        /// Each AdicionarItemResumo... method first calls RemoverResumoExistente with the same
        /// company-use key. A paid row already under that key is kept and the new row is dropped.
        /// Any other existing row is replaced.
        /// </summary>
        private void AdicionarItemResumoBoletoNaoLiquidado(string nossoNumero, decimal valor, DateTime dataVencimento, string numeroDocumento, SituacaoBoleto statusBoleto, string usoEmpresa, string nomeSacado, bool antecipado, DateTime dataAntecipacao)
        {
            var removido = RemoverResumoExistente(usoEmpresa);
            if (removido)
            {
                return;
            }
            Resumos.Adicionar(
                ItemResumoViewModel.Init()
                    .ComNossoNumero(nossoNumero)
                    .ComValor(valor)
                    .ComDataVencimento(dataVencimento)
                    .ComNumeroDocumento(numeroDocumento)
                    .ComStatusProcessamento(statusBoleto.RetornarDescricao())
                    .ComUsoEmpresa(usoEmpresa)
                    .ComSacado(nomeSacado)
                    .ComAntecipado(antecipado)
                    .ComDataAntecipacao(dataAntecipacao)
                    .Criar());
        }

        private void AdicionarItemResumoBoletoNulo(string nossoNumero, decimal valor, DateTime dataVencimento, string numeroDocumento, string usoEmpresa, string nomeSacado, bool antecipado, DateTime dataAntecipacao)
        {
            var removido = RemoverResumoExistente(usoEmpresa);
            if (removido)
            {
                return;
            }
            Resumos.Adicionar(
                ItemResumoViewModel.Init()
                    .ComNossoNumero(nossoNumero)
                    .ComValor(valor)
                    .ComDataVencimento(dataVencimento)
                    .ComNumeroDocumento(numeroDocumento)
                    .ComUsoEmpresa(usoEmpresa)
                    .ComSacado(nomeSacado)
                    .ComAntecipado(antecipado)
                    .ComDataAntecipacao(dataAntecipacao)
                    .CriarItemLancamentoNaoEncontrado());
        }

        private void AdicionarItemResumoNossoNumeroNulo(SituacaoBoleto statusProcessamentoBoleto, decimal valor, DateTime dataVencimento, string numeroDocumento, string usoEmpresa, bool antecipado, DateTime dataAntecipacao)
        {
            var removido = RemoverResumoExistente(usoEmpresa);
            if (removido)
            {
                return;
            }
            Resumos.Adicionar(
                ItemResumoViewModel.Init()
                    .ComStatusProcessamento(statusProcessamentoBoleto.RetornarDescricao())
                    .ComValor(valor)
                    .ComDataVencimento(dataVencimento)
                    .ComNumeroDocumento(numeroDocumento)
                    .ComUsoEmpresa(usoEmpresa)
                    .ComAntecipado(antecipado)
                    .ComDataAntecipacao(dataAntecipacao)
                    .Criar());
        }

        /// <summary>
        /// Used both for boletos settled by this file and for boletos that were already paid or
        /// could not be settled. In both cases the row is flagged as settled in the system.
        /// </summary>
        private void AdicionarItemResumoQuitado(DateTime dataCredito, decimal valorCredito, string nossoNumero, RecebimentoBoletoDto recebimentoDto, string status, string usoEmpresa, bool antecipado, DateTime dataAntecipacao)
        {
            var removido = RemoverResumoExistente(usoEmpresa);
            if (removido)
            {
                return;
            }
            Resumos.Adicionar(
                ItemResumoViewModel.Init()
                    .ComStatusProcessamento(status)
                    .ComNumeroDocumento($"{recebimentoDto.Documento}-{recebimentoDto.Ordem}")
                    .ComNossoNumero(nossoNumero)
                    .ComSacado(recebimentoDto.Pessoa.Nome)
                    .ComValor(recebimentoDto.Valor)
                    .ComDataVencimento(recebimentoDto.DataVencimento)
                    .ComDataCredito(dataCredito)
                    .ComValorCredito(valorCredito)
                    .SetarQuitadoNoSistema(true)
                    .ComUsoEmpresa(usoEmpresa)
                    .ComAntecipado(antecipado)
                    .ComDataAntecipacao(dataAntecipacao)
                    .Criar());
        }

        /// <summary>
        /// Summary rows are keyed by company-use value. Null keys match each other, so records
        /// without that field also replace one another. For example, if a record with status
        /// "entrada confirmada" is followed by a paid record with the same key, the first row is
        /// removed and the paid row stays. If the paid row came first, the later record is dropped.
        /// </summary>
        private bool RemoverResumoExistente(string usoEmpresa)
        {
            var resumoBoletoNulo = Resumos.Itens.FirstOrDefault(x => x.UsoEmpresa == usoEmpresa);
            if (resumoBoletoNulo.IsNotNull())
            {
                if (resumoBoletoNulo.StatusProcessamentoBoleto == SituacaoBoleto.Pago.RetornarDescricao())
                {
                    return true;
                }
                Resumos.Remover(resumoBoletoNulo);
            }
            return false;
        }

        /// <summary>
        /// Blocks on the Task result, so the lookup runs synchronously inside the queued process.
        /// </summary>
        private BoletoDto ObterBoletoParaQuitar(string identificacaoTitulo, string contaReferencia)
        {
            return _service.Canal<IBoletoModuleService, Task<BoletoDto>>(
                async (service) =>
                {
                    return await service.ObterBoletoParaQuitar(identificacaoTitulo, contaReferencia);
                }).Result;
        }

        private BoletoDto ObterBoletoPorIdParaQuitar(string id)
        {
            return _service.Canal<IBoletoModuleService, Task<BoletoDto>>(
                async (service) =>
                {
                    return await service.ObterBoletoPorIdParaQuitar(id);
                }).Result;
        }

        /// <summary>
        /// Sends only the first space-separated token of the document number. Every failure,
        /// including a null document or nosso número, becomes the BoletoDtoNull marker, so the
        /// caller then reports the boleto as not found.
        /// </summary>
        private BoletoDto ObterBoletoPorDocumentoParaQuitar(string documento, string nossoNumero)
        {
            try
            {
                return _service.Canal<IBoletoModuleService, Task<BoletoDto>>(
                    async (service) =>
                    {
                        return await service.ObterBoletoPorDocumentoParaQuitar(documento.Split(' ')[0].ToStringEmptyWhenNull().Trim(), nossoNumero.Trim());
                    }).Result;
            }
            catch (Exception)
            {
                return new BoletoDtoNull();
            }
        }

        private RecebimentoBoletoDto Quitar(QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacao)
        {
            return _service.Canal<IRecebimentoModuleService, RecebimentoBoletoDto>((service) => service.QuitarParcelaRecebimentoBoleto(quitacao));
        }

        /// <summary>
        /// Splits the difference between the amount paid and the installment total into surcharge
        /// or discount. For example, with a total of 100.00, a payment of 102.50 gives a surcharge
        /// of 2.50 and no discount. A payment of 95.00 gives a discount of 5.00, and an exact
        /// payment gives zero for both.
        /// </summary>
        public QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto ObterDtoQuitacao(BoletoDto boleto, DateTime dataRecebimento, decimal valorQuitado)
        {
            var acrescimo = 0.00m;
            var desconto = 0.00m;
            var valorTotal = boleto.ParcelaRecebimento.ValorTotal;
            if (valorQuitado > valorTotal)
            {
                acrescimo = valorQuitado - valorTotal;
            }
            if (valorQuitado < valorTotal)
            {
                desconto = valorTotal - valorQuitado;
            }

            return new QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto
            {
                ParcelaReferencia = boleto.ParcelaRecebimento.Id,
                Conta = boleto.ParcelaRecebimento.Conta,
                Desconto = desconto,
                EspeciePagamento = boleto.ParcelaRecebimento.EspeciePagamento,
                Acrescimo = acrescimo,
                DataHora = dataRecebimento,
                ValorQuitado = valorQuitado
            };
        }
        /// <summary>
        /// Returns null when the dialog is not confirmed. Otherwise it opens every selected file
        /// and returns the open streams, which LerArquivo then closes.
        /// </summary>
        private IEnumerable<Stream> ObterArquivos()
        {
            var openFileDialog = SelecionarArquivoRetorno(_conta.Agencia.Boleto.DiretorioArquivoRetorno);

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var arquivos = new List<Stream>();
                foreach (var arquivo in openFileDialog.FileNames)
                {
                    // OpenFile opens the file named by FileName, so FileName is set to each
                    // selection in turn.
                    openFileDialog.FileName = arquivo;
                    if (openFileDialog.CheckFileExists)
                    {
                        arquivos.Add(openFileDialog.OpenFile());
                    }
                }
                return arquivos;
            }
            return null;

        }
        /// <summary>
        /// Multiselect allows several files to be read in one run. The filter lists .ret and .crt
        /// files first, with an all-files option after them.
        /// </summary>
        private static OpenFileDialog SelecionarArquivoRetorno(string caminhoArquivoRetorno)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "";
            openFileDialog.Title = "Selecione um arquivo de retorno";
            openFileDialog.Filter = "Arquivos de Retorno (*.ret;*.crt)|*.ret;*.crt|Todos Arquivos (*.*)|*.*";
            openFileDialog.InitialDirectory = caminhoArquivoRetorno;
            openFileDialog.Multiselect = true;
            return openFileDialog;
        }
        /// <summary>
        /// Receives the process result; an Exception object is rethrown so it reaches the same
        /// dialog as any other error.
        /// </summary>
        private void RetornoLerArquivo(object obj)
        {
            try
            {
                var excecao = obj as Exception;
                if (excecao.IsNotNull())
                {
                    throw excecao;
                }

                // Navigation happens only when there are rows, so a run that produced no rows
                // returns silently.
                if (Resumos.Itens.Any())
                {
                    _navegarResumo(Resumos.Itens);
                }
            }
            catch (Exception erro)
            {
                // Shows the inner exception's message when there is one, so errors wrapped during
                // processing still show the underlying cause.
                DialogoFactory.MostrarDialogoConfirma(erro.InnerException?.Message ?? erro.Message, false, System.Windows.HorizontalAlignment.Center);
            }
        }
    }
}
