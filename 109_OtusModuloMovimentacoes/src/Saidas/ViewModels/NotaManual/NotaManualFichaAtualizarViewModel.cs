/*
 * Drives saving and closing of the manual note editing screen. CriarFormulario builds the form by
 * reflection and keeps the selected tab's NotaManualViewModel in _notaManual. It relays that view
 * model's AguardandoConferenciaPagamento changes so the save caption updates. Gravar either
 * reopens the payment panel, effectivates the note after a yes/no prompt, or falls back to
 * GravarNotaManual. FecharView cancels eligible TEF transactions of a numbered note and snapshots
 * the received Shipay payment ids before closing. Dispose then refunds those ids once if nothing
 * was saved, and detaches the relay handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Enumerados;
using MelriRa.Distributed.Wcf.Main.Contracts.DiversosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Utils.Tributacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using System.Windows;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual
{
    public partial class NotaManualFichaAtualizarViewModel : FichaAtualizarDocumentoFiscal<NotaManualViewModel, INotaManualModuleService>
    {
        #region | Atributos |
        private readonly IBalancaService _balancaService;
        private readonly IBoletoProxyService _boletoProxyService;
        /// <summary>
        /// Set in CriarFormulario; stays null when the selected tab is not a NotaManualViewModel,
        /// so every use of it is null-guarded.
        /// </summary>
        private NotaManualViewModel _notaManual;
        /// <summary>
        /// Snapshot taken in FecharView before the payment view model may be disposed; Dispose
        /// merges it with whatever ids are current at that point.
        /// </summary>
        private IList<string> _idsPagamentoShipay;
        /// <summary>
        /// Set on the first call so the Shipay refund runs at most once, even if Dispose is reached
        /// more than once.
        /// </summary>
        private bool _estornoShipayVerificado;
        #endregion

        #region | Construtor |
        /// <summary>
        /// The boleto proxy goes to the base class and is also kept here for boleto printing after
        /// effectivation.
        /// </summary>
        public NotaManualFichaAtualizarViewModel(
            IWService service,
            IAutenticacaoService autenticacaoService,
            INotificacao notificacao,
            IBoletoProxyService boletoProxyService,
            IBalancaService balancaService)
            : base(service, autenticacaoService, notificacao, boletoProxyService)
        {
            _balancaService = balancaService;
            _boletoProxyService = boletoProxyService;
        }
        #endregion

        #region | Propriedades |
        /// <summary>
        /// Saving is allowed only when the selected tab's payment sets PagamentoLiberaGravar and
        /// the item list holds at least one item; any null along either chain yields false.
        /// </summary>
        protected override bool PodeGravar()
        {
            var formulario = (FormularioEntity<MovimentacaoDto>)Formulario;
            return formulario
                        ?.ViewModelAbaSelecionada
                        ?.To<NotaManualViewModel>()
                        ?.PagamentoLiberaGravar == true
                    && (formulario?.ViewModelAbaSelecionada?.To<NotaManualViewModel>()?.ListaItens?.Itens?.Itens?.Any() == true);
        }

        /// <summary>
        /// While the payment awaits confirmation, the save action is captioned "Pagamento" and
        /// Gravar only reopens the payment panel.
        /// </summary>
        public override string DescricaoGravar => _notaManual?.AguardandoConferenciaPagamento == true
            ? "Pagamento"
            : base.DescricaoGravar;
        #endregion

        #region | Métodos |
        protected override async Task Gravar()
        {
            // Nothing is saved in this state; the user must finish the payment confirmation first.
            if (_notaManual?.AguardandoConferenciaPagamento == true)
            {
                _notaManual.AbrirPainelPagamento();
                return;
            }

            try
            {
                // Answering Yes effectivates the note; answering No still saves it through
                // GravarNotaManual rather than cancelling.
                if (DialogoFactory.MostrarDialogoSimNao(ObterMensagemEfetivacao()) == MessageBoxResult.Yes)
                {
                    LoaderProcessoService.MostrarLoader("Efetivando...");
                    await Efetivar();
                    // Boleto printing is checked only after a successful effectivation, against
                    // the DTO returned by it.
                    if (VerificarImpressaoBoletos)
                    {
                        ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService).VerificarImpressaoBoletos(DtoAtualizado);
                    }
                }
                else
                {
                    await GravarNotaManual();
                }
            }
            catch (Exception e)
            {
                // Any failure from effectivation, saving or printing is shown as a plain message,
                // and focus goes back to the screen.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
                RecuperarFoco();
            }
            finally
            {
                // Runs on every path, including the No branch where no loader was shown.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Closing first tries to cancel TEF payments of an already numbered note, then closes the
        /// form; errors are reported and leave the view open.
        /// </summary>
        public override void FecharView()
        {
            var formulario = (FormularioEntity<MovimentacaoDto>)Formulario;

            // Local so the disposal of Pagamento happens only after base.FecharView, and only when
            // the view is not kept alive.
            void FecharFormulario()
            {
                // An invalid form closes without the confirm-on-close prompt.
                if (!Formulario.Valido)
                {
                    DisableConfirmOnClose();
                }

                base.FecharView();

                if (!KeepAlive)
                {
                    formulario?.ViewModelAbaSelecionada
                        ?.To<NotaManualViewModel>()
                        ?.Pagamento?.Dispose();
                }
            }

            try
            {
                LoaderProcessoService.MostrarLoader("Fechando...");

                // Captured here because the payment view model can be disposed inside
                // FecharFormulario, before Dispose reads the ids again.
                _idsPagamentoShipay = ObterIdsPagamentoShipay();

                // Only a note that already has a number (greater than zero) gets its TEF
                // transactions cancelled.
                if (formulario.ToDto<MovimentacaoDto>().Numero > 0)
                {
                    var viewModelBase = formulario?.ViewModelAbaSelecionada?.To<NotaManualViewModel>();

                    var pagamentoPix = viewModelBase?.Pagamento?.Parcelas?.Itens?
                        .Select(x => x.Especies)
                        .ToListEmptyWhenNull();

                    if (pagamentoPix?.Any(x => x.TefConfigurado) == true)
                    {
                        // Only species with TEF configured and a selected species code of 2, 26 or
                        // 24 are cancelled; each one shows its own result dialog.
                        foreach (var transacao in pagamentoPix.Where(x => x.TefConfigurado && (x.ItemSelecionado.Codigo.Equals(2)
                                                                                                        || x.ItemSelecionado.Codigo.Equals(26) ||
                                                                                                        x.ItemSelecionado.Codigo.Equals(24))))
                        {
                            var transacaoPix = transacao;

                            // Network and authorization code come from the card data when
                            // InformacoesTransacao is exactly a CartaoDto, otherwise from the
                            // digital wallet transaction; a false result from Cnc shows the
                            // failure message.
                            DialogoFactory.MostrarDialogoConfirma(
                                                                       !DadosSistema.ObterTefService()
                                                                                                 .Cnc((transacaoPix.InformacoesTransacao.IsExactlyObject<CartaoDto>()
                                                                                                           ? transacaoPix.InformacoesTransacao.Rede
                                                                                                           : transacaoPix.TransacaoCarteiraDigital.Rede),
                                                                                                      transacaoPix.InformacoesTransacao.IsExactlyObject<CartaoDto>()
                                                                                                          ? transacaoPix.InformacoesTransacao.CodigoAutorizacaoTransacao
                                                                                                          : transacaoPix.TransacaoCarteiraDigital.CodigoAutorizacaoTransacao,
                                                                                                      DateTime.Today,
                                                                                                      transacaoPix.Valor,
                                                                                                      true)
                                                                           ? "Não foi possível cancelar a transação de TEF."
                                                                           : "Transação de TEF cancelada com sucesso.");
                        }
                    }
                }

                FecharFormulario();
            }
            catch (Exception e)
            {
                // On failure the form stays open, because FecharFormulario is skipped.
                HelperException.ShowLastException(e, "", false, false);
                RecuperarFoco();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        protected override void CriarFormulario()
        {
            // The constructor arguments must keep the order expected by the form type, as in
            // NotaManualFormulario: DTO, service, authentication, product search, navigation,
            // scale.
            Formulario = Activator.CreateInstance(ViewModel.ObterTipoFormulario(), ViewModel.MovimentacaoDto, Service, AutenticacaoService, new Action<string, Action<ProdutoServicoEmpresaDto>>(PesquisarProdutoServico), new Action<ISelecaoCommandParameter, Action>(Navegar), _balancaService) as IFormulario;
            _notaManual = ((FormularioEntity<MovimentacaoDto>)Formulario)?.ViewModelAbaSelecionada?.To<NotaManualViewModel>();
            if (_notaManual != null)
            {
                _notaManual.PropertyChanged += NotaManualOnPropertyChanged;
            }
            // Raised once here because the caption may already differ before any property change
            // arrives.
            RaisePropertyChanged(() => DescricaoGravar);
        }

        private void NotaManualOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_notaManual.AguardandoConferenciaPagamento))
            {
                RaisePropertyChanged(() => DescricaoGravar);
            }
        }

        private IList<string> ObterIdsPagamentoShipay()
        {
            // Falls back to an empty list so callers can concatenate without null checks.
            var idsAtuais = _notaManual?.Pagamento?.IdsPagamentoShipayRecebidos;

            return idsAtuais ?? new List<string>();
        }

        private void EstornarPagamentosShipayNaoGravados()
        {
            if (_estornoShipayVerificado)
            {
                return;
            }

            _estornoShipayVerificado = true;

            // A null DtoAtualizado means nothing was saved, so every Shipay payment received on
            // this screen is refunded.
            if (DtoAtualizado.IsNull())
            {
                var idsNaoGravados = (_idsPagamentoShipay ?? new List<string>())
                                        .Concat(ObterIdsPagamentoShipay());

                DadosSistema.ObterShipayService()?.EstornarPagamentos(idsNaoGravados);
            }
        }

        public override void Dispose()
        {
            // Refunds run before the handler is detached and before the base disposal.
            EstornarPagamentosShipayNaoGravados();

            if (_notaManual != null)
            {
                _notaManual.PropertyChanged -= NotaManualOnPropertyChanged;
            }

            base.Dispose();
        }


        #endregion
    }
}
