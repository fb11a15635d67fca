/*
 * Decides whether the boleto receipts of a movement, invoice or CT-e can be printed, asks the
 * user, and builds a single PDF file for them. Each public entry point keeps only receipts flagged
 * IsBoleto. The printing paths ask a yes/no question before calling ImprimirBoletos, which shows a
 * loader and opens the file built by ObterArquivoBoletos. That method splits receipts into those
 * emitted through DePagar and those rendered locally through the proxy service set by
 * ComBoletoProxyService, and merges the two PDFs when both kinds are present. Each DePagar
 * emission also checks the credit balance, throttled per set of receipt ids by a static ten-minute
 * cache.
 */
using DevExpress.Xpf.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Importacoes;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Built fluently: call Init, then ComBoletoProxyService. The proxy service must be set before
    /// any receipt not emitted through DePagar reaches ObterArquivoBoletos, because those receipts
    /// are turned into proxies through it.
    /// </summary>
    public class ImpressaoBoletoService
    {
        /// <summary>
        /// Static, so the service set through any instance is the one every instance uses.
        /// </summary>
        private static IBoletoProxyService _boletoProxyService;

        public static ImpressaoBoletoService Init()
        {
            return new ImpressaoBoletoService();
        }

        public ImpressaoBoletoService ComBoletoProxyService(IBoletoProxyService boletoProxyService)
        {
            _boletoProxyService = boletoProxyService;
            return this;
        }

        /// <summary>
        /// Returns the PDF path without asking the user or opening the file. It gives an empty
        /// string for null input or when PodeImprimirBoletos rejects the movement, and null if
        /// generation failed, after the error is shown in a dialog.
        /// </summary>
        public string ObterPdfBoletos(MovimentacaoDto movimentacao)
        {
            if (HelperObject.IsNull(movimentacao))
                return string.Empty;

            var recebimentos = movimentacao.PagamentosRecebimentos.OfType<RecebimentoDto>().Where(x => x.IsBoleto);

            if (PodeImprimirBoletos(movimentacao, recebimentos))
                return ObterArquivoBoletos(recebimentos);

            return string.Empty;
        }

        public void VerificarImpressaoBoletos(MovimentacaoDto movimentacao)
        {
            if (HelperObject.IsNull(movimentacao))
                return;

            var recebimentos = movimentacao.PagamentosRecebimentos.OfType<RecebimentoDto>().Where(x => x.IsBoleto);

            if (!PodeImprimirBoletos(movimentacao, recebimentos))
                return;

            // The movement's receipts are reloaded by id from the receipt module so that emission
            // works on complete records; only RecebimentoDto results are kept.
            var recebimentosCompletos = DadosSistema.GetService().Canal<IRecebimentoModuleService, IEnumerable<PagamentoRecebimentoDto>>(service => service.ObterPorId(recebimentos.Select(x => x.Id).ToArray())).OfType<RecebimentoDto>();

            // Chooses singular or plural wording for the question from how many complete receipts
            // came back.
            var tipoVinculoRecebimento = recebimentosCompletos.Count() > 1 ? "parcelas vinculadas" : "parcela vinculada";

            var imprimirBoletos = DialogoFactory.MostrarDialogoSimNao($"{movimentacao.ToText} possui {tipoVinculoRecebimento} à uma conta que emite boletos bancários. Gostaria de imprimir os boletos neste momento?");

            if (imprimirBoletos == MessageBoxResult.Yes)
                ImprimirBoletos(recebimentosCompletos);
        }

        /// <summary>
        /// Unlike the movement path, there is no type or situation check here; only boleto receipts
        /// due today or later are offered.
        /// </summary>
        public void VerificarImpressaoBoletosFaturaFiscal(IEnumerable<RecebimentoDto> recebimentoDtos)
        {
            if (HelperObject.IsNull(recebimentoDtos) || !recebimentoDtos.Any())
                return;

            var recebimentos = recebimentoDtos.Where(x => x.IsBoleto && x.DataVencimento >= DateTime.Today);

            if (!recebimentos.Any())
                return;

            var recebimentosCompletos = DadosSistema.GetService().Canal<IRecebimentoModuleService, IEnumerable<PagamentoRecebimentoDto>>(service => service.ObterPorId(recebimentos.Select(x => x.Id).ToArray())).OfType<RecebimentoDto>();

            var tipoVinculoRecebimento = recebimentosCompletos.Count() > 1 ? "parcelas vinculadas" : "parcela vinculada";

            var imprimirBoletos = DialogoFactory.MostrarDialogoSimNao($"Fatura possui {tipoVinculoRecebimento} à uma conta que emite boletos bancários. Gostaria de imprimir os boletos neste momento?");

            if (imprimirBoletos == MessageBoxResult.Yes)
                ImprimirBoletos(recebimentosCompletos);
        }

        /// <summary>
        /// Same as ObterPdfBoletos but for a CT-e: the installments are used as they are, with no
        /// reload and no type or situation check.
        /// </summary>
        public string ObterPdfBoletosCte(ConhecimentoTransporteEletronicoDto cteDto)
        {
            if (HelperObject.IsNull(cteDto))
                return string.Empty;

            var recebimentos = cteDto.Parcelas.OfType<RecebimentoDto>().Where(x => x.IsBoleto);

            if (recebimentos.Any())
                return ObterArquivoBoletos(recebimentos);

            return string.Empty;
        }

        public void VerificarImpressaoBoletosCte(ConhecimentoTransporteEletronicoDto cte)
        {
            if (HelperObject.IsNull(cte))
                return;

            var recebimentos = cte.Parcelas.OfType<RecebimentoDto>().Where(x => x.IsBoleto);

            if (!recebimentos.Any())
                return;

            // Here the receipts go to printing as they are, without being reloaded by id.
            var tipoVinculoRecebimento = recebimentos.Count() > 1 ? "parcelas vinculadas" : "parcela vinculada";

            var imprimirBoletos = DialogoFactory.MostrarDialogoSimNao($"CT-e possui {tipoVinculoRecebimento} à uma conta que emite boletos bancários. Gostaria de imprimir os boletos neste momento?");

            if (imprimirBoletos == MessageBoxResult.Yes)
                ImprimirBoletos(recebimentos);
        }

        /// <summary>
        /// True only when the movement type is one of the five listed, its situation code is not 6,
        /// and at least one boleto receipt exists. For example, a ContaReceber movement with
        /// situation code 6 and two boleto receipts returns false.
        /// </summary>
        private static bool PodeImprimirBoletos(MovimentacaoBaseDto movimentacao, IEnumerable<RecebimentoDto> recebimentos)
        {
            var movimentacaoPossuiBoletoGerado = (movimentacao.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.ContaReceber ||
                                                  movimentacao.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscal ||
                                                  movimentacao.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Cte ||
                                                  movimentacao.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Mdfe ||
                                                  movimentacao.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.CancelamentoDFe);

            return movimentacaoPossuiBoletoGerado && movimentacao.Situacao.Codigo != 6 && recebimentos.Any();
        }

        /// <summary>
        /// Generation errors are reported inside ObterArquivoBoletos, which then returns null, so
        /// this catch mainly handles failures when opening the file.
        /// </summary>
        private void ImprimirBoletos(IEnumerable<RecebimentoDto> recebimentos)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Gerando boleto(s)...");

                var arquivoBoleto = ObterArquivoBoletos(recebimentos);

                // Null means generation failed and was already reported, so nothing is opened.
                if (HelperString.IsNullOrEmpty(arquivoBoleto))
                    return;

                Process.Start(arquivoBoleto);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, posicao: HorizontalAlignment.Center);
            }
            finally
            {
                // Runs on every exit, including the early return, so the loader is always hidden.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Faz a emissão dos boletos selecionados e retorna o arquivo do boleto
        /// </summary>
        private string ObterArquivoBoletos(IEnumerable<RecebimentoDto> recebimentoDtos)
        {
            try
            {
                // Validation runs before any emission; an exception from it lands in the catch
                // below, so nothing is emitted.
                BoletoEmissaoService.ValidarEmissao(recebimentoDtos);

                // Both lists are materialized once, so the later checks and calls do not re-run
                // the query.
                var dePagar = recebimentoDtos.Where(x => x.EmitirBoletoPorDePagar).ToList();
                var outros = recebimentoDtos.Where(x => !x.EmitirBoletoPorDePagar).ToList();

                // When every receipt goes through DePagar, the emitted file is saved locally and
                // returned directly, with no merge.
                if (!outros.Any())
                {
                    // The request is started and the credit check runs; only then does Result
                    // block until the emission file is available.
                    var resultadoDePagar = DadosSistema.GetService().Canal<IDePagarModuleService, Task<ArquivoBoletoDto>>(service => service.CriarBoleto(dePagar));

                    VerificarCreditosDePagar(dePagar);

                    return BoletoDePagarService.GerarArquivoLocal(resultadoDePagar.Result);
                }

                // Se não houver nenhum boleto para ser emitido via DePagar, recupera somente o arquivo do(s) boleto(s) para emissão local
                if (!dePagar.Any())
                    return BoletoService.ObterArquivoPdf(outros.Select(x => _boletoProxyService.RetornarBoletoProxy(x)).ToList());

                // In the mixed case each source produces its own PDF, and the DePagar pages come
                // first in the merged file.
                var arquivoDePagar = ObterArquivoBoletosDePagar(dePagar);
                var arquivosBoletoLocal = BoletoService.ObterArquivoPdf(outros.Select(x => _boletoProxyService.RetornarBoletoProxy(x)).ToList());

                return MesclarArquivosPdf(arquivoDePagar, arquivosBoletoLocal);
            }
            catch (Exception ex)
            {
                // HelperException.GetLastException picks the exception whose message is shown.
                // Callers receive null instead of an exception.
                DialogoFactory.MostrarDialogoConfirma("O boleto não pode ser gerado: " + HelperException.GetLastException(ex).Message, posicao: HorizontalAlignment.Center);
                return null;
            }
        }

        private string ObterArquivoBoletosDePagar(List<RecebimentoDto> dePagar)
        {
            var resultadoDePagar = DadosSistema.GetService().Canal<IDePagarModuleService, Task<ArquivoBoletoDto>>(service => service.CriarBoleto(dePagar));

            VerificarCreditosDePagar(dePagar);

            return BoletoDePagarService.GerarArquivoLocal(resultadoDePagar.Result);
        }

        /// <summary>
        /// Null or empty paths are skipped, so a missing part does not stop the merge. For example,
        /// files of 2 and 3 pages give a 5-page result. The output is a new temp path with .pdf in
        /// place of .tmp.
        /// </summary>
        private static string MesclarArquivosPdf(params string[] arquivos)
        {
            var caminhoNovoArquivo = Path.GetTempFileName().Replace(".tmp", ".pdf");

            var readers = new List<iTextSharp.text.pdf.PdfReader>();

            using (var fileStream = new FileStream(caminhoNovoArquivo, FileMode.Create))
            {
                using (var document = new iTextSharp.text.Document())
                {
                    var copia = new iTextSharp.text.pdf.PdfCopy(document, fileStream);

                    document.Open();

                    foreach (var arquivo in arquivos)
                    {
                        if (string.IsNullOrEmpty(arquivo))
                            continue;

                        var reader = new iTextSharp.text.pdf.PdfReader(arquivo);

                        readers.Add(reader);

                        // iTextSharp numbers pages from 1, hence the inclusive upper bound.
                        for (var index = 1; index <= reader.NumberOfPages; index++)
                        {
                            copia.AddPage(copia.GetImportedPage(reader, index));
                        }
                    }
                }
            }

            // Readers are closed only after the document and stream are disposed, so their
            // imported pages can still be read while the copy is written out.
            foreach (var pdfReader in readers)
                pdfReader.Close();

            return caminhoNovoArquivo;
        }

        #region Cache da verificação do crédito do DePagar

        /// <summary>
        /// Maps a key built from sorted receipt ids to the time its credit was last checked. It is
        /// static and accessed under a lock, so the throttle is shared by all instances and
        /// threads.
        /// </summary>
        private static readonly Dictionary<string, DateTime> _creditosVerificados = new Dictionary<string, DateTime>();

        private static readonly TimeSpan _intervaloEntreVerificacoesCredito = TimeSpan.FromMinutes(10);

        private void VerificarCreditosDePagar(IEnumerable<RecebimentoDto> recebimentoDtos)
        {
            // Any failure, including the credit query, is swallowed, so the credit check never
            // blocks boleto generation.
            try
            {
                // Ids are sorted before joining, so the same receipts in any order give the same
                // key; for example, ids 7 and 3 give "3|7".
                var chaveVerificacao = String.Join("|", recebimentoDtos.Select(x => x.Id).OrderBy(x => x));

                if (CreditoVerificadoRecentemente(chaveVerificacao))
                    return;

                // Result blocks until the credit query finishes.
                var credito = DadosSistema.GetService().Canal<IDePagarModuleService, Task<CreditosResponse>>(service => service.ObterCreditosDePagar()).Result.creditos;

                // The check is recorded only after the credit was read, so a failed query leaves
                // no entry and the next emission tries again.
                RegistrarVerificacaoCredito(chaveVerificacao);

                // Warns when the balance is at or below the configured minimum; with a minimum of
                // 50, it warns at 50 credits but not at 51.
                if (credito <= DadosSistema.ConfiguracaoDto.Geral.QuantidadeMinimaCreditoDePagar.Valor)
                    DialogoFactory.MostrarDialogoConfirma($"Atenção! Restam {credito} créditos para emissão de boletos na plataforma DePagar. Verifique o saldo.", posicao: HorizontalAlignment.Center);
            }
            catch
            {
            }
        }

        private static bool CreditoVerificadoRecentemente(string chave)
        {
            lock (_creditosVerificados)
            {
                var agora = DateTime.Now;

                // Entries ten minutes old or more are purged on every lookup, before the key is
                // tested, so stale keys do not pile up.
                foreach (var item in _creditosVerificados.Where(x => agora - x.Value >= _intervaloEntreVerificacoesCredito).Select(x => x.Key).ToList())
                    _creditosVerificados.Remove(item);

                return _creditosVerificados.ContainsKey(chave);
            }
        }

        private static void RegistrarVerificacaoCredito(string chave)
        {
            // Overwrites any earlier time stored for the same key.
            lock (_creditosVerificados)
                _creditosVerificados[chave] = DateTime.Now;
        }

        #endregion
    }
}
