/*
 * Turns a fiscal document's bank-slip installments into a downloadable file, returned as a pair of
 * a local file path and a suggested file name. Both public entry points first check that the
 * document has slip installments and load its payment/receipt data. When the installments belong
 * to the DePagar transmission, the DePagar service produces the file as Base64, which is written
 * to the temp folder; otherwise the local generator builds the slips. Each DePagar write also
 * deletes matching temp files older than one day.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class GerarBoletosDePagarMobileAppService : IGerarBoletoDePagar
    {
        /// <summary>
        /// Compared exactly, case-sensitively, with each slip agency's transmission-type
        /// description; a null description never matches.
        /// </summary>
        private const string TransmissaoDePagar = "DePagar";

        private readonly IDePagarAppService _dePagarAppService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IGeradorArquivoDocumentoFiscalEletronicoMobile _geradorArquivoDocumentoFiscalEletronicoMobile;

        public GerarBoletosDePagarMobileAppService(IDePagarAppService dePagarAppService,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IContaRepositoryRead contaRepositoryRead,
            IGeradorArquivoDocumentoFiscalEletronicoMobile geradorArquivoDocumentoFiscalEletronicoMobile)
        {
            _dePagarAppService = dePagarAppService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _geradorArquivoDocumentoFiscalEletronicoMobile = geradorArquivoDocumentoFiscalEletronicoMobile;
        }

        public async Task<KeyValuePair<string, string>> ObterBoletos(string movimentacaoReferencia,
            IUsuarioIdentity usuarioIdentity, bool imprimirCarne)
        {
            // Looks up by mobile order id first and falls back to the parsed reference as an id.
            var movimentacao = _movimentacaoRepositoryRead.FindOne(
                   MovimentacaoSpecification.PorIdPedidoMobile(movimentacaoReferencia)) ??
               _movimentacaoRepositoryRead.GetById(movimentacaoReferencia.TryParseReferencia());

            // The "as" cast yields null for a movement that is not a DocumentoFiscal, which then
            // ends with a default result because no installments are found.
            return await ObterBoletos(movimentacao as DocumentoFiscal, usuarioIdentity, imprimirCarne);
        }

        public async Task<KeyValuePair<string, string>> ObterBoletos(DocumentoFiscal documentoFiscal,
            IUsuarioIdentity usuarioIdentity, bool imprimirCarne)
        {
            // A default result means both key and value are null, so callers get no file when
            // there are no slip installments.
            if (!PreencherPagamentosRecebimentos(documentoFiscal))
                return default;

            if (TransmitidoPorDePagar(documentoFiscal))
                return await GerarBoletos(documentoFiscal, usuarioIdentity, imprimirCarne);

            // Carnê printing selects the 80mm layout of the local generator.
            return imprimirCarne
                ? _geradorArquivoDocumentoFiscalEletronicoMobile.GerarBoletos80mm(documentoFiscal)
                : _geradorArquivoDocumentoFiscalEletronicoMobile.GerarBoletos(documentoFiscal);
        }

        /// <summary>
        /// Skips the transmission check and always goes through DePagar, as long as slip
        /// installments exist.
        /// </summary>
        public async Task<KeyValuePair<string, string>> GerarBoletosDePagar(DocumentoFiscal documentoFiscal,
            IUsuarioIdentity usuarioIdentity, bool imprimirCarne)
        {
            if (!PreencherPagamentosRecebimentos(documentoFiscal))
                return default;

            return await GerarBoletos(documentoFiscal, usuarioIdentity, imprimirCarne);
        }

        private bool PreencherPagamentosRecebimentos(DocumentoFiscal documentoFiscal)
        {
            if (!ObterParcelasBoleto(documentoFiscal).Any())
                return false;

            // Runs only after installments are found, and before the transmission check and
            // generation read them again.
            _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(new Movimentacao[] {documentoFiscal});
            return true;
        }

        private bool TransmitidoPorDePagar(DocumentoFiscal documentoFiscal)
        {
            var parcelasBoleto = ObterParcelasBoleto(documentoFiscal).ToList();
            if (!parcelasBoleto.Any())
                return false;

            // A DePagar id on any installment decides the case before the nosso número check below
            // is reached.
            if (parcelasBoleto.Any(parcela => !parcela.IdDePagar.IsNullOrEmpty()))
                return true;
            
            // Se algumas das parcelas já tiver nosso número gerado, é porque não foi transmitido pelo DePagar
            if (parcelasBoleto.Any(parcela => parcela.PossuiNossoNumeroGerado))
                return false;

            // Collects the distinct account references from every installment's history, so each
            // account is queried once.
            var contas = parcelasBoleto
                .SelectMany(parcela => parcela.Historico.Select(historico => historico.ContaReferencia))
                .Distinct().ToList();

            // Accounts that are not slip agencies are dropped here and take no part in the
            // decision.
            var agenciasBoleto = _contaRepositoryRead.GetIn(x => x.Id, contas).OfType<AgenciaBoleto>().ToList();
            // Needs at least one slip agency and all of them set to DePagar; with two agencies,
            // one DePagar and one other, the result is false.
            return agenciasBoleto.Any() && agenciasBoleto.All(x =>
                       TransmissaoDePagar.Equals(x.TipoTransmissao?.Descricao));
        }

        private async Task<KeyValuePair<string, string>> GerarBoletos(DocumentoFiscal documentoFiscal,
            IUsuarioIdentity usuarioIdentity, bool imprimirCarne)
        {
            var parcelasBoleto = ObterParcelasBoleto(documentoFiscal).ToList();
            if (!parcelasBoleto.Any())
                return default;

            var arquivo = await _dePagarAppService.CriarBoleto(
                parcelasBoleto.Select(x => x.ProjectedAsDto()).ToList(), usuarioIdentity, imprimirCarne);

            // Throws rather than returning default when the service returns no Base64 content.
            var caminhoArquivo = GerarArquivoLocal(arquivo);
            if (!caminhoArquivo.Any())
                return default;

            // The extension follows imprimirCarne, not the returned file; number 123 as a PDF
            // gives "Boleto_000000123.pdf".
            var extensao = imprimirCarne ? "png" : "pdf";
            return new KeyValuePair<string, string>(caminhoArquivo,
                $"Boleto_{documentoFiscal.Numero:000000000}.{extensao}");
        }

        private static IEnumerable<ParcelaRecebimentoBoleto> ObterParcelasBoleto(DocumentoFiscal documentoFiscal)
        {
            if (documentoFiscal.IsNull())
                return Enumerable.Empty<ParcelaRecebimentoBoleto>();

            return documentoFiscal.PagamentoRecebimento?.Parcelas?.OfType<ParcelaRecebimentoBoleto>() ??
                   Enumerable.Empty<ParcelaRecebimentoBoleto>();
        }

        private string GerarArquivoLocal(ArquivoBoletoDto arquivo)
        {
            // A null arquivo or blank Base64 both end here.
            if (string.IsNullOrWhiteSpace(arquivo?.Base64))
                throw new Exception("Arquivo de boleto não foi retornado.");

            // Malformed Base64 throws a FormatException from the conversion.
            var bytes = Convert.FromBase64String(arquivo.Base64);
            // With no name given, "Boleto.pdf" supplies the prefix "Boleto" and extension ".pdf".
            var nomeArquivo = string.IsNullOrWhiteSpace(arquivo.NomeArquivo)
                ? "Boleto.pdf"
                : arquivo.NomeArquivo;

            var prefixo = Path.GetFileNameWithoutExtension(nomeArquivo);
            var extensao = Path.GetExtension(nomeArquivo);

            // Cleanup runs before writing, so the new file is never a candidate for deletion.
            ExcluirArquivosExpirados(prefixo, extensao);

            // The GUID keeps concurrent requests from overwriting each other, e.g.
            // "Boleto_<guid>.pdf" in the temp folder.
            var caminhoArquivo = Path.Combine(Path.GetTempPath(),
                $"{prefixo}_{Guid.NewGuid()}{extensao}");

            File.WriteAllBytes(caminhoArquivo, bytes);

            return caminhoArquivo;
        }

        private static void ExcluirArquivosExpirados(string prefixo, string extensao)
        {
            try
            {
                // Uses local time and each file's last write time; files older than 24 hours are
                // removed.
                var limite = DateTime.Now.AddDays(-1);

                // The pattern matches the names built in GerarArquivoLocal, so only files with the
                // same prefix and extension are considered.
                var arquivos = Directory.GetFiles(Path.GetTempPath(), $"{prefixo}_*{extensao}")
                    .Where(x => File.GetLastWriteTime(x) < limite);

                foreach (var arquivo in arquivos)
                {
                    try
                    {
                        // A failure on one file is swallowed so the remaining files are still
                        // tried.
                        File.Delete(arquivo);
                    }
                    catch
                    {
                        // Não interrompe a geração do boleto caso um arquivo esteja bloqueado.
                    }
                }
            }
            catch
            {
                // Não interrompe a geração do boleto caso ocorra erro ao limpar a pasta temporária.
            }
        }
    }
}
