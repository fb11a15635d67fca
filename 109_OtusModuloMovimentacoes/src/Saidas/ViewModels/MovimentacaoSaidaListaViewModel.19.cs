/*
 * Handles the list of outgoing movements in three ways: it refreshes a row when navigation brings
 * a notified movement, it sends e-mail for the selected movement, and it saves the XML and DANFe
 * of an NF-e or NFC-e to a folder. Each action reads the selected row through Itens.Selecionado.
 * The e-mail and export paths hand their work to helper services and DevExpress reports. Sending
 * e-mail sets the _enviandoEmail flag while it runs and then reruns the search so the list shows
 * the result.
 */
#region [ Namespaces ]
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Camaras;
using MelriRa.Application.Main.Dto.Enderecos;
using MelriRa.Application.Main.Dto.Estoques;
using MelriRa.Application.Main.Dto.Estoques.Lotes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanoContas;
using MelriRa.Application.Main.Dto.Fiscais.CFOPs;
using MelriRa.Application.Main.Dto.Fiscais.CSTs;
using MelriRa.Application.Main.Dto.Fiscais.FCIs;
using MelriRa.Application.Main.Dto.Fiscais.Ufs;
using MelriRa.Application.Main.Dto.Fornecedores;
using MelriRa.Application.Main.Dto.GridLayouts;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Application.Main.Dto.PostosTrabalhos;
using MelriRa.Application.Main.Dto.Produtos;
using MelriRa.Application.Main.Dto.SeriesNumeros;
using MelriRa.Application.Main.Dto.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FiscaisModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.PessoasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Helpers;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Filtering;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Localization.Resource;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Searching;
using MelriRa.Infrastructure.Crosscutting.Sorting;
using MelriRa.Infrastructure.Information;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Prism.Regions;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum;
#endregion [ Namespaces ]
namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        public override async void OnNavigatedTo(NavigationParameters navigationParameters)
        {
            // The list stays inactive while the navigation parameter is checked. It is turned back
            // on here only on the early-return path.
            this.Ativo = false;

            // The value is looked up under the name of MovimentacaoDto but cast to
            // MovimentacaoBaseDto. A missing key or an object of another type gives null, and null
            // takes the early return below.
            var movimentacaoNotificada = navigationParameters[typeof(MovimentacaoDto).Name] as MovimentacaoBaseDto;

            if (HelperObject.IsNull(movimentacaoNotificada) || movimentacaoNotificada.Tipo != TipoMovimentacao.EstadoSolidario)
            {
                this.Ativo = true;

                return;
            }

            // The DTO returned by AtualizarDto replaces the matching row through Itens.Atualizar.
            // This runs in a continuation that reads task.Result once AtualizarDto has finished.
            await this.AtualizarDto(movimentacaoNotificada).ContinueWith((task) => Itens.Atualizar(task.Result as MovimentacaoBaseDto));
        }

        #region [ Metodos Protegidos ]
        /// <summary>
        /// Chooses the e-mail routine by movement type and passes AdicionarHistoricoEmailEnviado as
        /// the callback for each send. A type not listed in the switch sends nothing, but it still
        /// reaches the finally block.
        /// </summary>
        protected override async Task EnviarEmailProcessado()
        {
            try
            {
                _enviandoEmail = true;

                var envioEmailService = ObterEnvioEmailService();

                // DtoSelecionado is set before the service call, so the selected movement is in
                // place for whatever the send reads.
                DtoSelecionado = Itens.Selecionado.Dto;

                switch (Itens.Selecionado.Dto.Tipo)
                {
                    case TipoMovimentacao.OrcamentoVenda:
                    case TipoMovimentacao.PedidoVenda:
                    case TipoMovimentacao.PreCupom:
                        await envioEmailService.EnviarEmailDocumentoAuxiliarSaida(Itens.Selecionado.Dto.Tipo, AdicionarHistoricoEmailEnviado);
                        break;
                    case TipoMovimentacao.EstadoSolidario:
                    case TipoMovimentacao.NotaFiscal:
                    case TipoMovimentacao.NotaFiscalConsumidor:
                    case TipoMovimentacao.NotaFiscalDevolucao:
                        await envioEmailService.EnviarEmailDocumentoFiscal(AdicionarHistoricoEmailEnviado);
                        break;
                    case TipoMovimentacao.FaturaVenda:
                        await envioEmailService.EnviarEmailNotaManual(AdicionarHistoricoEmailEnviado);
                        break;
                }
            }
            finally
            {
                _enviandoEmail = false;

                // This runs even when sending throws. It reruns the search with argument 1 so the
                // list reloads after the send.
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
            }
        }
        #endregion [ Metodos Protegidos ]
        #region [ Metodos Privados ]
        /// <summary>
        /// The loader stays visible for the whole process. The outer finally hides it on every
        /// exit, including the cancel returns and handled errors.
        /// </summary>
        private async Task SepararArquivos()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            try
            {
                // The inner catch shows any failure to the user through HelperException. This
                // covers the NotImplementedException thrown for unsupported types, so that error
                // never leaves the method.
                try
                {
                    if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscal || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalConsumidor)
                    {
                        // The DFe XML and its report are built before the user is asked for a
                        // folder. A failure while building them shows an error without any dialog
                        // appearing.
                        var impressaoDfe = await ObterImpressaoDfe(Itens.Selecionado.Dto);

                        var nfeProc = ObterNfeProc(impressaoDfe.DFe);

                        // An NF-e uses ObterDanfe, and an NFC-e uses ObterDanfeNfce with argument
                        // 1.
                        var danfe = Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscal ? ObterDanfe(nfeProc) : ObterDanfeNfce(nfeProc, 1);

                        // Any answer other than OK ends the export with nothing written.
                        if (DialogoFactory.MostrarDialogoConfirma(string.Format("Informe um diretório para salvar o XML e DANFe da {0}.", RetornarDescricaoCurta(Itens.Selecionado.Dto.Tipo)), false, System.Windows.HorizontalAlignment.Center) != MessageBoxResult.OK)
                            return;

                        using (var dialogoPasta = new FolderBrowserDialog())
                        {
                            // A cancelled dialog or a blank path also ends the export without
                            // writing.
                            if (dialogoPasta.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(dialogoPasta.SelectedPath))
                                return;

                            // The file is named after the access key. For a key K the name is
                            // "K-procNFe.xml". The raw DFe string is written as is, and
                            // File.WriteAllText overwrites any file with the same name.
                            File.WriteAllText(Path.Combine(dialogoPasta.SelectedPath, string.Format("{0}-procNFe.xml", Itens.Selecionado.Dto.ChaveAcesso)), impressaoDfe.DFe);

                            // The DANFe report is exported next to the XML as "K-DANFe.pdf" for
                            // the same key K.
                            danfe.ExportToPdf(Path.Combine(dialogoPasta.SelectedPath, string.Format("{0}-DANFe.pdf", Itens.Selecionado.Dto.ChaveAcesso)));
                        }
                    }
                    else
                    {
                        // Every other movement type is rejected here, and the message includes the
                        // type's description.
                        throw new NotImplementedException("SepararArquivos: " + RetornarDescricao(Itens.Selecionado.Dto.Tipo));
                    }
                }
                catch (Exception ex)
                {
                    HelperException.ShowLastException(ex, "", false, false);
                }
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        #endregion [ Metodos Privados ]
    }
}
