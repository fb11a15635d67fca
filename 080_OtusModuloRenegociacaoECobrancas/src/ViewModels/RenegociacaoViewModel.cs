/*
 * Drives a two-step screen for renegotiating a person's pending receivables. The user picks a
 * person, the pending parcels are loaded into Itens, and Avancar carries the selected grid rows
 * into a second step. That step splits the selected total, plus an optional percentage surcharge,
 * into NumeroParcelas new parcels. GerarParcelas and the per-parcel change handlers keep parcel
 * values, due dates and Diferenca consistent; _processandoParcelas stops the handlers from
 * redistributing while parcels are being built. Gravar renegotiates the old parcels, adds the new
 * ones, re-records grouped commissions, and can print, email or share the boleto PDFs over
 * WhatsApp. Avancar must run before Gravar, because it fills _selecionados, _contas, _especies and
 * the commission list that the later steps read.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class RenegociacaoViewModel : ViewModelBase<RenegociacaoECobranca>
    {
        /// <summary>
        /// Module-service gateway; every server call in this class goes through its Canal method
        /// with a lambda over a module service contract.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Rows chosen in the grid when Avancar ran. Gravar reads them to know which parcels to
        /// renegotiate and to build the new parcels' description.
        /// </summary>
        private IEnumerable<RecebimentoDto> _selecionados;
        /// <summary>
        /// Reentrancy guard. While true, ParcelasOnPropertyChanged only refreshes Diferenca and
        /// does not redistribute values across parcels.
        /// </summary>
        private bool _processandoParcelas;
        /// <summary>
        /// Accounts loaded in Avancar and handed to every new Parcela, presumably as that parcel's
        /// account choices.
        /// </summary>
        private IEnumerable<ContaDto> _contas;
        /// <summary>
        /// Payment species built in Avancar from the EspeciePagamento value-object repository and
        /// handed to every new Parcela.
        /// </summary>
        private IEnumerable<EspeciePagamentoDto> _especies;
        private readonly INotificacao _notificacao;
        private readonly IBoletoProxyService _boletoProxyService;

        /// <summary>
        /// Raised with the current grouped commissions whenever they are loaded, recalculated or
        /// cleared, so listeners can show commission details for the renegotiation.
        /// </summary>
        public event EventHandler<IEnumerable<ComissaoAgrupadaDto>> SelecionouParcelas;

        /// <summary>
        /// Sets only _notificacao; _service, _boletoProxyService and all commands stay unset with
        /// this constructor.
        /// </summary>
        public RenegociacaoViewModel(INotificacao notificacao)
        {
            _notificacao = notificacao;
        }

        /// <summary>
        /// Wires each command to its action and, where there is one, its can-execute check.
        /// </summary>
        public RenegociacaoViewModel(IWService service, INotificacao notificacao, IBoletoProxyService boletoProxyService)
        {
            _service = service;
            _notificacao = notificacao;
            _boletoProxyService = boletoProxyService;
            RemoverPessoaCommand = new DelegateCommand(RemoverPessoa, PodeRemoverPessoa);
            VoltarCommand = new DelegateCommand(Voltar);
            AvancarCommand = new DelegateCommand<object>(Avancar, PodeAvancar);
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
        }

        /// <summary>
        /// Collects the ids of the given parcels and asks the commission service for the
        /// commissions grouped over those parcels. The result replaces ComissoesAgrupadasDto and is
        /// pushed to SelecionouParcelas listeners.
        /// </summary>
        protected virtual void OnSelecionouParcelasEvent(IEnumerable<RecebimentoDto> e)
        {
            // ToListEmptyWhenNull keeps the id list materialized before it is sent to the service.
            var listaParcelasId = e.Select(x => x.Id).ToListEmptyWhenNull();
            ComissoesAgrupadasDto = new Lista<ComissaoAgrupadaDto>();
            ComissoesAgrupadasDto.Adicionar(_service.Canal<IComissaoModuleService, IEnumerable<ComissaoAgrupadaDto>>(service => service.ObterComissoesPorParcelas(listaParcelasId)));
            SelecionouParcelas?.Invoke(this, ComissoesAgrupadasDto.Itens);
        }

        public Lista<ComissaoAgrupadaDto> ComissoesAgrupadasDto
        {
            get { return GetProperty(() => ComissoesAgrupadasDto); }
            set { SetProperty(() => ComissoesAgrupadasDto, value); }
        }

        /// <summary>
        /// Resets the screen to "no person" using null objects instead of null, so checks such as
        /// Pessoa.Is&lt;PessoaDtoNull&gt;() keep working after removal.
        /// </summary>
        private void RemoverPessoa()
        {
            // Setting Pessoa also clears NomePessoa through the Pessoa setter callback. That clear
            // does not recurse back here, because Pessoa is already a PessoaDtoNull.
            Pessoa = new PessoaDtoNull();
            Itens = new List<RecebimentoDtoNull>();
        }

        private bool PodeRemoverPessoa()
        {
            return Pessoa.IsNotNull() && !Pessoa.Is<PessoaDtoNull>();
        }

        /// <summary>
        /// Moves to the reparcel step. It captures the grid selection, takes centro de custo and
        /// plano de conta from the first selected row, and resets due date, parcel count and
        /// totals. It then loads the accounts and species for the new parcels and fetches the
        /// commissions tied to the selected parcels.
        /// </summary>
        private void Avancar(object obj)
        {
            // RetornarItensSelecionados returns a deferred OfType query, so each later enumeration
            // of _selecionados reads the grid's SelectedItems as they are at that moment.
            _selecionados = RetornarItensSelecionados(obj);
            CentroCusto = _selecionados.FirstOrDefault().CentroCusto;
            PlanoConta = _selecionados.FirstOrDefault().PlanoConta;
            NovoVencimento = DateTime.Now;
            // Assigning zero triggers GerarParcelas through the NumeroParcelas setter only when
            // the old count was different from zero.
            NumeroParcelas = 0;
            // TotalAReparcelar starts equal to the raw selected total; a surcharge set later in
            // PercentualAcrescimoRenegociacao raises it.
            TotalSelecionadas = (_selecionados?.Sum(a => a.ValorTotal)).Value;
            TotalAReparcelar = TotalSelecionadas;
            NovasParcelas = new Lista<Parcela>();
            _contas = _service.Canal<IContaModuleService, IEnumerable<ContaDto>>(service => service.ObterContas());
            _especies = ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados
                .Select(item => new EspeciePagamentoDto { Codigo = item.Codigo, Descricao = item.Descricao })
                .ToListEmptyWhenNull();
            // Switches the view to the reparcel step; PodeAvancar returns false while this is
            // true.
            MostrarReparcelar = true;
            OnSelecionouParcelasEvent(_selecionados);
            // Toggling instead of assigning true makes the property change on every Avancar, so a
            // view bound to it sees a fresh notification each time.
            FocoNoPercentualAcrescimoRenegociacao = !FocoNoPercentualAcrescimoRenegociacao;
        }

        /// <summary>
        /// Yields the RecebimentoDto rows selected in the GridControl passed as command parameter.
        /// Any other parameter type yields null, and callers treat that as "nothing selected".
        /// </summary>
        private IEnumerable<RecebimentoDto> RetornarItensSelecionados(object obj)
        {
            if (!(obj is GridControl grid))
                return null;

            return grid.SelectedItems.OfType<RecebimentoDto>();
        }

        public decimal TotalSelecionadas
        {
            get { return GetProperty(() => TotalSelecionadas); }
            set { SetProperty(() => TotalSelecionadas, value); }
        }

        /// <summary>
        /// Surcharge in percent applied on top of TotalSelecionadas. For example, 1000 selected
        /// with 10 gives TotalAReparcelar 1000 + 1000 * 10 / 100 = 1100, and the parcels are
        /// regenerated.
        /// </summary>
        [NaoPermitirValorMenorZero]
        public decimal PercentualAcrescimoRenegociacao
        {
            get { return GetProperty(() => PercentualAcrescimoRenegociacao); }
            set
            {
                SetProperty(() => PercentualAcrescimoRenegociacao, value, () =>
                {
                    // Zero restores the plain total but does not regenerate parcels, so parcels
                    // generated with a surcharge stay as they are and Diferenca shows the gap.
                    if (value == decimal.Zero)
                    {
                        TotalAReparcelar = TotalSelecionadas;
                        return;
                    }

                    TotalAReparcelar = TotalSelecionadas + TotalSelecionadas * value / 100;
                    GerarParcelas();
                });
            }
        }

        public decimal TotalAReparcelar
        {
            get { return GetProperty(() => TotalAReparcelar); }
            set { SetProperty(() => TotalAReparcelar, value); }
        }

        /// <summary>
        /// Advancing needs at least one selected row in the grid and is blocked while the reparcel
        /// step is already shown.
        /// </summary>
        private bool PodeAvancar(object arg)
        {
            return RetornarItensSelecionados(arg)?.Any() == true && !MostrarReparcelar;
        }

        public bool FocoNoPercentualAcrescimoRenegociacao
        {
            get { return GetProperty(() => FocoNoPercentualAcrescimoRenegociacao); }
            set { SetProperty(() => FocoNoPercentualAcrescimoRenegociacao, value); }
        }

        /// <summary>
        /// Returns to the selection step. Resetting the surcharge to zero also puts
        /// TotalAReparcelar back to TotalSelecionadas.
        /// </summary>
        private void Voltar()
        {
            MostrarReparcelar = false;
            PercentualAcrescimoRenegociacao = decimal.Zero;
        }
        
        /// <summary>
        /// Saves the renegotiation once the user confirms. It renegotiates each selected parcel,
        /// adds every new parcel with generated document data, moves the grouped commissions onto
        /// the new parcels, and then offers boleto print, email or WhatsApp for new parcels flagged
        /// IsBoleto. Errors are shown in a dialog; the finally block always reloads the person's
        /// pending parcels and hides the loader.
        /// </summary>
        private async void Gravar()
        {
            // The confirmation text is singular for exactly one selected parcel and plural
            // otherwise. Any answer other than OK leaves before anything is changed.
            if (DialogoFactory.MostrarDialogoConfirma(_selecionados.Count() == 1
                ? "A parcela selecionada na aba anterior será desativada."
                : "As parcelas selecionadas na aba anterior serão desativadas.", false,
                HorizontalAlignment.Center) != MessageBoxResult.OK) return;

            LoaderProcessoService.MostrarLoader("Gravando...");
            List<RecebimentoDto> listaNovasParcelasAdicionadasBoleto = new List<RecebimentoDto>();
            List<RecebimentoDto> listaNovasParcelasAdicionadas = new List<RecebimentoDto>();

            try
            {
                foreach (var recebimentoDto in _selecionados)
                {
                    // Calls RenegociarAsync once per selected parcel; the returned task is not
                    // awaited here.
                    _service.Canal<IRecebimentoModuleService>(service => { service.RenegociarAsync(recebimentoDto); });
                }

                // Lists the old parcels as "Documento-Ordem; " pairs. For example, document 77
                // orders 1 and 2 give "77-1; 77-2; ", which goes into every new parcel's
                // description.
                var observacaoHistoricoParcelas = _selecionados.ToList().Aggregate(string.Empty, (current, selecionado) => $"{current}{selecionado.Documento}-{selecionado.Ordem}; ");

                foreach (var novasParcela in NovasParcelas.Itens)
                {
                    var novaParcela = novasParcela.ObterDto();
                    novaParcela.DataEmissao = DateTime.Now;
                    // Document number built from the clock: two-digit year, day of year, day of
                    // month, hour and seconds, followed by "R".
                    novaParcela.Documento = $"{DateTime.Now:yy}{DateTime.Now.DayOfYear}{DateTime.Now:dd}{DateTime.Now:HH}{DateTime.Now:ss}R";
                    novaParcela.Descricao = "Renegociação de parcela referente ao(s) documento(s): " + observacaoHistoricoParcelas;
                    novaParcela.CentroCusto = CentroCusto;
                    novaParcela.PlanoConta = PlanoConta;
                    novaParcela.Pessoa = Pessoa;

                    RecebimentoDto novaParcelaAdicionada = null;
                    _service.Canal<IRecebimentoModuleService>(
                        service =>
                            {
                                // Blocks on the add call's result so the saved DTO, with its
                                // server-side data such as IsBoleto, is available for the steps
                                // below.
                                novaParcelaAdicionada = service.AdicionarAsync(novaParcela).Result;
                            });

                    listaNovasParcelasAdicionadas.Add(novaParcelaAdicionada);
                    if (novaParcelaAdicionada.IsBoleto)
                    {
                        listaNovasParcelasAdicionadasBoleto.Add(novaParcelaAdicionada);
                    }
                }

                // Every grouped commission is pointed at the full list of new parcels before being
                // sent. The summary that comes back is shown, and the list is then emptied and
                // broadcast so listeners clear their commission display.
                if (ComissoesAgrupadasDto.Itens.Any())
                {
                    foreach (ComissaoAgrupadaDto comissao in ComissoesAgrupadasDto.Itens)
                    {
                        comissao.Recebimentos = listaNovasParcelasAdicionadas;
                    }

                    var comissoesAgrupadasDto = _service.Canal<IComissaoModuleService, IEnumerable<ComissaoAgrupadaDto>>(service => service.AdicionarComissoesRenegociadas(ComissoesAgrupadasDto.Itens));
                    DialogoFactory.MostrarDialogoConfirma(
                        $"Comissões adicionadas: \n{string.Join("\n", comissoesAgrupadasDto.Select(x => x.ColaborValorToText))}", false, HorizontalAlignment.Center);
                    ComissoesAgrupadasDto = new Lista<ComissaoAgrupadaDto>();
                    SelecionouParcelas?.Invoke(this, ComissoesAgrupadasDto.Itens);
                }

                _notificacao.MostrarNotificacao("Processo concluído com sucesso.");
                if (listaNovasParcelasAdicionadasBoleto.Any())
                {
                    // Yes prints, No emails, and OK shares over WhatsApp; any other result skips
                    // the boleto step.
                    MessageBoxResult result = DialogoFactory.MostrarDialogoImprimirEnviarEmail("Qual operação deseja realizar com os boletos?", false);
                    string arquivoBoleto;
                    switch (result)
                    {
                        case MessageBoxResult.Yes:
                            arquivoBoleto = await ObterArquivoBoleto(listaNovasParcelasAdicionadasBoleto);
                            ImprimirBoleto(arquivoBoleto);
                            break;
                        case MessageBoxResult.No:
                            arquivoBoleto = await ObterArquivoBoleto(listaNovasParcelasAdicionadasBoleto);
                            EnviarBoleto(arquivoBoleto, listaNovasParcelasAdicionadasBoleto);
                            break;
                        case MessageBoxResult.OK:
                            arquivoBoleto = await ObterArquivoBoleto(listaNovasParcelasAdicionadasBoleto);
                            CompartilharBoletoWhatsApp(arquivoBoleto, listaNovasParcelasAdicionadasBoleto);
                            break;
                    }
                }

                // Only reached on success; it leaves the reparcel step and resets the surcharge,
                // and through it TotalAReparcelar.
                MostrarReparcelar = false;
                PercentualAcrescimoRenegociacao = decimal.Zero;
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                Pesquisar();
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Opens the generated PDF with the shell's default handler for the file. Any failure is
        /// reported in a dialog instead of propagating.
        /// </summary>
        private void ImprimirBoleto(string arquivo)
        {
            try
            {
                System.Diagnostics.Process.Start(arquivo);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Produces a local PDF path for the given boleto parcels. When every parcel's bank account
        /// has the transmission type described as "DePagar", the boletos are created through
        /// IDePagarModuleService, the remaining credit is checked against the configured minimum,
        /// and the response is saved locally. Otherwise the PDF is rendered from a proxy built per
        /// parcel by _boletoProxyService.
        /// </summary>
        private async Task<string> ObterArquivoBoleto(IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            if (listaNovasParcelasAdicionadas.All(x => x.Conta.Agencia.Boleto.TipoTransmissao.Descricao.Equals("DePagar")))
            {
                var response = await Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IDePagarModuleService, Task<MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto.ArquivoBoletoDto>>(service => service.CriarBoleto(listaNovasParcelasAdicionadas.Select(x => x)));

                var credito = await Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IDePagarModuleService, Task<MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta.CreditosResponse>>(service => service.ObterCreditosDePagar());
                // Credits equal to or below QuantidadeMinimaCreditoDePagar only produce a warning;
                // the boleto file is still returned.
                if (credito.creditos <= Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.QuantidadeMinimaCreditoDePagar.Valor)
                {
                    DialogoFactory.MostrarDialogoConfirma($"Atenção! Restam {credito.creditos} créditos para emissão de boletos na plataforma DePagar. Verifique o saldo.",
                        false, HorizontalAlignment.Center);
                }

                return BoletoDePagarService.GerarArquivoLocal(response);
            }

            return BoletoService.ObterArquivoPdf(listaNovasParcelasAdicionadas.Select(x => _boletoProxyService.RetornarBoletoProxy(x)).ToList());

        }

        /// <summary>
        /// Builds the email service for the boleto, registers it as the current one in
        /// EmailServiceFactory, and sends it. Exceptions, including those thrown when the user
        /// cancels in ObterEnvioEmailService, are shown by HelperException.
        /// </summary>
        private async void EnviarBoleto(string arquivo, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            try
            {
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(arquivo, listaNovasParcelasAdicionadas));
                await EmailServiceFactory.Create().Enviar();

                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!", false, HorizontalAlignment.Center);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Assembles the email for the boleto parcels. The recipient is the first parcel's person's
        /// main cobrança address, the attachment may be password-protected, the body is filled from
        /// the email template, and SMTP settings come from the boleto email configuration. The user
        /// is asked to review the message unless automatic sending is on and a recipient is known.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(string boleto, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            var configuracaoEmail = ObterConfiguracoesEmail();
            // A blind copy goes to the sending account only when EnviarCopiaRemetente is set;
            // otherwise an empty address is passed.
            string copiaEmail = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            var pessoa = listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa;
            // Attachment name lists each parcel as "Documento-Ordem" joined by "_", then a space
            // and a new Guid, so repeated sends get different names.
            string nomeArquivo = string.Format($"Boleto_{string.Join("_", listaNovasParcelasAdicionadas.Select(x => string.Format($"{x.Documento}-{x.Ordem}")))} {Guid.NewGuid()}.pdf");
            string emailDestinatario = pessoa.EmailCobrancaPrincipal.Endereco;

            var anexos = new Lista<AnexoEmail>();
            if (!HelperString.IsNullOrEmpty(boleto) && !HelperString.IsNullOrEmpty(nomeArquivo))
            {
                // Protection runs only when the system setting is on and the person's CpfCnpj,
                // after RemoveCaracteresAlfanumerico, has at least 6 characters. The text from
                // CopiarTexto(..., 6) is used as both the user and the owner password.
                if (Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(pessoa.CpfCnpj).Length >= 6)
                {
                    string caminhoDiretorio = Path.GetDirectoryName(boleto);
                    string nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(boleto);
                    // The encrypted copy is written next to the original as
                    // "<name>_protegido.pdf", and that copy is the one attached.
                    string novoArquivo = Path.Combine(caminhoDiretorio, $"{nomeArquivoSemExtensao}_protegido.pdf");
                
                    using (Stream input = new FileStream(boleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (Stream output = new FileStream(novoArquivo, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // AES-128 encryption that still allows copying and printing.
                        PdfEncryptor.Encrypt(new PdfReader(input), output, PdfWriter.ENCRYPTION_AES_128,
                            HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(pessoa.CpfCnpj), 6),
                            HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(pessoa.CpfCnpj), 6),
                            PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_PRINTING);
                    }
                
                    anexos.Adicionar(new AnexoEmail(novoArquivo, nomeArquivo));
                }
                else
                {
                    anexos.Adicionar(new AnexoEmail(boleto, nomeArquivo));
                }
            }

            // Must run before the Email is built, because it rewrites
            // configuracaoEmail.ModeloEmail.Corpo in place and ComCorpo reads it afterwards.
            PreencherCorpoEmail(configuracaoEmail, listaNovasParcelasAdicionadas);
            var email = new Email()
                            .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                            .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                            .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                            .ComEmailDestinatario(emailDestinatario)
                            .ComAnexos(anexos);

            // When sending is manual, or no recipient address exists, the email dialog lets the
            // user edit it. Cancelling, or ending with an empty recipient, throws, and
            // EnviarBoleto reports the exception as the message.
            if (!configuracaoEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new EnviarEmail(), false, false, false)
                != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                if (HelperString.IsNullOrEmpty(email.EmailDestinatario))
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            var emailServico = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(copiaEmail, Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(email.EmailResposta, Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(email.EmailDestinatario, email.EmailDestinatario)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachments are skipped; each remaining one is added with its file path and
            // display name.
            foreach (AnexoEmail anexoEmail in email.Anexos.Itens.Where(x => x.IsNotNull()))
            {
                emailServico.AdicionarAnexo(anexoEmail.CaminhoArquivo, anexoEmail.NomeArquivo);
            }

            return emailServico;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            // Blocks on the async configuration call, so the UI waits until the boleto email
            // settings arrive.
            return _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailBoletoAsync()).Result;
        }
        
        /// <summary>
        /// Renders the parcels report to HTML and substitutes the template tags. The person-name
        /// tag gets the first parcel's person name, and the parcel-detail tag gets the HTML table.
        /// </summary>
        private void PreencherCorpoEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            var outputPdf = new MemoryStream();
            try
            {
                var dadosParcelas = ObterDadosParcelaReport(listaNovasParcelasAdicionadas);
                MelriRa.Infrastructure.Crosscutting.Report.Parcelas.Parcela.Criar().ComDadosParcelas(dadosParcelas).Build().ExportToHtml(outputPdf);
                // Rewinds the stream after ExportToHtml, since the export leaves the position at
                // the end and ReadToEnd would otherwise return an empty string.
                outputPdf.Seek(0, SeekOrigin.Begin);
                var html = new StreamReader(outputPdf).ReadToEnd();
                configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo.Replace(TagEmailModeloFinanceiro.NomePessoa.RetornarDescricao(), listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.Nome)
                    .Replace(TagEmailModeloFinanceiro.DetalheParcelas.RetornarDescricao(), html);
            }
            finally
            {
                outputPdf.Close();
            }
        }

        /// <summary>
        /// Builds report rows only for parcels flagged IsBoleto; the query is deferred and is
        /// evaluated by the report builder.
        /// </summary>
        private static IEnumerable<DadosParcelaReport> ObterDadosParcelaReport(IEnumerable<RecebimentoDto> recebimentos)
        {
            return recebimentos.Where(x => x.IsBoleto)
                .Select(parcela => DadosParcelaReport.Criar().ComValor(parcela.Valor).ComDataEmissao(parcela.DataEmissao)
                    .ComDataVencimento(parcela.DataVencimento).ComDocumento(parcela.Documento)
                    .ComJuro(parcela.Juro).ComMulta(parcela.Multa)
                    .ComOrdem(parcela.Ordem.ToString()).ComValorTotal(parcela.ValorTotal).ComValorQuitacao(parcela.ValorQuitacao).ComPessoaToText(parcela.Pessoa.NomeDocumentoToText));
        }

        /// <summary>
        /// Shares the boleto PDF over WhatsApp on a background task. It asks which phone number to
        /// use, stops silently if none is chosen, Base64-encodes the PDF (the password-protected
        /// copy under the same rule as email), and sends it through CompartilharArquivosAsync.
        /// Faults of the started task are shown by HelperException.
        /// </summary>
        public void CompartilharBoletoWhatsApp(string caminhoArquivoBoleto, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            Task.Factory.StartNew(async () =>
            {
                var dto = listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa;
                string telefone = RetornarNumeroWhatsAppDestinatario(dto);

                // A null or empty number means the user cancelled a phone dialog, so nothing is
                // sent and nothing is reported.
                if (string.IsNullOrEmpty(telefone))
                {
                    return;
                }
                string nomeArquivo = string.Format($"Boleto_{string.Join("_", listaNovasParcelasAdicionadas.Select(x => string.Format($"{x.Documento}-{x.Ordem}")))} {Guid.NewGuid()}.pdf");
                DadosArquivoFtp arquivoBoleto;

                // Same protection rule as the email path: the setting must be on and the cleaned
                // CpfCnpj must have at least 6 characters, whose CopiarTexto result becomes the
                // password.
                if (Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.CpfCnpj).Length >= 6)
                {
                    string caminhoDiretorio = Path.GetDirectoryName(caminhoArquivoBoleto);
                    string nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(caminhoArquivoBoleto);
                    string novoArquivo = Path.Combine(caminhoDiretorio, $"{nomeArquivoSemExtensao}_protegido.pdf");
                
                    using (Stream input = new FileStream(caminhoArquivoBoleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (Stream output = new FileStream(novoArquivo, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        PdfEncryptor.Encrypt(new PdfReader(input), output, PdfWriter.ENCRYPTION_AES_128,
                            HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.CpfCnpj), 6),
                            HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.CpfCnpj), 6),
                            PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_PRINTING);
                    }
                
                    arquivoBoleto = DadosArquivoFtp.Criar()
                        .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar
                            .ComNomeArquivo(nomeArquivo)
                            .ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(novoArquivo))))
                        .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.DOCUMENTO)
                        .ComTipoArquivoCompartilhando("Boleto");
                }
                else
                {
                    arquivoBoleto = DadosArquivoFtp.Criar()
                        .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar
                            .ComNomeArquivo(nomeArquivo)
                            .ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(caminhoArquivoBoleto))))
                        .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.DOCUMENTO)
                        .ComTipoArquivoCompartilhando("Boleto");

                }

                var arquivos = new List<DadosArquivoFtp>();

                if (arquivoBoleto.IsNotNull())
                {
                    arquivos.Add(arquivoBoleto);
                }

                await CompartilharArquivosAsync(arquivos, telefone);
            }).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                });
        }

        /// <summary>
        /// Reloads the person by id to get current phones. Candidates are the WhatsApp phone when
        /// its number is filled, followed by every mobile; the main phone is used only when there
        /// are none. With several candidates the user picks one from a combo box; otherwise the
        /// single number pre-fills a text prompt. Cancelling either dialog returns null.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(PessoaDto dto)
        {
            var pessoa = Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(dto.Id));
            var listaTelefones = new List<TelefoneDto> { };

            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero))
                listaTelefones.Add(pessoa.TelefoneWhatsApp);

            listaTelefones.AddRange(pessoa.Celulares);

            if (!listaTelefones.Any())
                listaTelefones.Add(pessoa.TelefonePrincipal);

            if (listaTelefones.Count > 1)
                return DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", listaTelefones, "ToText", true)?.Numero;
            
            string numeroTelefone = string.Empty;
            if (listaTelefones.Count == 1)
                numeroTelefone = listaTelefones.FirstOrDefault().Numero;
            
            return DialogoFactory.MostrarDialogoEntradaString(ref numeroTelefone, "WhatsApp", "Informe o celular com DDD e número.")
                != MessageBoxResult.OK ? null : numeroTelefone;
        }

        /// <summary>
        /// Picks the message text and sends the files. With no message template referenced in the
        /// financial settings, the auxiliary MensagemWhatsApp value is used; otherwise the template
        /// is fetched by reference, blocking on the call. A non-empty string from Compartilhar is
        /// shown as is; an empty one produces a success message naming the phone.
        /// </summary>
        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            string mensagemWhatsApp = HelperString.IsNullOrEmpty(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemBoleto.Referencia)
                ? Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                : Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(service => service.ObterPorReferencia(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemBoleto?.Referencia)).Result.Mensagem;

            await WhatsAppService.Criar()
                .ComProxy(Otus.Infraestrutura.Models.DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(mensagemWhatsApp)
                .ComEnderecoServidor(Otus.Infraestrutura.Models.DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(task.Result))
                        {
                            DialogoFactory.MostrarDialogoConfirma(task.Result, false, HorizontalAlignment.Center);
                        }
                        else
                        {
                            DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}", false, HorizontalAlignment.Center);
                        }
                    }
                });
        }

        /// <summary>
        /// Saving needs at least one new parcel. When the parcels add up to TotalAReparcelar,
        /// normal validation decides. When they differ, the
        /// PermitirRenegociarParcelaComDiferencaDeValores permission is required, and with it the
        /// method returns true because Diferenca is non-zero at that point.
        /// </summary>
        private bool PodeGravar()
        {
            if (NumeroParcelas <= 0) return false;
            if (Diferenca == decimal.Zero) return base.Valido;
            if (!DadosSistema.VerificarPermissao<RenegociacaoECobranca, PermitirRenegociarParcelaComDiferencaDeValores>()) return false;
            return Diferenca != decimal.Zero || base.Valido;
        }
        
        /// <summary>
        /// Reloads the current person's pending parcels; Gravar's finally block also calls it to
        /// refresh the grid after saving.
        /// </summary>
        private void Pesquisar()
        {
            ObterPendentesDaPessoa();
        }

        private bool PodePesquisar()
        {
            return Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>();
        }

        /// <summary>
        /// Selection parameter for the person list view; the chosen person comes back through
        /// SelecionouPessoa.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter =>
            new SelecaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, true);

        /// <summary>
        /// Loading of pending parcels is deferred through DormirAsync(100, ...) after the person is
        /// assigned.
        /// </summary>
        private void SelecionouPessoa(PessoaDto pessoa)
        {
            Pessoa = pessoa;

            DormirAsync(100, _ =>
            {
                ObterPendentesDaPessoa();
            });
        }

        public ICommand PesquisarPessoaCommand => new DelegateCommand<ICommand>(PesquisarPessoa);

        /// <summary>
        /// Runs the shared person search with the typed name. A single match comes back through
        /// SelecionouPessoa; otherwise the parameter is forwarded to the given navigation command.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await Otus.Infraestrutura.Commands.PesquisaPessoa.ExecutarAsync(NomePessoa,
                TipoPessoaCadastro.TodasParaParceriaCom3, SelecionouPessoa,
                parametro => { navegarCommand.Execute(parametro); });
        }

        /// <summary>
        /// Replaces Itens with the person's pending parcels, ordered by due date, earliest first.
        /// </summary>
        private void ObterPendentesDaPessoa()
        {
            Itens = _service.Canal<IRecebimentoModuleService, IEnumerable<RecebimentoDto>>(service =>
                service.ObterPendentes(Pessoa.Id).OrderBy(a => a.DataVencimento));
        }

        /// <summary>
        /// Assigning a person refreshes NomePessoa from it, or sets it empty for a null object.
        /// </summary>
        public PessoaDto Pessoa
        {
            get
            {
                return GetProperty(() => Pessoa);
            }
            set
            {
                SetProperty(() => Pessoa, value, () => NomePessoa = ObterNomePessoa());
            }
        }

        /// <summary>
        /// Clearing the typed name while a real person is set removes that person and empties the
        /// grid.
        /// </summary>
        public string NomePessoa
        {
            get
            {
                return GetProperty(() => NomePessoa);
            }
            set
            {
                SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado);
            }
        }

        private string ObterNomePessoa()
        {
            if (!Pessoa.IsNull() && !Pessoa.Is<PessoaDtoNull>())
                return Pessoa.Nome;

            return string.Empty;
        }

        private void RemoverPessoaQuandoNomeApagado()
        {
            if (HelperString.IsNullOrEmpty(NomePessoa) && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
            {
                RemoverPessoa();
            }
        }

        public IEnumerable<RecebimentoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// True while the reparcel step is shown; Avancar sets it, and Voltar and a successful
        /// Gravar clear it.
        /// </summary>
        public bool MostrarReparcelar
        {
            get { return GetProperty(() => MostrarReparcelar); }
            set { SetProperty(() => MostrarReparcelar, value); }
        }

        public override void ProjectedAsViewModel()
        {
        }

        public Lista<EspeciePagamentoDto> Especies
        {
            get { return GetProperty(() => Especies); }
            set { SetProperty(() => Especies, value); }
        }

        /// <summary>
        /// Selection parameter for the centro de custo list; the callback replaces CentroCusto,
        /// which defaults to the first selected parcel's value in Avancar.
        /// </summary>
        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter =>
    new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", centroCusto => { CentroCusto = centroCusto; }, true);

        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter =>
    new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", planoConta => { PlanoConta = planoConta; }, true);

        /// <summary>
        /// The setter also raises the change for CodigoDescricaoCentroCusto, because that required
        /// field is computed from this value and drives validation.
        /// </summary>
        public CentroCustoDto CentroCusto
        {
            get
            {
                return GetProperty(() => CentroCusto);
            }
            set
            {
                SetProperty(() => CentroCusto, value);
                RaisePropertyChanged(() => CodigoDescricaoCentroCusto);
            }
        }

        /// <summary>
        /// Empty for a null or null-object centro de custo, which makes the Required validation
        /// fail and, through base.Valido, blocks Gravar.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório.")]
        public string CodigoDescricaoCentroCusto
        {
            get
            {
                if (!CentroCusto.Is<CentroCustoDtoNull>() && !CentroCusto.IsNull())
                {
                    return $"{CentroCusto.CodigoUnico} - {CentroCusto.Descricao}";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The setter also raises the change for CodigoDescricaoPlanoConta, whose validation
        /// depends on it.
        /// </summary>
        public PlanoContaDto PlanoConta
        {
            get
            {
                return GetProperty(() => PlanoConta);
            }
            set
            {
                SetProperty(() => PlanoConta, value);
                RaisePropertyChanged(() => CodigoDescricaoPlanoConta);
            }
        }

        /// <summary>
        /// Same rule as the centro de custo text: a missing plano de conta yields an empty string
        /// and fails validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório.")]
        public string CodigoDescricaoPlanoConta
        {
            get
            {
                if (!PlanoConta.Is<PlanoContaDtoNull>() && !PlanoConta.IsNull())
                {
                    return $"{PlanoConta.CodigoUnico} - {PlanoConta.Descricao}";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Changing the date does not regenerate parcels by itself; it is read the next time
        /// GerarParcelas runs.
        /// </summary>
        [CustomValidation(typeof(RenegociacaoViewModel), "ValidarVencimento", ErrorMessage = "O campo 'Vencimento' foi gerado para um final de semana.")]
        public DateTime NovoVencimento
        {
            get
            {
                return GetProperty(() => NovoVencimento);
            }
            set
            {
                SetProperty(() => NovoVencimento, value);
            }
        }

        /// <summary>
        /// Passes every date when the weekend-avoidance setting is off. Otherwise Saturday and
        /// Sunday fail, with the text coming from the attribute's ErrorMessage. A value that is not
        /// a DateTime is checked as the current time.
        /// </summary>
        public static ValidationResult ValidarVencimento(object value, ValidationContext context)
        {
            if (!DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor)
                return ValidationResult.Success;

            DateTime date = value as DateTime? ?? DateTime.Now;
            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }

        /// <summary>
        /// Every change of the count regenerates the whole list of new parcels.
        /// </summary>
        public int NumeroParcelas
        {
            get
            {
                return GetProperty(() => NumeroParcelas);
            }
            set
            {
                SetProperty(() => NumeroParcelas, value, GerarParcelas);
            }
        }

        /// <summary>
        /// Rebuilds NovasParcelas from TotalAReparcelar, NovoVencimento and NumeroParcelas. The
        /// rounding remainder is added to the first item. Example: 100 over 3 gives 33.33 each,
        /// Diferenca 0.01, and the first parcel becomes 33.34. Each grouped commission is then
        /// spread evenly over the new parcels; for example, 90 over 3 gives 30 per parcel. A count
        /// of zero leaves the list empty. Exceptions are shown in a dialog.
        /// </summary>
        public void GerarParcelas()
        {
            try
            {
                // Set before the parcels are changed so the Valor assignments below don't trigger
                // the redistribution in ParcelasOnPropertyChanged.
                _processandoParcelas = true;

                NovasParcelas.Limpar();

                var vencimento = NovoVencimento;
                var parcelas = new List<Parcela>();
                // One reference value per parcel from Referencia.GerarSequencia, indexed by order
                // minus one.
                var sequenciaParcelas = Referencia.GerarSequencia(NumeroParcelas).ToArray();

                for (int ordemParcela = 1; ordemParcela <= NumeroParcelas; ordemParcela++)
                {
                    // vencimento is passed by ref, so each call after the first advances the
                    // shared base date by one month.
                    parcelas.Add(CriarParcela(ref vencimento, ordemParcela, NumeroParcelas, sequenciaParcelas[ordemParcela - 1]));
                }

                NovasParcelas.Adicionar(parcelas);

                var ultimaParcela = NovasParcelas.Itens.FirstOrDefault();
                if (ultimaParcela != null)
                    ultimaParcela.Valor = ultimaParcela.Valor + (decimal)Diferenca;

                RaisePropertyChanged(() => Diferenca);

                // Cleared only on the success path; after an exception it stays true until another
                // GerarParcelas succeeds.
                _processandoParcelas = false;

                if (ComissoesAgrupadasDto.Itens.Any())
                {
                    foreach (var comissaoAgrupadaDto in ComissoesAgrupadasDto.Itens)
                    {
                        var listaParcelasRenegociadas = NovasParcelas.Itens.Select(parcela => new ParcelaComissaoRenegociadaDto()
                        {
                            DataVencimento = parcela.Vencimento,
                            Ordem = parcela.Ordem,
                            ValorParcela = parcela.Valor,
                            ValorComissao = comissaoAgrupadaDto.Valor / NovasParcelas.Itens.Count
                        })
                        .ToList();
                        comissaoAgrupadaDto.ParcelasRenegociadas = listaParcelasRenegociadas;
                    }
                    SelecionouParcelas?.Invoke(this, ComissoesAgrupadasDto.Itens);
                }
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Marked [Valid], so errors in the individual parcels count toward this view model's
        /// validity.
        /// </summary>
        [Valid]
        public Lista<Parcela> NovasParcelas
        {
            get { return GetProperty(() => NovasParcelas); }
            set { SetProperty(() => NovasParcelas, value); }
        }

        /// <summary>
        /// Range(0, 0) makes any non-zero difference a validation error, which PodeGravar then
        /// checks against the permission.
        /// </summary>
        [Range(0, 0, ErrorMessage = "Total das parcelas difere do total selecionado para reparcelar")]
        public decimal Diferenca
        {
            get
            {
                // Gaps under one cent count as zero. For example, 100 minus 99.995 gives 0.005,
                // which is reported as 0, while 100 minus 99.99 gives 0.01.
                var diferenca = TotalAReparcelar - TotalParcelas;
                return Math.Abs(diferenca) >= 0.01m ? diferenca : 0;
            }
        }

        /// <summary>
        /// Zero when no parcel list exists yet, so Diferenca can be read before Avancar has created
        /// one.
        /// </summary>
        protected decimal TotalParcelas =>
            NovasParcelas?.Itens?.Sum(x => x.Valor) ?? 0;

        /// <summary>
        /// Every parcel gets the evenly divided total rounded to two places; GerarParcelas then
        /// moves the remainder onto the first parcel. Handlers are attached after the initializer,
        /// so the initial values raise no redistribution.
        /// </summary>
        private Parcela CriarParcela(ref DateTime vencimento, int ordemParcela, int numeroParcelas, long referencia)
        {
            var valor = (TotalAReparcelar / numeroParcelas).ArredondarParaDuasCasasDecimais();
            var parcela = new Parcela(_contas, _especies)
            {
                Ordem = ordemParcela,
                Vencimento = RetornarDataVencimento(ref vencimento, ordemParcela),
                Valor = valor,
                Referencia = referencia
            };

            parcela.PropertyChanged += ParcelasOnPropertyChanged;
            parcela.ParcelaPosicionadaEvent += ParcelaOnParcelaPosicionadaEvent;
            return parcela;
        }

        /// <summary>
        /// When a parcel reports it was positioned, every parcel with a higher order copies its
        /// selected species and account. For example, picking an account on parcel 2 of 4 applies
        /// it to parcels 3 and 4.
        /// </summary>
        private void ParcelaOnParcelaPosicionadaEvent(object sender, EventArgs eventArgs)
        {
            var parcelaAlterada = sender as Parcela;
            var parcelasSeguintes = NovasParcelas.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull();
            
            foreach (var parcela in parcelasSeguintes)
            {
                parcela.Especies.ItemSelecionado = parcelaAlterada?.Especies.ItemSelecionado;
                parcela.Contas.ItemSelecionado = parcelaAlterada?.Contas.ItemSelecionado;
            }
        }

        /// <summary>
        /// Parcel 1 uses the base date itself. Each later parcel first moves the shared base date
        /// one month ahead; it then uses that date if the person's DiaAcerto is 0, or otherwise the
        /// date from ObterVencimentoNoDiaAcerto. When the weekend setting is on, the returned date
        /// goes through ObterDataEmDiaUtil, but the base date keeps its unadjusted value.
        /// </summary>
        private DateTime RetornarDataVencimento(ref DateTime vencimento, int ordemParcela)
        {
            // SE FOR A PRIMEIRA PARCELA USA A DATA NORMAL
            if (ordemParcela == 1)
                return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                    ? vencimento.ObterDataEmDiaUtil()
                    : vencimento;

            // A PARTIR DA PARCELA 2 EM DIANTE APLICA LÓGICA
            var vencimentoInicial = vencimento;
            // Written back through ref, so the next parcel's date is computed from this one; for
            // example, a base on the 15th yields the 15th of each following month.
            vencimento = vencimento.AddMonths(1);

            // SE DIA DE ACERTO IGUAL A ZERO - USA SEMPRE O MESMO DIA DA DATA BASE
            if (Pessoa.DiaAcerto == 0)
                return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                    ? vencimento.ObterDataEmDiaUtil()
                    : vencimento;

            var vencimentoPrevisto = vencimento.ObterVencimentoNoDiaAcerto(Pessoa.DiaAcerto, vencimentoInicial);
            return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                    ? vencimentoPrevisto.ObterDataEmDiaUtil()
                    : vencimentoPrevisto;
        }

        /// <summary>
        /// After the user edits a parcel, the remaining total is spread over the parcels that come
        /// after it, and the last one absorbs the rounding. Example: 100 in 4 parcels with parcel 1
        /// set to 50 gives 16.67 each for parcels 2 to 4; the last then takes Diferenca -0.01 and
        /// becomes 16.66.
        /// </summary>
        private void ParcelasOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Parcela parcelaAlterada = sender as Parcela;

            RaisePropertyChanged(() => Diferenca);
            // Each Valor assignment below raises this handler again; the flag lets those nested
            // calls refresh Diferenca without redistributing again.
            if (_processandoParcelas) return;
            _processandoParcelas = true;

            // A parcel change that keeps the total exact redistributes nothing and only refreshes
            // Gravar's availability.
            if (Diferenca == decimal.Zero)
            {
                _processandoParcelas = false;
                GravarCommand.RaiseCanExecuteChanged();
                return;
            }

            var parcelasARecalcular = NovasParcelas.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull();
            // Sum of the edited parcel and every parcel before it, which are kept as they are.
            var totalParcelasJaAjustadas = NovasParcelas.Itens.Where(a => a.Ordem <= parcelaAlterada?.Ordem).ToListEmptyWhenNull().Sum(a => a.Valor);
            foreach (var parcela in parcelasARecalcular)
            {
                parcela.Valor = ((TotalAReparcelar - totalParcelasJaAjustadas) / parcelasARecalcular.Count).ArredondarParaDuasCasasDecimais();

                // Diferenca is recomputed here from the values already reassigned, so the last
                // parcel's adjustment brings the total back to TotalAReparcelar.
                if (parcela.Ordem == parcelasARecalcular.LastOrDefault()?.Ordem)
                {
                    parcela.Valor = parcela.Valor + (decimal)Diferenca;
                }
            }

            _processandoParcelas = false;
            // Refreshes the save button, since PodeGravar depends on NumeroParcelas, Diferenca and
            // validation, and DelegateCommand is not told of those changes otherwise.
            GravarCommand.RaiseCanExecuteChanged();

        }

        public ICommand RemoverPessoaCommand { get; set; }
        public ICommand<object> AvancarCommand { get; set; }
        public ICommand VoltarCommand { get; set; }
        /// <summary>
        /// Typed as DelegateCommand instead of ICommand so RaiseCanExecuteChanged can be called
        /// after parcel edits.
        /// </summary>
        public DelegateCommand GravarCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
    }
}
