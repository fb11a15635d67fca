/*
 * Handles the list screen's actions for outgoing movements: transmitting one or several electronic
 * invoices, fetching compressed NFC-e XML, sharing a document over WhatsApp, and printing a
 * service order with its attachments. Each action reads the grid's selected item or the
 * multi-selection and calls remote module services through _service.Canal, passing the service
 * contract type and a delegate. Transmission asks for confirmation, can validate stock balances
 * first, then shows a loader that a finally block hides. After a single transmission or a
 * service-order print, the DTO goes to ProcessarParametroInformadoDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.CadastrosGerais;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.StatusControleFluxoMensagensModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaCadastrosGerais;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Views.Genericos;
using Otus.Modulo.Movimentacoes.Interno.ViewModels;
using Otus.Modulo.Movimentacoes.Interno.Views;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel,
        IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        /// <summary>
        /// Hides the base member of the same name. A first prompt confirms the transmission, and a
        /// second one follows if the emission date is before today. For example, a note emitted
        /// yesterday gets the extra prompt, while one emitted today skips it.
        /// </summary>
        protected new async Task MetdoCliqueBotaoTransmitirNfe()
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                    "Tem certeza que deseja transmitir a Nota Fiscal Eletrônica selecionada?") !=
                MessageBoxResult.Yes) return;

            try
            {
                if (Itens.Selecionado.Dto.DataHoraEmissao.Date < DateTime.Today.Date)
                    if (DialogoFactory.MostrarDialogoSimNao(
                            "Data de emissão da Nota Fiscal Eletrônica anterior ao dia atual. Prosseguir?") !=
                        MessageBoxResult.Yes) return;

                // Stock is validated only when the movement type does not allow negative stock.
                // The selected item is reloaded first so that the check sees its current lines.
                // Any exception raised here skips the transmission and falls into the catch below.
                if (!DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(Itens.Selecionado.Dto.Tipo))
                {
                    var item = await ObterItemSelecionadoAtualizado();
                    _service.Canal<IValidacaoEstoqueModuleService>(service => service.ValidarQuantidadeSaldoEstoqueNfe(
                        item.Itens.ToListEmptyWhenNull()));
                }

                // The loader is shown only after every prompt and validation step has passed.
                LoaderProcessoService.MostrarLoader("Transmitindo...");

                await TransmitirNfe<INotaFiscalEletronicaSaidaModuleService>(
                    new List<MovimentacaoBaseDto> { Itens.Selecionado.Dto });

                // Runs only after TransmitirNfe completes without throwing.
                ProcessarParametroInformadoDto(Itens.Selecionado.Dto);
            }
            catch (Exception ex)
            {
                // Errors whose message contains this null-reference text are not shown to the
                // user. Every other error message is shown.
                if (!ex.Message.Contains("Referência de objeto não definida para uma instância de um objeto"))
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                // The finally block also runs after the early return from the back-dated prompt.
                // In that case the loader is hidden even though it was never shown.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Multi-selection variant. An empty selection returns silently. The wording is singular
        /// for one note and plural for more, so three selected notes read "as Notas Fiscais
        /// Eletrônicas selecionadas".
        /// </summary>
        protected new async void MetodoCliqueBotaoTransmitirNfeVariosSelecionados()
        {
            if (MovimentacoesSelecionadas.IsEmpty()) return;

            var texto = MovimentacoesSelecionadas.ToList().Count > 1
                ? "as Notas Fiscais Eletrônicas selecionadas"
                : "a Nota Fiscal Eletrônica selecionada";
            if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja transmitir {texto}?") !=
                MessageBoxResult.Yes) return;

            try
            {
                // The negative-stock rule is looked up from the type of Itens.Selecionado, not
                // from each dto's own type. Each selected DTO is then reloaded and validated in
                // turn, and the first exception stops the loop before anything is transmitted.
                if (!DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(Itens.Selecionado.Dto.Tipo))
                    foreach (var dto in Itens.ObterDtoItensSelecionados())
                    {
                        var item = await ObterItemSelecionadoAtualizado(dto);
                        _service.Canal<IValidacaoEstoqueModuleService>(service => service.ValidarQuantidadeSaldoEstoqueNfe(
                            item.Itens.ToListEmptyWhenNull()));
                    }


                LoaderProcessoService.MostrarLoader("Transmitindo...");

                await TransmitirNfe<INotaFiscalEletronicaSaidaModuleService>(
                    MovimentacoesSelecionadas.Select(x => x.Dto));
            }
            catch (Exception ex)
            {
                // Unlike the single-note action, this catch shows every error message.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Asks the consumer-invoice service to fill in the compressed XML of a cancelled NFC-e. It
        /// returns the DTO the service sends back, not the argument it was given.
        /// </summary>
        protected new MovimentacaoDto PreencherXmlTextoNfceCanceladaCompactadoGZip(MovimentacaoDto dto)
        {
            var response = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x
                .PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(dto));

            return response;
        }

        /// <summary>
        /// Same round trip as the cancelled variant, but for the authorized NFC-e XML.
        /// </summary>
        protected new MovimentacaoDto PreencherXmlTextoAutorizadoNfceCompactadoGZip(MovimentacaoDto dto)
        {
            var response = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x
                .PreencherXmlTextoAutorizadoNfceCompactadoGZip(dto));

            return response;
        }

        protected new async Task MetodoCliqueBotaoEnviarParaWhatsApp()
        {
            CompartilharWhatsAppService service = ObterCompartilharWhatsAppService();
            // The boleto flag is true when the selected movement's situation code equals 4. It is
            // passed to every sharing call below.
            var boleto = Itens.Selecionado.Dto.Situacao.Codigo.Equals(4);
            MovimentacaoDto itemSelecionado;

            // Movement types that are not listed in this switch do nothing.
            switch (Itens.Selecionado.Dto.Tipo)
            {
                case TipoMovimentacao.VendaCredito:
                    itemSelecionado = await ObterItemSelecionadoAtualizado();
                    // The credit-sale branch reloads the item and fetches its printed bytes. It
                    // blocks on .Result until that task finishes, then shares the bytes as a
                    // service invoice.
                    await service.CompartilharNotaFiscalServicoAsync(_service.Canal<INotaFiscalServicoModuleService, Task<byte[]>>(x =>
                            x.ObterImpressoAsync(itemSelecionado)).Result,
                        historicoEnviar => AdicionarHistoricoCompatilhamentoWhatsApp(historicoEnviar),
                        boleto);
                    break;
                case TipoMovimentacao.ConsignadoSaida:
                case TipoMovimentacao.ModeloDocumentoFiscalA4Nfe:
                case TipoMovimentacao.OrdemServico:
                case TipoMovimentacao.TransferenciaEstoqueSaida:
                    // These types and the ones below differ only in which sharing method receives
                    // the type. Each method is given a callback that records the sharing history.
                    await service.CompartilharDocumentoAuxiliarSaidaAsync(
                        historicoEnviar => AdicionarHistoricoCompatilhamentoWhatsApp(historicoEnviar),
                        Itens.Selecionado.Dto.Tipo, boleto);
                    break;

                case TipoMovimentacao.VendaRapida:
                case TipoMovimentacao.VendaConsumidorFinal:
                case TipoMovimentacao.CupomFiscalSaida:
                case TipoMovimentacao.Carnet:
                case TipoMovimentacao.Pdv:
                    await service.CompartilharDocumentoFiscalAsync(
                        historicoEnviar => AdicionarHistoricoCompatilhamentoWhatsApp(historicoEnviar),
                        Itens.Selecionado.Dto.Tipo, boleto);
                    break;
            }
        }

        protected async Task MetodoCliqueBotaoImpressoOrdemServico(ParametrosRelatorioOrdemServicoDto parametros)
        {
            MovimentacaoDto dto = Itens.Selecionado.Dto;

            // For every object in the movement, the animal images, object images and object files
            // are replaced with fresh copies from the server. Each collection is cleared before
            // AddRange, so printing again does not duplicate the attachments.
            foreach (MovimentacaoObjetoDto movimentacaoObjetoDto in dto.ObjetosMovimentacao)
            {
                foreach (MovimentacaoAnimalDto movimentacaoAnimalDto in movimentacaoObjetoDto.Animais)
                {
                    // Images are fetched once for each animal, keyed by the movement id and the
                    // animal reference.
                    var imagensAnimaisOrdemServico = await _service.Canal<IDocumentoAuxiliarOrdemServicoModuleService,
                        Task<IEnumerable<ImagemAnimalDto>>>(service => service.ObterImagensAnimal(dto.Id,
                        movimentacaoAnimalDto.AnimalReferencia));

                    movimentacaoAnimalDto.Anexos.Clear();

                    movimentacaoAnimalDto.Anexos.AddRange(imagensAnimaisOrdemServico);
                }

                var imagensOrdemServico = await _service.Canal<IDocumentoAuxiliarOrdemServicoModuleService,
                    Task<IEnumerable<AnexoObjetoDto>>>(service => service.ObterImagens(dto.Id,
                    movimentacaoObjetoDto.Objeto.Id));

                movimentacaoObjetoDto.AnexosImagensObjeto.Clear();

                movimentacaoObjetoDto.AnexosImagensObjeto.AddRange(imagensOrdemServico);

                var arquivosOrdemServico = await _service.Canal<IDocumentoAuxiliarOrdemServicoModuleService,
                    Task<IEnumerable<AnexoObjetoDto>>>(service => service.ObterArquivos(dto.Id,
                    movimentacaoObjetoDto.Objeto.Id));

                movimentacaoObjetoDto.AnexosArquivosObjeto.Clear();
                movimentacaoObjetoDto.AnexosArquivosObjeto.AddRange(arquivosOrdemServico);
            }

            // Printing starts only after every attachment collection has been refreshed on the
            // same dto instance.
            await GerarImprimirOrdemServico(dto, parametros);
            ProcessarParametroInformadoDto(dto);
        }
    }
}
