/*
 * Shows received and paid entries side by side with their totals, reloads them through a callback
 * supplied by the owner, and shares the selected receivable over WhatsApp. Atualizar runs that
 * callback on a worker thread, while SetarRecebimentos and SetarPagamentos replace the lists on
 * the main thread, order them by due date, select the first item and subscribe to selection
 * changes. A selection change raises change notifications for the navigation parameters and
 * totals, so bindings read them again. IniciarConversaWhatsApp asks for a phone number, attaches
 * the boleto PDF when the receivable is a boleto (password-protected when configured), picks a
 * message and sends it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class FinanceiroViewModel
        : ViewModelBase<PagamentoRecebimentoSituacaoRelatorioDto>
    {
        #region Propriedades
        /// <summary>
        /// Callback that does the actual loading; this class only runs it off the UI thread and
        /// reports its errors.
        /// </summary>
        private readonly Action _obterPagamentosRecebimentos;

        public FinanceiroViewModel(Action obterPagamentosRecebimentos)
        {
            this._obterPagamentosRecebimentos = obterPagamentosRecebimentos;
            // Both lists start empty so the totals and the PodeNavegar properties have something
            // to read before the first load arrives.
            Recebimentos = new Lista<PagamentoRecebimentoSituacaoRelatorioDto>();
            Pagamentos = new Lista<PagamentoRecebimentoSituacaoRelatorioDto>();
            this.AtualizarListaCommand = new DevExpress.Mvvm.DelegateCommand(Atualizar);
            // The WhatsApp command stays disabled until a receivable is selected; payments are
            // never shared.
            this.CompartilharWhatsAppCommand = new AsyncCommand(IniciarConversaWhatsApp,
                PodeIniciarConversaWhatsApp);
        }

        private void Atualizar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The callback runs on a new thread so the loader stays responsive; every UI work it
            // triggers here is sent back through ThreadPrincipal.Executar.
            new Thread(() =>
            {
                try
                {
                    _obterPagamentosRecebimentos();
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(delegate
                    {
                        HelperException.ShowLastException(ex);
                    });
                }
                finally
                {
                    // Runs in finally, so the loader is hidden on the main thread whether the load
                    // succeeds or fails.
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        private bool PodeIniciarConversaWhatsApp()
        {
            // Yields false when Recebimentos is null, not only when nothing is selected.
            return Recebimentos?.PossuiItemSelecionado ?? false;
        }

        private async Task IniciarConversaWhatsApp()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            var telefone = RetornarNumeroWhatsAppDestinatario(Recebimentos?.ItemSelecionado);

            // A null or empty number means the user cancelled the dialog or left it blank; the
            // loader is hidden before leaving so it does not stay on screen.
            if (string.IsNullOrEmpty(telefone))
            {
                LoaderProcessoService.EsconderLoader();
                return;
            }

            // Loads the full receivable by the selected row's Referencia (0 when nothing is
            // selected) to learn whether it is a boleto and to reach the payer's CpfCnpj.
            var recebimento = DadosSistema
                .GetService()
                .Canal<IRecebimentoModuleService, RecebimentoDto>(service =>
                    service.ObterPorReferencia(Recebimentos?.ItemSelecionado?.Referencia ?? 0));
            
            var arquivos = new List<DadosArquivoFtp>();

            if (recebimento.IsBoleto)
            {
                // The Join receives a single string and returns it unchanged, so Documento 123 and
                // Ordem 2 give "Boleto_123-2 <guid>.pdf"; the Guid keeps repeated shares from
                // sharing a name.
                var nomeArquivo = $"Boleto_{string.Join("_", $"{Recebimentos.ItemSelecionado.Documento}-{Recebimentos.ItemSelecionado.Ordem}")} {Guid.NewGuid()}.pdf";
                var caminhoArquivoBoleto = BoletoService.ObterArquivoPdf(new List<MelriRa.Infrastructure.Crosscutting.Model.Boletos.IBoletoProxy>
                {
                    DadosSistema.GetBoletoProxyService().RetornarBoletoProxy(recebimento)
                });

                DadosArquivoFtp arquivo;

                // Protection applies only when the setting is on and the result of
                // RemoveCaracteresAlfanumerico on the payer's CpfCnpj has at least 6 characters,
                // which CopiarTexto(6) below relies on; otherwise the plain PDF is sent.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor &&
                    ((PagamentoRecebimentoDto)recebimento).Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                {
                    var diretorioArquivo = Path.GetDirectoryName(caminhoArquivoBoleto);
                    var nomeArquivoSemExt = Path.GetFileNameWithoutExtension(caminhoArquivoBoleto);
                    // The protected copy is written next to the generated PDF with the suffix
                    // _protegido, so the original file is left untouched.
                    var caminhoArquivoBoletoProtegido = Path.Combine(diretorioArquivo,
                        $"{nomeArquivoSemExt}_protegido.pdf");

                    //criando o .pdf protegido por senha
                    using (Stream input = new FileStream(caminhoArquivoBoleto, FileMode.Open,
                        FileAccess.Read, FileShare.Read))
                    {
                        using (Stream output = new FileStream(caminhoArquivoBoletoProtegido,
                            FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            // AES-128 encryption with the same CopiarTexto(6) value as both the
                            // user and the owner password; copying and printing stay allowed.
                            iTextSharp.text.pdf.PdfEncryptor.Encrypt(
                                new iTextSharp.text.pdf.PdfReader(input), output,
                                iTextSharp.text.pdf.PdfWriter.ENCRYPTION_AES_128,
                                ((PagamentoRecebimentoDto)recebimento).Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico()
                                .CopiarTexto(6), //usuário
                                ((PagamentoRecebimentoDto)recebimento).Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico()
                                .CopiarTexto(6), //proprietário
                                iTextSharp.text.pdf.PdfWriter.AllowCopy |
                                iTextSharp.text.pdf.PdfWriter.AllowPrinting //permissões
                            );
                        }
                    }

                    //definindo o arquivo protegido
                    arquivo = DadosArquivoFtp
                               .Criar()
                               .ComArquivoEnvio(
                                   Objeto<ArquivoEnvio>
                                       .Criar
                                       .ComNomeArquivo(nomeArquivo)
                                       .ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(caminhoArquivoBoletoProtegido)))
                               )
                               .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Pdf)
                               .ComTipoArquivoCompartilhando("Boleto")
                        ;
                }
                else
                {
                    //definindo o arquivo sem proteção de senha
                    arquivo = DadosArquivoFtp
                               .Criar()
                               .ComArquivoEnvio(
                                   Objeto<ArquivoEnvio>
                                       .Criar
                                       .ComNomeArquivo(nomeArquivo)
                                       .ComArquivoBase64(
                                           Convert.ToBase64String(File.ReadAllBytes(caminhoArquivoBoleto)))
                               )
                               .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Pdf)
                               .ComTipoArquivoCompartilhando("Boleto")
                               ;
                }

                // Only a built file is attached; when the list stays empty the flow below starts a
                // plain conversation instead of sharing.
                if (arquivo.IsNotNull())
                {
                    arquivos.Add(arquivo);
                }
            }

            // With no boleto message template configured the general WhatsApp message is used;
            // otherwise the template is fetched by its Referencia and waited on synchronously
            // through Result.
            var mensagem = (
                    DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemBoleto.Referencia.IsNullOrEmpty()
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : DadosSistema.GetService()
                            .Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(service =>
                                service.ObterPorReferencia(
                                    DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemBoleto?.Referencia))
                            .Result.Mensagem)
                ;

            var conversa = WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(mensagem)
                ;

            // With attachments the sharing call also needs the WhatsApp server address and the
            // logged company's CpfCnpj; without them only a conversation is opened.
            if (arquivos.Any())
            {
                await
                    conversa
                        .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                        .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                        .Compartilhar()
                        .ContinueWith(task =>
                        {
                            // Returning here keeps task.Result from being read on a faulted task,
                            // which would throw again.
                            if (task.IsFaulted)
                            {
                                HelperException.ShowLastException(task.Exception);
                                return;
                            }

                            // A non-empty result is text to show the user instead of the success
                            // message; an empty one means the share went through.
                            if (!string.IsNullOrEmpty(task.Result))
                            {
                                DialogoFactory.MostrarDialogoConfirma(
                                    task.Result, false, System.Windows.HorizontalAlignment.Center);
                            }
                            else
                            {
                                DialogoFactory.MostrarDialogoConfirma(
                                    $"Compartilhado com sucesso com: {telefone}", false,
                                    System.Windows.HorizontalAlignment.Center);
                            }
                        })
                    ;
            }
            else
            {
                await
                    conversa
                        .IniciarConversa()
                        .ContinueWith(task =>
                        {
                            // Faults are shown inside the continuation, so the await completes
                            // normally and the loader is still hidden afterwards.
                            if (task.IsFaulted)
                            {
                                HelperException.ShowLastException(task.Exception);
                            }
                        })
                    ;
            }

            LoaderProcessoService.EsconderLoader();
        }

        /// <summary>
        /// Always shows the input dialog, prefilled with the row's phone when it has one, and
        /// returns null when the dialog is not confirmed with OK.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(PagamentoRecebimentoSituacaoRelatorioDto dto)
        {
            var telefonesAndEmailsContato = new List<string>();

            if (!string.IsNullOrEmpty(dto.PessoaTelefone)) telefonesAndEmailsContato.Add(dto.PessoaTelefone);

            var returnTelefone = string.Empty;

            // The list holds at most the one phone added above, so a count of 1 just means the row
            // has a phone to prefill.
            if (telefonesAndEmailsContato.Count == 1)
                returnTelefone = telefonesAndEmailsContato.FirstOrDefault();

            if (DialogoFactory.MostrarDialogoEntradaString(ref returnTelefone
                , @"WhatsApp"
                , "Informe o celular com DDD e número."
                , null, false, false, true, returnTelefone) != System.Windows.MessageBoxResult.OK)
            {
                return null;
            }

            return returnTelefone;
        }

        public bool PodeNavegarRecebimentos
        {
            get
            {
                return Recebimentos.PossuiItemSelecionado;
            }
        }

        public bool PodeNavegarPagamentos
        {
            get
            {
                return Pagamentos.PossuiItemSelecionado;
            }
        }

        public ISelecaoCommandParameter RecebimentoAtualizarParameter
        {
            get
            {
                // Points navigation at RecebimentoListaView with the selected Referencia as
                // InformacaoPesquisa; the parameter is null when nothing is selected, and the
                // selection callback does nothing.
                var parameter = new SelecaoCommandParameter<RecebimentoDto>(
                    "RecebimentoListaView", agendamento => { }, PodeNavegarRecebimentos)
                    .AdicionarParametro("InformacaoPesquisa", Recebimentos?.ItemSelecionado?.Referencia.ToString());
                // Runs on every read of this property, including the rereads caused by
                // AtualizarSelecaoCommandParameter.
                RecuperarFoco();

                return parameter;
            }
        }

        public ISelecaoCommandParameter PagamentoAtualizarParameter
        {
            get
            {
                // Same shape as the receivables parameter, targeting PagamentoListaView with the
                // selected payment's Referencia.
                var parameter = new SelecaoCommandParameter<PagamentoDto>(
                    "PagamentoListaView", agendamento => { }, PodeNavegarPagamentos)
                    .AdicionarParametro("InformacaoPesquisa", Pagamentos?.ItemSelecionado?.Referencia.ToString());
                RecuperarFoco();

                return parameter;
            }
        }

        public void SetarRecebimentos(IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> result)
        {
            // Replacing the list must happen on the main thread because the view is bound to it
            // and the data may arrive from the loading thread.
            ThreadPrincipal.Executar(delegate
            {
                Recebimentos = new Lista<PagamentoRecebimentoSituacaoRelatorioDto>();
                // Items are ordered by ascending due date, so PosicionarNoPrimeiro selects the one
                // with the earliest due date.
                Recebimentos.Adicionar(result.OrderBy(x => x.DataVencimento));

                Recebimentos.PosicionarNoPrimeiro();
                // The handler is attached to the new list, which is what makes later selection
                // changes refresh the parameters and totals.
                Recebimentos.AlterouItemSelecionadoEvent += RecebimentosOnAlterouItemSelecionadoEvent;
            });
        }

        private void RecebimentosOnAlterouItemSelecionadoEvent(object sender,
            PagamentoRecebimentoSituacaoRelatorioDto pagamentoRecebimentoSituacaoRelatorioDto)
        {
            AtualizarSelecaoCommandParameter();
        }

        public void SetarPagamentos(IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> result)
        {
            ThreadPrincipal.Executar(delegate
            {
                Pagamentos = new Lista<PagamentoRecebimentoSituacaoRelatorioDto>();
                Pagamentos.Adicionar(result.OrderBy(x => x.DataVencimento));

                Pagamentos.PosicionarNoPrimeiro();
                Pagamentos.AlterouItemSelecionadoEvent += PagamentosOnAlterouItemSelecionadoEvent;
            });
        }

        /// <summary>
        /// Sums ValorTotal over all payment items, not just the selected one; an empty list gives
        /// 0.
        /// </summary>
        public decimal TotalPagamentos => Pagamentos.Itens.Sum(x => x.ValorTotal);

        public decimal TotalRecebimentos => Recebimentos.Itens.Sum(x => x.ValorTotal);

        private void PagamentosOnAlterouItemSelecionadoEvent(object sender,
            PagamentoRecebimentoSituacaoRelatorioDto pagamentoRecebimentoSituacaoRelatorioDto)
        {
            AtualizarSelecaoCommandParameter();
        }

        public void AtualizarSelecaoCommandParameter()
        {
            // Raising these four properties makes bindings read the getters again, which rebuilds
            // both navigation parameters and recomputes both totals.
            RaisePropertiesChanged(() => RecebimentoAtualizarParameter, () => PagamentoAtualizarParameter,
                () => TotalRecebimentos, () => TotalPagamentos);
        }

        public override void ProjectedAsViewModel()
        {
        }

        public ICommand AtualizarListaCommand { get; set; }

        public ICommand CompartilharWhatsAppCommand { get; set; }

        public Lista<PagamentoRecebimentoSituacaoRelatorioDto> Recebimentos
        {
            // Stored through DevExpress GetProperty/SetProperty, so assigning a new list notifies
            // the view.
            get { return GetProperty(() => Recebimentos); }
            set { SetProperty(() => Recebimentos, value); }
        }

        public Lista<PagamentoRecebimentoSituacaoRelatorioDto> Pagamentos
        {
            get { return GetProperty(() => Pagamentos); }
            set { SetProperty(() => Pagamentos, value); }
        }

        public override void Dispose()
        {
            // Detaches the handlers from the lists currently held before the base class releases
            // the rest.
            this.Pagamentos.AlterouItemSelecionadoEvent -= PagamentosOnAlterouItemSelecionadoEvent;
            this.Recebimentos.AlterouItemSelecionadoEvent -= RecebimentosOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }

        #endregion
    }
}
