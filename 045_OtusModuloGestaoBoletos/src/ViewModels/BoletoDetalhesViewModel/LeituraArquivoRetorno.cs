/*
 * Imports bank return files for one account's boletos, matching each record to a boleto and then
 * settling its receivable installment, recording the status reported by the bank, or noting the
 * record as not found. A caller builds the object with Init and the Com* methods, then calls
 * LerArquivoRetorno, which asks the user for files and hands LerArquivo to the process service
 * with RetornoLerArquivo as the completion callback. LerArquivo picks the CNAB240 or CNAB400
 * reader from the account's layout, passes each file's changed boletos to the update action, and
 * at the end moves the files to a processed folder. Every record produces a summary item in
 * Resumos, replaced per usoEmpresa value, and the completion callback shows these through the
 * navigation action.
 */
namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    using MelriRa.Application.Main.Dto.Financeiros.Boleto;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
    using MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo;
    using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
    using MelriRa.Infrastructure.Crosscutting.Boleto.Enums;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Service;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// Resumos is filled across all files of a run and nothing in this class clears it, so reusing
    /// an instance carries earlier summaries into the next import.
    /// </summary>
    public class LeituraArquivoRetorno
    {
        /// <summary>
        /// Account being imported: supplies the bank code, the return layout, the account number
        /// checked against CNAB400 files, the default file directory and the Descricao used for the
        /// fallback processed folder.
        /// </summary>
        private ContaDto _conta;
        /// <summary>
        /// Used without a null check in LerArquivoRetorno, so it must be set before that call.
        /// </summary>
        private IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Channel for every boleto lookup and for the settlement call to the receivable service.
        /// </summary>
        private IWService _service;
        /// <summary>
        /// Called directly, without a null check, whenever Resumos has items, so it must be set
        /// before any file yields a record; it gets the items and a title.
        /// </summary>
        private Action<IEnumerable<ItemResumoViewModel>, string> _navegarResumo;
        /// <summary>
        /// Optional, since it is invoked with ?.; called once per file whose reader returned a
        /// non-empty list.
        /// </summary>
        private Action<IEnumerable<BoletoDto>> _atualizarBoletosProcessados;

        /// <summary>
        /// Private, so instances come only from Init; Resumos starts empty here.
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

        /// <summary>
        /// Each Com* step stores its argument and returns the same instance, so the steps chain in
        /// any order before LerArquivoRetorno.
        /// </summary>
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

        public LeituraArquivoRetorno ComActioNavegarResumo(Action<IEnumerable<ItemResumoViewModel>, string> navegarResumo)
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
        /// Throws before any work if the dialog was cancelled (ObterArquivos returns null) or no
        /// file was opened; otherwise reading is registered with the process service and
        /// RetornoLerArquivo receives its outcome.
        /// </summary>
        public void LerArquivoRetorno()
        {
            IEnumerable<Stream> arquivos = ObterArquivos();

            if (arquivos.IsNull() || !arquivos.Any())
            {
                throw new Exception("Nenhum arquivo selecionado!");
            }

            // The lambda captures _conta and the streams opened by the dialog; LerArquivo closes
            // and moves them.
            _executarProcessoService.AdicionarProcesso(
                () => LerArquivo(_conta, arquivos),
                this.RetornoLerArquivo);
        }

        private void LerArquivo(ContaDto conta, IEnumerable<Stream> arquivosRetorno)
        {
            int bancoCodigo = conta.Agencia.Banco.Codigo;
            // The layout is found by the code configured on the agency's boleto settings; it
            // decides which reader handles every file in this run.
            var LayoutsArquivo = LayoutsArquivoRemessaRetorno.Dados.FirstOrDefault(x => x.Codigo.Equals(conta.Agencia.Boleto.LayoutArquivoRemessaRetorno.Codigo));
            IBanco bancoBoleto = new Banco(bancoCodigo);

            try
            {
                IEnumerable<BoletoDto> boletosAtualizados = null;

                // Files are processed one after another; an exception from a reader (no detail
                // records, account mismatch, undeterminable credit date) stops the loop, so later
                // files are not read, while the finally block still tries to move every selected
                // file.
                foreach (var arquivoRetorno in arquivosRetorno)
                {
                    // Both checks run independently; if the layout is neither type,
                    // boletosAtualizados keeps its previous value.
                    if (LayoutsArquivo.Is<CNAB240>())
                    {
                        boletosAtualizados = LerRetornoCnab240(arquivoRetorno, bancoBoleto, conta);
                    }

                    if (LayoutsArquivo.Is<CNAB400>())
                    {
                        boletosAtualizados = LerRetornoCnab400(arquivoRetorno, bancoBoleto, conta);
                    }

                    // The update action runs once per file with that file's list, not once for the
                    // whole run.
                    if (boletosAtualizados.IsNotNull() && boletosAtualizados.Any())
                    {
                        _atualizarBoletosProcessados?.Invoke(boletosAtualizados);    
                    }

                    // Closed once its records are handled; MoverArquivos later moves it by its
                    // path.
                    arquivoRetorno.Close();
                }
            }
            finally
            {
                // In finally so the move is attempted whether reading succeeded or threw;
                // MoverArquivos swallows its own errors, so a reading exception still propagates
                // unchanged.
                MoverArquivos(arquivosRetorno);
            }
        }

        /// <summary>
        /// Moves every selected file into a "Processados" subfolder named by month and year (format
        /// MMyyyy) under the configured return directory, or under ArquivosRetorno/&lt;account
        /// Descricao&gt; next to the executable when none is configured.
        /// </summary>
        private void MoverArquivos(IEnumerable<Stream> arquivosRetorno)
        {
            try
            {
                // Path.Combine is applied to the chosen base directory, then "Processados", then
                // the month-year folder name.
                string destino = Path.Combine(!string.IsNullOrEmpty(_conta.Agencia.Boleto.DiretorioArquivoRetorno) ? 
                _conta.Agencia.Boleto.DiretorioArquivoRetorno :
                Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "ArquivosRetorno", _conta.Descricao), "Processados", DateTime.Now.ToString("MMyyyy"));

                // Directory.CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(destino))
                {
                    Directory.CreateDirectory(destino);
                }

                foreach (var filestream in arquivosRetorno)
                {
                    // The file name is the last piece after splitting the stream's full path on
                    // backslashes; the file keeps its name in the destination.
                    string[] arquivoSemCaminho = filestream.To<FileStream>().Name.Split('\\');
                    File.Move(filestream.To<FileStream>().Name, Path.Combine(destino, arquivoSemCaminho.Last()));
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Reads a CNAB240 return and resolves each detail's boleto in order: by usoEmpresa as an
        /// id, by nosso número within the account, by a shortened nosso número, then by document
        /// number. The result holds only boletos whose status was changed without a settlement
        /// call.
        /// </summary>
        private IEnumerable<BoletoDto> LerRetornoCnab240(Stream arquivoRetorno, IBanco bancoBoleto, ContaDto conta)
        {
            List<BoletoDto> boletosAtualizados = new List<BoletoDto>();
            ArquivoRetornoCNAB240 arquivo = new ArquivoRetornoCNAB240();
            arquivo.Solucao = TipoSolucao.Protesto;
            arquivo.LerArquivoRetorno(bancoBoleto, arquivoRetorno);

            // A file with no detail records throws and aborts the whole run.
            if (!arquivo.ListaDetalhes.ToListEmptyWhenNull().Any())
            {
                throw new Exception($"Nenhum registro a ser processado no arquivo {arquivoRetorno.To<FileStream>().Name}.");
            }

            foreach (var detalhe in arquivo.ListaDetalhes)
            {
                // Both identifiers come from segment T; usoEmpresa is passed through LimparEspacos
                // and lowercased, so summary deduplication compares the normalized text.
                string nossoNumero = detalhe.SegmentoT.NossoNumero?.Trim();
                string usoEmpresa = detalhe.SegmentoT.UsoEmpresa?.LimparEspacos()?.ToLower();

                // Records without a nosso número only get a summary line with the bank status; the
                // complementary check below skips lookup for them.
                if (nossoNumero.IsNull())
                {
                    AdicionarItemResumoNossoNumeroNulo(detalhe.SegmentoT.StatusProcessamentoDoBoleto, detalhe.SegmentoT.ValorTitulo, detalhe.SegmentoT.DataVencimento, detalhe.SegmentoT.NumeroDocumento?.Trim(), usoEmpresa, false, DateTime.MinValue);
                }
                
                if (!nossoNumero.IsNull())
                {
                    BoletoDto boleto = null;

                    // Only a usoEmpresa of exactly 24 characters is tried as a boleto id.
                    if (!string.IsNullOrWhiteSpace(usoEmpresa) && usoEmpresa.Length == 24)
                    {
                        boleto = ObterBoletoPorIdParaQuitar(usoEmpresa);
                    }
                    // BoletoDtoNull is the service's not-found result, so both it and null move on
                    // to the next lookup.
                    if (boleto.IsNull() || boleto.Is<BoletoDtoNull>())
                    {
                        boleto = ObterBoletoParaQuitar(nossoNumero, conta.Id);
                    }
                    if (boleto.Is<BoletoDtoNull>())
                    {
                        // Retries with the text returned by CopiarTexto over the first Length - 1
                        // positions; the shortened number is also what later summaries show.
                        nossoNumero = nossoNumero.CopiarTexto(0, nossoNumero.Length - 1, true);
                        boleto = ObterBoletoParaQuitar(nossoNumero.Trim(), conta.Id);
                    }
                    if (boleto.IsNull() || boleto.Is<BoletoDtoNull>())
                    {
                        // This lookup catches service errors and returns BoletoDtoNull, so a
                        // failure here leads to the not-found summary instead of aborting the
                        // file.
                        boleto = ObterBoletoPorDocumentoParaQuitar(detalhe.SegmentoT.NumeroDocumento, detalhe.SegmentoT.NossoNumero);
                    }
                    
                    if (boleto.Is<BoletoDtoNull>())
                    {
                        // No boleto matched any lookup: a "not found" summary is recorded with the
                        // file's values.
                        AdicionarItemResumoBoletoNulo(nossoNumero, detalhe.SegmentoT.ValorTitulo, detalhe.SegmentoT.DataVencimento, detalhe.SegmentoT.NumeroDocumento?.Trim(), usoEmpresa, detalhe.SegmentoT.NomeSacado?.Trim(), false, DateTime.MinValue);
                    }
                    else if (boleto.SituacaoBoleto == SituacaoBoleto.Liquidado || !boleto.ParcelaRecebimento.Situacao.PodeSerQuitada)
                    {
                        // Already settled in the system or the installment cannot be settled: only
                        // the bank status is recorded and the summary shows the installment's
                        // stored settlement date and value.
                        boleto.SituacaoBoleto = detalhe.SegmentoT.StatusProcessamentoDoBoleto;
                        AdicionarBoletoAtualizado(boletosAtualizados, boleto);
                        AdicionarItemResumoQuitado(boleto.ParcelaRecebimento.DataQuitacao, boleto.ParcelaRecebimento.ValorQuitacao, boleto.NossoNumero, boleto.ParcelaRecebimento, boleto.SituacaoBoleto.RetornarDescricao(), usoEmpresa, boleto.Antecipado, boleto.DataAntecipacao);
                    }
                    else if (detalhe.SegmentoT.StatusProcessamentoDoBoleto == SituacaoBoleto.Liquidado)
                    {
                        // The bank reports payment: the credit date from segment U is used,
                        // falling back to the occurrence date when the credit date is
                        // DateTime.MinValue, and the installment is settled through the service.
                        BaixarBoleto(detalhe.SegmentoU.DataCredito == DateTime.MinValue ? detalhe.SegmentoU.DataOcorrencia : detalhe.SegmentoU.DataCredito, detalhe.SegmentoU.ValorPagoPeloSacado, detalhe.SegmentoT.StatusProcessamentoDoBoleto,
                            nossoNumero, boleto, detalhe.SegmentoT.UsoEmpresa.Trim());
                    }
                    else
                    {
                        // Any other bank status is copied to the boleto and reported with document
                        // number "Documento-Ordem".
                        boleto.SituacaoBoleto = detalhe.SegmentoT.StatusProcessamentoDoBoleto;
                        AdicionarBoletoAtualizado(boletosAtualizados, boleto);
                        AdicionarItemResumoBoletoNaoLiquidado(nossoNumero,
                                detalhe.SegmentoT.ValorTitulo, detalhe.SegmentoT.DataVencimento, $"{boleto.ParcelaRecebimento.Documento}-{boleto.ParcelaRecebimento.Ordem}",
                                detalhe.SegmentoT.StatusProcessamentoDoBoleto, usoEmpresa, detalhe.SegmentoT.NomeSacado?.Trim(), boleto.Antecipado, boleto.DataAntecipacao);
                    }
                }
            }

            return boletosAtualizados;
        }

        /// <summary>
        /// Keeps one entry per boleto Id: an earlier entry with the same Id is removed (Remove on a
        /// missing item does nothing) and the latest boleto is appended, so the last record in the
        /// file wins.
        /// </summary>
        private static void AdicionarBoletoAtualizado(ICollection<BoletoDto> boletosAtualizados, BoletoDto boleto)
        {
            BoletoDto boletoAtualizado = 
                boletosAtualizados.FirstOrDefault(x => x.Id == boleto.Id);

            boletosAtualizados.Remove(boletoAtualizado);
            boletosAtualizados.Add(boleto);
        }

        /// <summary>
        /// Same matching flow as the CNAB240 reader, with CNAB400 fields, an account check before
        /// the loop, and a numeric retry instead of the shortened-number retry; there is no
        /// document-number lookup.
        /// </summary>
        private IEnumerable<BoletoDto> LerRetornoCnab400(Stream arquivoRetorno, IBanco bancoBoleto, ContaDto conta)
        {
            List<BoletoDto> boletosAtualizados = new List<BoletoDto>();
            ArquivoRetornoCNAB400 arquivo = new ArquivoRetornoCNAB400();
            arquivo.LerArquivoRetorno(bancoBoleto, arquivoRetorno);

            if (!arquivo.ListaDetalhes.ToListEmptyWhenNull().Any())
            {
                throw new Exception($"Nenhum registro a ser processado no arquivo {arquivoRetorno.To<FileStream>().Name}.");
            }

            // The account check runs only when the first detail carries a non-zero account; it
            // compares it with the agency account number converted by ToInt and throws on
            // mismatch.
            if (arquivo.ListaDetalhes.FirstOrDefault().Conta  != 0)
            {
                if (!arquivo.ListaDetalhes.FirstOrDefault().Conta.Equals(conta.Agencia.NumeroConta.ToInt()))
                {
                    throw new Exception($"Conta do arquivo diferente da conta selecionada.");
                }
            }

            foreach (var detalhe in arquivo.ListaDetalhes)
            {
                // The nosso número is cleaned by RemoverPontoBarraHifen and trimmed before any
                // lookup.
                string nossoNumero = detalhe.NossoNumero.RemoverPontoBarraHifen()?.Trim();
                string usoEmpresa = detalhe.UsoEmpresa?.LimparEspacos()?.ToLower();
                
                if (nossoNumero.IsNull())
                {
                    AdicionarItemResumoNossoNumeroNulo(detalhe.StatusProcessamentoDoBoleto, detalhe.ValoTitulo, detalhe.DataVencimento,detalhe.NumeroDocumento?.Trim(), usoEmpresa, false, DateTime.MinValue);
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
                        int numeroParsed;
                        // The retry strips leading zeros: "000123" parses to 123 and is looked up
                        // as "123"; text that is not numeric or exceeds int.MaxValue leaves 0, so
                        // no retry is made.
                        int.TryParse(nossoNumero, out numeroParsed);
                        if (numeroParsed > 0)
                        {
                            nossoNumero = numeroParsed.ToString();
                            boleto = ObterBoletoParaQuitar(nossoNumero, conta.Id);    
                        }
                    }

                    if (boleto.Is<BoletoDtoNull>())
                    {
                        // The not-found summary here shows ValorPago rather than the title value.
                        AdicionarItemResumoBoletoNulo(nossoNumero, detalhe.ValorPago, detalhe.DataVencimento, detalhe.NumeroDocumento?.Trim(), usoEmpresa, detalhe.NomeSacado?.Trim(), false, DateTime.MinValue);
                    }
                    else if (boleto.SituacaoBoleto == SituacaoBoleto.Liquidado || !boleto.ParcelaRecebimento.Situacao.PodeSerQuitada)
                    {
                        // Unlike the CNAB240 path, the boleto is not added to boletosAtualizados
                        // in this branch; only the summary is recorded.
                        boleto.SituacaoBoleto = detalhe.StatusProcessamentoDoBoleto;
                        AdicionarItemResumoQuitado(boleto.ParcelaRecebimento.DataQuitacao, boleto.ParcelaRecebimento.ValorQuitacao, boleto.NossoNumero, boleto.ParcelaRecebimento, boleto.SituacaoBoleto.RetornarDescricao(), usoEmpresa, boleto.Antecipado, boleto.DataAntecipacao);
                    }
                    else if (detalhe.StatusProcessamentoDoBoleto == SituacaoBoleto.Liquidado)
                    {
                        // The settlement date comes from ObterDataQuitacao, which throws when no
                        // usable date exists and so aborts the run.
                        BaixarBoleto(ObterDataQuitacao(detalhe), detalhe.ValorPago, detalhe.StatusProcessamentoDoBoleto,
                                nossoNumero, boleto, detalhe.UsoEmpresa.Trim());
                    }
                    else
                    {
                        boleto.SituacaoBoleto = detalhe.StatusProcessamentoDoBoleto;
                        AdicionarBoletoAtualizado(boletosAtualizados, boleto);
                        // Here the document number is formatted as "Documento Ordem", with a space
                        // instead of a hyphen.
                        AdicionarItemResumoBoletoNaoLiquidado(nossoNumero, detalhe.ValorTitulo, detalhe.DataVencimento,$"{boleto.ParcelaRecebimento.Documento} {boleto.ParcelaRecebimento.Ordem}"
                                                                        , detalhe.StatusProcessamentoDoBoleto, usoEmpresa, detalhe.NomeSacado?.Trim(), boleto.Antecipado, boleto.DataAntecipacao);
                    }
                }
            }

            return boletosAtualizados;
        }

        /// <summary>
        /// Returns the first date that is not DateTime.MinValue, in the order credit, liquidation,
        /// occurrence; if all three are unset it throws with the nosso número.
        /// </summary>
        private DateTime ObterDataQuitacao(DetalheRetornoCNAB400 detalhe)
        {
            if (detalhe.DataCredito != DateTime.MinValue)
            {
                return detalhe.DataCredito;
            }
            else if (detalhe.DataLiquidacao != DateTime.MinValue)
            {
                return detalhe.DataLiquidacao;
            }
            else if (detalhe.DataOcorrencia != DateTime.MinValue)
            {
                return detalhe.DataOcorrencia;
            }

            throw new Exception($"Boleto {detalhe.NossoNumero}: não foi possível determinar a data de quitação.");
        }
        
        /// <summary>
        /// Builds the settlement DTO from the paid value, calls the receivable service, and records
        /// a settled summary using the receipt the service returns.
        /// </summary>
        private void BaixarBoleto(DateTime dataCredito, decimal valorPago, SituacaoBoleto statusProcessamentoBoleto, string nossoNumero, BoletoDto boleto, string usoEmpresa)
        {
            QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacaoDto = ObterDtoQuitacao(boleto, dataCredito, valorPago);
            RecebimentoBoletoDto recebimentoBoletoDto = Quitar(quitacaoDto);

            AdicionarItemResumoQuitado(dataCredito, valorPago, nossoNumero, recebimentoBoletoDto,
                                       statusProcessamentoBoleto.RetornarDescricao(), usoEmpresa, boleto.Antecipado, boleto.DataAntecipacao);
        }

        private void AdicionarItemResumoBoletoNaoLiquidado(string nossoNumero, decimal valor, DateTime dataVencimento,
                string numeroDocumento, SituacaoBoleto statusBoleto, string usoEmpresa, string nomeSacado, bool antecipado, DateTime dataAntecipacao)
        {
            // When an earlier summary exists for the same usoEmpresa it is replaced, unless that
            // summary is already settled, in which case this record adds nothing.
            if (!string.IsNullOrEmpty(usoEmpresa) && RemoverResumoExistente(usoEmpresa))
            {
                return;
            }

            Resumos.Adicionar(ItemResumoViewModel
                                    .Init()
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

        /// <summary>
        /// Returns true, keeping the existing item, when a summary with this usoEmpresa has the
        /// Liquidado description; otherwise removes any match and returns false. Example: a settled
        /// line followed by a record with the same usoEmpresa keeps the settled line; a pending
        /// line is replaced by the newer record.
        /// </summary>
        private bool RemoverResumoExistente(string usoEmpresa)
        {
            ItemResumoViewModel resumoExistente = Resumos.Itens.FirstOrDefault(x => x.UsoEmpresa == usoEmpresa);

            if (resumoExistente.IsNotNull())
            {
                if (resumoExistente.StatusProcessamentoBoleto == SituacaoBoleto.Liquidado.RetornarDescricao())
                {
                    return true;
                }

                Resumos.Remover(resumoExistente);
            }

            return false;
        }

        private void AdicionarItemResumoBoletoNulo(string nossoNumero, decimal valor, DateTime dataVencimento,
                string numeroDocumento, string usoEmpresa, string nomeSacado, bool antecipado, DateTime dataAntecipacao)
        {
            if (!string.IsNullOrEmpty(usoEmpresa) && RemoverResumoExistente(usoEmpresa))
            {
                return;
            }

            // CriarItemLancamentoNaoEncontrado builds the item for a record with no matching
            // boleto.
            Resumos.Adicionar(ItemResumoViewModel
                                    .Init()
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

        private void AdicionarItemResumoNossoNumeroNulo(SituacaoBoleto statusProcessamentoBoleto, decimal valor, DateTime dataVencimento,
                string numeroDocumento, string usoEmpresa, bool antecipado, DateTime dataAntecipacao)
        {
            if (!string.IsNullOrEmpty(usoEmpresa) && RemoverResumoExistente(usoEmpresa))
            {
                return;
            }

            Resumos.Adicionar(ItemResumoViewModel
                                    .Init()
                                    .ComStatusProcessamento(statusProcessamentoBoleto.RetornarDescricao())
                                    .ComValor(valor)
                                    .ComDataVencimento(dataVencimento)
                                    .ComNumeroDocumento(numeroDocumento)
                                    .ComUsoEmpresa(usoEmpresa)
                                    .ComAntecipado(antecipado)
                                    .ComDataAntecipacao(dataAntecipacao)
                                    .Criar());
        }

        private void AdicionarItemResumoQuitado(DateTime dataCredito, decimal valorCredito, string nossoNumero, RecebimentoBoletoDto recebimentoDto,
                string status, string usoEmpresa, bool antecipado, DateTime dataAntecipacao)
        {
            if (!string.IsNullOrEmpty(usoEmpresa) && RemoverResumoExistente(usoEmpresa))
            {
                return;
            }

            // Sacado, value and due date come from the receipt DTO, while the credit date and
            // credited value come from the file; the item is flagged as settled in the system.
            Resumos.Adicionar(ItemResumoViewModel
                                    .Init()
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
        /// Each lookup opens a channel through _service.Canal and blocks on .Result, so it runs
        /// synchronously inside the reading work.
        /// </summary>
        private BoletoDto ObterBoletoParaQuitar(string identificacaoTitulo, string contaReferencia)
        {
            return _service.Canal<IBoletoModuleService, Task<BoletoDto>>(async service =>
            {
                return await service.ObterBoletoParaQuitar(identificacaoTitulo, contaReferencia);
            }).Result;
        }

        private BoletoDto ObterBoletoPorIdParaQuitar(string id)
        {
            return _service.Canal<IBoletoModuleService, Task<BoletoDto>>(async service =>
            {
                return await service.ObterBoletoPorIdParaQuitar(id);
            }).Result;
        }

        private BoletoDto ObterBoletoPorDocumentoParaQuitar(string documento, string nossoNumero)
        {
            try
            {
                return _service.Canal<IBoletoModuleService, Task<BoletoDto>>(async service =>
                {
                    // Only the text before the first space of the document is sent: "1234 5" is
                    // searched as "1234".
                    return await service.ObterBoletoPorDocumentoParaQuitar(documento.Split(' ')[0].ToStringEmptyWhenNull().Trim(), nossoNumero.Trim());
                }).Result;
            }
            catch(Exception)
            {
                return new BoletoDtoNull();
            }
        }

        /// <summary>
        /// The settlement call returns synchronously, so no task is awaited here.
        /// </summary>
        private RecebimentoBoletoDto Quitar(QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacao)
        {
            return _service.Canal<IRecebimentoModuleService, RecebimentoBoletoDto>((service) =>
            {
                return service.QuitarParcelaRecebimentoBoleto(quitacao);
            });
        }
         
         /// <summary>
         /// Splits the difference between the paid value and the installment total into surcharge
         /// or discount. Example: a total of 100.00 paid with 103.50 gives Acrescimo 3.50 and
         /// Desconto 0; paid with 95.00 gives Desconto 5.00; an exact payment gives both 0.
         /// </summary>
         public QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto ObterDtoQuitacao(BoletoDto boleto, DateTime dataRecebimento, decimal valorQuitado)
        {
            decimal acrescimo = 0;
            decimal desconto = 0;
            decimal valorParcela = boleto.ParcelaRecebimento.ValorTotal;

            if (valorQuitado > valorParcela)
            {
                acrescimo = valorQuitado - valorParcela;
            }
            if (valorQuitado < valorParcela)
            {
                desconto = valorParcela - valorQuitado;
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
        /// Returns null when the dialog is not confirmed; otherwise one open stream per selected
        /// file, which the caller must close.
        /// </summary>
        private IEnumerable<Stream> ObterArquivos()
        {
           OpenFileDialog openFileDialog = SelecionarArquivoRetorno(_conta.Agencia.Boleto.DiretorioArquivoRetorno);
                 
            if (openFileDialog.ShowDialog() != DialogResult.OK)
              return null;

            var retorno = new List<Stream>();

            foreach (var file in openFileDialog.FileNames)
            {
                // OpenFile opens the file named by FileName, so setting it to each selected name
                // opens every file in turn.
                openFileDialog.FileName = file;
                if (openFileDialog.CheckFileExists)
                {
                    retorno.Add(openFileDialog.OpenFile());
                }
            }

            return retorno;
        }
        
        private static OpenFileDialog SelecionarArquivoRetorno(string caminhoArquivoRetorno)
        {
            // Multiselect allows several return files per run; the dialog starts in the account's
            // configured return directory.
            return new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um arquivo de retorno",
                Filter = "Arquivos de Retorno (*.ret;*.crt)|*.ret;*.crt|Todos Arquivos (*.*)|*.*",
                InitialDirectory = caminhoArquivoRetorno,
                Multiselect = true
            };
        }

        /// <summary>
        /// Receives the outcome of the reading work: an Exception is shown in a dialog, otherwise
        /// the summaries are shown if any exist.
        /// </summary>
        private void RetornoLerArquivo(object obj)
        {
            try
            {
                if (obj is Exception ex)
                {
                    throw ex;
                }

                if (Resumos.Itens.Any())
                {
                    _navegarResumo(Resumos.Itens, "Resumo da operação de importação do retorno");
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred, since errors from .Result arrive
                // wrapped in an AggregateException whose inner exception holds the service's
                // message.
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message, false, System.Windows.HorizontalAlignment.Center);
            }
        }
    }
}
