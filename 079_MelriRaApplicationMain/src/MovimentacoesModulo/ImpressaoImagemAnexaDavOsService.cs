/*
 * Builds printable report pages holding the images attached to each object of a DAV-OS. Images are
 * fetched per object through the DAV-OS application service, which is async, and the calls block
 * until they finish. Each image is resized and wrapped with captions. An empty page list is
 * returned when there is nothing to print, and an image that fails to process is logged and left
 * out.
 */
using DevExpress.XtraPrinting;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Report.ImagensItens;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class ImpressaoImagemAnexaDavOsService : IImpressaoImagemAnexaDavOsService
    {
        /// <summary>
        /// Title printed on the generated report.
        /// </summary>
        private const string TituloImpresso = "IMAGENS ANEXADAS AO DAV-OS";

        private readonly IDocumentoAuxiliarVendaOrdemServicoAppService _documentoAuxiliarVendaOrdemServicoAppService;

        public ImpressaoImagemAnexaDavOsService(IDocumentoAuxiliarVendaOrdemServicoAppService documentoAuxiliarVendaOrdemServicoAppService)
        {
            _documentoAuxiliarVendaOrdemServicoAppService = documentoAuxiliarVendaOrdemServicoAppService;
        }

        /// <summary>
        /// Returns a PageList with a null document, rather than throwing, when the movement is null
        /// or has no usable images.
        /// </summary>
        public PageList RetornarPaginas(DocumentoAuxiliarVendaOrdemServico movimentacao)
        {
            if (HelperObject.IsNull(movimentacao))
                return new PageList(document: null);

            // Materialized once so the emptiness check and the report builder use the same list
            // without fetching the images again.
            var dadosImagemAnexa = ObterDadosImagensAnexasReport(movimentacao).ToList();

            if (!dadosImagemAnexa.Any())
                return new PageList(document: null);

            return ImagemItem.Criar()
                        .ComTitulo(TituloImpresso)
                        .ComDadosImagensItens(dadosImagemAnexa)
                        .Build()
                        .Pages;
        }

        /// <summary>
        /// Every image gets two captions: the movement's string form and the description of its
        /// object. One report entry is produced per image.
        /// </summary>
        private IEnumerable<DadosImagensItensReport> ObterDadosImagensAnexasReport(DocumentoAuxiliarVendaOrdemServico movimentacao)
        {
            var dadosImagensItensReport = new List<DadosImagensItensReport>();

            var desMovimentacao = string.Format("Movimentação: {0}", movimentacao);

            foreach (var objetoMovimentacao in movimentacao.Objetos)
            {
                var desObjeto = string.Format("Objeto: {0}", objetoMovimentacao.Objeto.Descricao);

                // Attachments with a null or zero-length image are dropped before any resizing is
                // tried.
                var imagensFiltradas = ObterImagens(movimentacao.Id.ToString(), objetoMovimentacao.Objeto.Id.ToString())
                                        .Where(anexo => HelperObject.IsNotNull(anexo.Image) && anexo.Image.Length > 0);

                foreach (var imagemAnexo in imagensFiltradas)
                {
                    // Failures are caught per image, so one bad attachment only removes itself
                    // from the report.
                    try
                    {
                        var imagem = RedimensionarImagem.Redimensionar(imagemAnexo.Image, 1000, 80, false);
                        dadosImagensItensReport.Add(DadosImagensItensReport.Criar()
                                                                            .ComDescricao(desObjeto)
                                                                            .ComDadosMovimentacao(desMovimentacao)
                                                                            .ComImagem(HelperImage.ToImage(imagem)));
                    }
                    catch (Exception ex)
                    {
                        LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao preparar imagem anexa para impressão do DAV-OS {movimentacao.Id}", ex);
                    }
                }
            }


            return dadosImagensItensReport;
        }

        /// <summary>
        /// Runs the async service call on the thread pool and blocks until it completes, so the
        /// report can be built synchronously.
        /// </summary>
        private IEnumerable<AnexoObjetoDto> ObterImagens(string movimentacaoReferencia, string objetoReferencia)
        {
            return Task.Run(async () => await _documentoAuxiliarVendaOrdemServicoAppService.ObterImagens(movimentacaoReferencia, objetoReferencia))
                                     .GetAwaiter()
                                     .GetResult();
        }
    }
}
