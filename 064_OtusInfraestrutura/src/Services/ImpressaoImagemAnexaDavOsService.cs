/*
 * Builds report pages for the images attached to the objects of a DAV-OS movement. First the
 * system setting is checked, then every object's attachments are fetched from the service. The
 * user is asked for confirmation only when at least one non-empty image exists. Each image is
 * resized and turned into a report row with the object description and the movement text. Every
 * early exit returns `new PageList(null)` instead of report pages. This includes the setting being
 * off, no attachments, the user declining, and every image failing to convert.
 */
using DevExpress.XtraPrinting;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.ImagensItens;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Infraestrutura.Services
{
    public class ImpressaoImagemAnexaDavOsService : IImpressaoImagemAnexaDavOsService
    {
        #region Private Constants

        private const string TituloImpresso = "IMAGENS ANEXADAS AO DAV-OS";

        #endregion

        #region Private Class

        private class AnexoImpressao
        {
            #region Public Properties

            public string Descricao { get; set; }
            public string DadosMovimentacao { get; set; }
            public byte[] Bytes { get; set; }

            #endregion
        }

        #endregion

        #region IImpressaoImagemAnexaDavOsService Members

        public PageList RetornarPaginas(MovimentacaoDto movimentacao)
        {
            // The setting is checked before any service call, so nothing is fetched when the
            // feature is off.
            if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressaoImagensAnexasDavOs.Valor)
            {
                return new PageList(null);
            }

            // ToList forces the per-object service calls to run once here, before the emptiness
            // check and the prompt.
            var anexos = ObterAnexos(movimentacao).ToList();

            if (!anexos.Any())
            {
                return new PageList(null);
            }

            if (DialogoFactory.MostrarDialogoSimNao("Gerar anexo com as imagens do DAV-OS?",
                false,
                HorizontalAlignment: HorizontalAlignment.Center) != MessageBoxResult.Yes)
            {
                return new PageList(null);
            }

            // An image that fails to convert is dropped rather than aborting the whole report, so
            // this list can be shorter than the attachment list, or empty.
            var imagens = MontarDadosReport(anexos).ToList();

            if (!imagens.Any())
            {
                return new PageList(null);
            }

            return ImagemItem.Criar()
                .ComTitulo(TituloImpresso)
                .ComDadosImagensItens(imagens)
                .Build()
                .Pages;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Makes one blocking service call per object in the movement. Attachments whose Image is
        /// null or zero-length are filtered out. Every attachment of the same object shares that
        /// object's description and the same movement text.
        /// </summary>
        private IEnumerable<AnexoImpressao> ObterAnexos(MovimentacaoDto movimentacao)
        {
            List<AnexoImpressao> retorno = new List<AnexoImpressao>();
            var dadosMovimentacao = $"Movimentação: {movimentacao.ToText}";

            foreach (MovimentacaoObjetoDto movimentacaoObjeto in movimentacao.Objetos)
            {
                var descricao = ObterDescricao(movimentacaoObjeto);

                retorno.AddRange(ObterImagens(movimentacao.Id, movimentacaoObjeto.Objeto.Id)
                    .Where(anexo => anexo.Image.IsNotNull()
                                && anexo.Image.Length > 0)
                    .Select(anexo => new AnexoImpressao
                    {
                        Descricao = descricao,
                        DadosMovimentacao = dadosMovimentacao,
                        Bytes = anexo.Image
                    }));
            }

            return retorno;
        }

        /// <summary>
        /// Each failure is logged and skipped, so one bad image does not stop the others.
        /// </summary>
        private static IEnumerable<DadosImagensItensReport> MontarDadosReport(IEnumerable<AnexoImpressao> anexos)
        {
            List<DadosImagensItensReport> retorno = new List<DadosImagensItensReport>();

            foreach (var anexo in anexos)
            {
                try
                {
                    var imagemRedimensionada = RedimensionarImagem.Redimensionar(anexo.Bytes, 1000, 80, false);

                    retorno.Add(DadosImagensItensReport
                    .Criar()
                    .ComDescricao(anexo.Descricao)
                    .ComDadosMovimentacao(anexo.DadosMovimentacao)
                    .ComImagem(HelperImage.ToImage(imagemRedimensionada)));
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog()
                        .LogError("Ocorreu um erro ao preparar imagem anexa para impressão", ex);
                }
                finally
                {
                    // The raw bytes are released whether conversion succeeded or threw, so the
                    // original images are not kept alongside the resized ones.
                    anexo.Bytes = null;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Adds the plate/serial only when it is non-empty. For example, Descricao "Notebook" with
        /// plate "ABC123" gives "Objeto: Notebook Placa/Serial: ABC123". With an empty plate it
        /// gives just "Objeto: Notebook".
        /// </summary>
        private static string ObterDescricao(MovimentacaoObjetoDto objeto)
        {
            var placaSerial = objeto.Objeto.ToTextPlacaSerial;

            if (!placaSerial.IsNullOrEmpty())
            {
                return $"Objeto: {objeto.Objeto.Descricao} Placa/Serial: {placaSerial}";
            }

            return $"Objeto: {objeto.Objeto.Descricao}";
        }

        private static IEnumerable<AnexoObjetoDto> ObterImagens(string movimentacaoReferencia, string objetoReferencia)
        {
            // The async channel call runs on the thread pool and is then waited on synchronously,
            // so it does not resume on the calling UI thread's context. GetAwaiter().GetResult()
            // rethrows the original exception rather than an AggregateException.
            return Task.Run(async () => await DadosSistema.GetService()
                .Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>
                   (service => service.ObterImagens(movimentacaoReferencia, objetoReferencia))).GetAwaiter().GetResult();
        }

        #endregion
    }
}
