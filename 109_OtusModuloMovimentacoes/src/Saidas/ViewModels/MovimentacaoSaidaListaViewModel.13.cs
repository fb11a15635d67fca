/*
 * Picks the paper layout for a cancelled NFC-e DANFE report, decides when the selected NFC-e may
 * be transmitted and runs that transmission, and decides whether the selected movement may be
 * edited. It also loads attachments for the selected movement and opens them in a viewer,
 * refreshes visibility flags whenever the selection changes, and prints a reduced half-sheet copy.
 * Every action works on Itens.Selecionado and reads settings from DadosSistema. Long-running
 * actions show LoaderProcessoService while they work and hide it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using DevExpress.XtraReports.UI;

using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        #region Danfe

        /// <summary>
        /// Builds one parameter set and hands it to the layout chosen from configuration. The A4
        /// setting is checked first, so when it is on, the bobbin size is ignored. Only the 79/80
        /// mm layout receives the summarized-print flag.
        /// </summary>
        private static XtraReport ObterDanfeNfceCancelado(NFeProc nfeProc, string protocoloCancelamento, DateTime dataAutorizacao)
        {
            // Via is fixed at 0, and the protocol and authorization date are passed by title.
            // nfeProc goes in as Objeto here and is also passed to each report constructor.
            var parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros
            {
                ListaDeParametros = new List<IParametro>
                {
                    new Parametro { Tipo = typeof(int), Titulo = "Via", Valor = 0 },
                    new Parametro { Tipo = typeof(string), Titulo = "ProtocoloCancelamento", Valor = protocoloCancelamento },
                    new Parametro { Tipo = typeof(DateTime), Titulo = "DataAutorizacao", Valor = dataAutorizacao }
                },
                Objeto = nfeProc
            };

            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
            {
                var relatorioDanfeNfce = new RelatorioDanfeNfceCanceladoA4(nfeProc, DadosSistema.EmpresaLogada.Imagem) { Parametros = parametros };
                return relatorioDanfeNfce.Processar();
            }

            if (DadosSistema.TamanhoBobina == TamanhoBobina.Bobina56mmX57mmX58mm)
            {
                var relatorioDanfeNfce = new RelatorioDanfeNfceCancelado56Mm57Mm58Mm(nfeProc, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper) { Parametros = parametros };
                return relatorioDanfeNfce.Processar();
            }
            else
            {
                // This branch takes every TamanhoBobina value other than the 56/57/58 mm one, so
                // any other bobbin size prints on the 79/80 mm layout.
                var relatorioDanfeNfce = new RelatorioDanfeNfceCancelado79Mm80Mm(nfeProc, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper) { Parametros = parametros };
                return relatorioDanfeNfce.Processar();
            }
        }

        #endregion

        /// <summary>
        /// True only with a valid selection, MFE emission off, an NfceEletronica type and a
        /// situation code in the listed set. For example, code 6 passes and code 2 does not.
        /// </summary>
        private bool PodeTransmitirNfce()
        {
            return
                HelperObject.IsNotNull(Itens)
                && Itens.SelecionadoValido
                && !DadosSistema.PodeEmitirMfe
                && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NfceEletronica
                && (Itens.Selecionado.Dto.Situacao.Codigo == 14
                    || Itens.Selecionado.Dto.Situacao.Codigo == 6
                    || Itens.Selecionado.Dto.Situacao.Codigo == 1
                    || Itens.Selecionado.Dto.Situacao.Codigo == 11
                    || Itens.Selecionado.Dto.Situacao.Codigo == 13);
        }

        /// <summary>
        /// Asks for confirmation, then asks again if the issue date is before today. It then calls
        /// the service to effect the pre-document by Id and replaces the selected row with the
        /// returned dto. Errors are shown as a message box.
        /// </summary>
        public void TransmitirNfce()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja transmitir a Nota Fiscal de Consumidor Eletrônica selecionada?") != MessageBoxResult.Yes)
            {
                // This cancel happens before the try, so Ativo and the loader are left untouched.
                return;
            }

            try
            {
                // Disables the view before the date prompt. The finally block re-enables it even
                // when that prompt is declined.
                Ativo = false;

                // Only the date parts are compared. An emission yesterday at 23:59 triggers the
                // prompt, while one earlier today does not.
                if (Itens.Selecionado.Dto.DataHoraEmissao.Date < DateTime.Today.Date)
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Data de emissão da Nota Fiscal Eletrônica anterior ao dia atual. Prosseguir?") != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // The loader is shown through ThreadPrincipal.Executar rather than being called
                // directly here.
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Transmitindo..."));

                var dto = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(service => service.EfetivarPreDocumentoComAtualizacao(Itens.Selecionado.Dto.Id));

                // Updates the list entry with the server's dto, so the new situation appears
                // without reloading the list.
                Itens.Atualizar(dto);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                Ativo = true;
                Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Opens the edit screen with the selected row's FichaAtualizar, the type of its main view
        /// model and its Dto.
        /// </summary>
        protected override Task Editar()
        {
            return Editar(Itens.Selecionado.ViewModel.FichaAtualizar, Itens.Selecionado.ViewModel.ObterTipoViewModelPrincipal(), Itens.Selecionado.Dto);
        }

        /// <summary>
        /// A common gate comes first: valid selection, permission to maintain movements, a
        /// situation that resolves to Aguardando, not printed on ECF, and no NFS-e transmission in
        /// progress. Each movement type then adds its own permission check.
        /// </summary>
        public override bool PodeEditar()
        {
            var podeEditar =
                Itens != null
                && Itens.SelecionadoValido
                && PodeManterMovimentacao
                && SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo) is Aguardando
                && !Itens.Selecionado.Dto.ImpressoEcf
                && !_transmitindoNfse;

            // Every branch also requires podeEditar. When the gate fails, control reaches the
            // final expression, which then yields false.
            if (podeEditar && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DocumentoAuxiliar)
            {
                return PodeManterDav();
            }
            else if (podeEditar && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DocumentoAuxiliarOrdemServico)
            {
                return PodeManterDavOs();
            }
            else if (podeEditar && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Orcamento)
            {
                return PodeManterOrcamento();
            }
            else if (podeEditar && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NfeEletronica)
            {
                return PodeManterNotaFiscalEletronicaSaida();
            }
            else if (podeEditar && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalServico)
            {
                return PodeManterNotaFiscalServico();
            }
            else if (podeEditar && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PreVenda)
            {
                return PodeManterPreVenda();
            }

            // NotaManual is the last type checked, so any type not listed here returns false.
            return podeEditar && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaManual && PodeManterNotaManual();
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ImagemViewModel> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ArquivoViewModel> Arquivos
        {
            get { return GetProperty(() => Arquivos); }
            set { SetProperty(() => Arquivos, value); }
        }

        /// <summary>
        /// Awaits the service calls one after another: two per object (images and files) and one
        /// per animal. Three objects and two animals therefore make eight calls. It then builds
        /// view models and navigates to the attachment viewer.
        /// </summary>
        private async Task Anexos()
        {
            try
            {
                var dto = await ObterDtoItemSelecionado() as MovimentacaoDto;

                var imagensObjetos = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<AnexoObjetoDto>();
                var arquivosObjetos = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<AnexoObjetoDto>();
                var imagensAnimais = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ImagemAnimalDto>();

                // The results of each call are added to local lists first; view models are built
                // only after all calls finish.
                foreach (var movimentacaoObjetoDto in dto.Objetos)
                {
                    imagensObjetos.Adicionar(await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>(service => service.ObterImagensAnexosPreVendaPorObjeto(movimentacaoObjetoDto.IdObjeto)));
                    arquivosObjetos.Adicionar(await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>(service => service.ObterArquivosAnexosPreVendaPorObjeto(movimentacaoObjetoDto.IdObjeto)));
                }

                foreach (var movimentacaoAnimalDto in dto.Animais)
                {
                    imagensAnimais.Adicionar(await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<ImagemAnimalDto>>>(service => service.ObterImagensPreVendaPorAnimal(movimentacaoAnimalDto.IdAnimal)));
                }

                // A new list is assigned on each call, so attachments from a previous selection do
                // not pile up.
                Imagens = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ImagemViewModel>();

                foreach (var imagemViewModel in imagensObjetos.Itens.Select(x => new ImagemViewModel(x.Image.ToBitmapSource(), x.FileName, x.DataCriacao.FormatarData())))
                {
                    Imagens.Adicionar(imagemViewModel);
                }

                Arquivos = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ArquivoViewModel>();

                foreach (var arquivoViewModel in arquivosObjetos.Itens.Select(x => new ArquivoViewModel(x.Arquivo, x.FileName, x.NomeArquivo, x.DataCriacao.FormatarData())))
                {
                    Arquivos.Adicionar(arquivoViewModel);
                }

                // Animal images go into the same Imagens list after the object images, so the
                // viewer shows object images first.
                foreach (var imagemViewModel in imagensAnimais.Itens.Select(x => new ImagemViewModel(x.Image.ToBitmapSource(), x.FileName, x.DataCriacao.FormatarData())))
                {
                    Imagens.Adicionar(imagemViewModel);
                }

                // The creator module is always DocumentoAuxiliarOrdemServico, whatever the
                // selected movement's type. The Imagens and Arquivos item collections go along as
                // parameters.
                var parameters = new Prism.Regions.NavigationParameters { { "ItemModuloCreator", ItemModulo.DocumentoAuxiliarOrdemServico } };
                parameters.Add("Imagens", Imagens.Itens);
                parameters.Add("Arquivos", Arquivos.Itens);
                // The navigation callback is empty, so the navigation result is not inspected.
                Navegar("VisualizarAnexoFichaView", navigationResult => { }, parameters);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        #region Faturar Documentos Selecionados

        /// <summary>
        /// After the base selection, change is raised for the four visibility flags, since they
        /// depend on the current multi-selection.
        /// </summary>
        public override void Selecionar(object obj)
        {
            base.Selecionar(obj);

            RaisePropertyChanged(() => FaturarDocumentosSelecionadosVisivel);
            RaisePropertyChanged(() => MesclarDocumentoAuxiliarOrdemServicoVisivel);
            RaisePropertyChanged(() => MesclarDocumentoAuxiliarVendaVisivel);
            RaisePropertyChanged(() => MesclarOrcamentoVisivel);
        }

        public bool FaturarDocumentosSelecionadosVisivel
        {
            get
            {
                // Any() is required because All() on an empty sequence returns true. Without it,
                // the flag would be true with nothing selected.
                return MovimentacoesSelecionadas.Any() && MovimentacoesSelecionadas.All(x => PodeFaturarDocumentoAuxiliar(x.Dto));
            }
        }

        #endregion

        #region ImprimirReduzido

        /// <summary>
        /// Allowed only outside PAF-ECF mode and for DocumentoAuxiliar,
        /// DocumentoAuxiliarOrdemServico or Orcamento movements.
        /// </summary>
        private bool PodeImprimirReduzido()
        {
            return
                HelperObject.IsNotNull(Itens) &&
                Itens.SelecionadoValido &&
                !DadosSistema.IsPafEcf &&
                (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DocumentoAuxiliar
                || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DocumentoAuxiliarOrdemServico
                || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Orcamento);
        }

        /// <summary>
        /// Shows the loader, fetches the selected item, sends it to the half-sheet printer for its
        /// type, and then records a history entry.
        /// </summary>
        private async Task ImprimirReduzido()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                // Printing uses the dto returned here, not the Dto already held by the list row.
                var dto = await ObterItemSelecionadoAtualizado();

                // The switch has no default, so a type outside the three cases prints nothing but
                // still reaches the history step.
                switch (dto.Tipo)
                {
                    case TipoMovimentacao.DocumentoAuxiliar:
                        ImprimirDavFormatoReduzidoMeiaFolha(dto);
                        break;
                    case TipoMovimentacao.DocumentoAuxiliarOrdemServico:
                        ImprimirDavOsFormatoReduzidoMeiaFolha(dto);
                        break;
                    case TipoMovimentacao.Orcamento:
                        ImprimirOrcamentoFormatoReduzidoMeiaFolha(dto);
                        break;
                }

                // History is written only after printing returns. If printing throws, control
                // jumps to the catch and no entry is added.
                await AdicionarHistorico("Impresso gerado com sucesso");
            }
            catch (Exception ex)
            {
                // Errors here go through HelperException.ShowLastException instead of the
                // confirmation dialog used by the other actions.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // The loader is hidden on both success and failure.
                LoaderProcessoService.EsconderLoader();
            }
        }
        #endregion
    }
}
