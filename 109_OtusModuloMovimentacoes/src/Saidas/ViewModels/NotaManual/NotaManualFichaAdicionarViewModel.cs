/*
 * Drives the screen for adding a manual invoice, on top of the fiscal document base class.
 * CriarFormulario builds the form by reflection and listens to the inner NotaManualViewModel, so
 * the save caption reads "Pagamento" while a payment awaits conference. Gravar then either opens
 * the payment panel, effectivates after a yes/no dialog, or only saves through the WCF service.
 * FecharView on a numbered document cancels TEF transactions for some payment species and offers
 * to return restaurant items before closing. Dispose reverses Shipay payments once when
 * DtoAtualizado is null, then unsubscribes from the inner view model.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Clientes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual
{
    public class NotaManualFichaAdicionarViewModel : FichaAdicionarDocumentoFiscal<NotaManualViewModel, INotaManualModuleService>
    {
        /// <summary>
        /// Kept to hand to the boleto printing check after effectivation.
        /// </summary>
        private readonly IBoletoProxyService _boletoProxyService;
        private readonly IBalancaService _balancaService;
        /// <summary>
        /// Inner view model of the selected tab, captured in CriarFormulario; stays null when that
        /// tab is not a NotaManualViewModel, and every use guards for that.
        /// </summary>
        private NotaManualViewModel _notaManual;
        /// <summary>
        /// Shipay payment ids captured when closing starts, so they can still be reversed in
        /// Dispose after the payment view model has been disposed.
        /// </summary>
        private IList<string> _idsPagamentoShipay;
        /// <summary>
        /// Makes the Shipay reversal run at most once, even if Dispose is called again.
        /// </summary>
        private bool _estornoShipayVerificado;
        public bool _efetivando;

        public NotaManualFichaAdicionarViewModel(IWService service, IAutenticacaoService autenticacaoService, INotificacao notificacao, IBoletoProxyService boletoProxyService, IBalancaService balancaService)
            : base(service, autenticacaoService, notificacao, boletoProxyService)
        {
            _boletoProxyService = boletoProxyService;
            _balancaService = balancaService;
        }

        /// <summary>
        /// Saving is allowed only when the selected tab lets payment save, the document has a
        /// number above zero and at least one item exists; a null anywhere along the chain gives
        /// false.
        /// </summary>
        protected override bool PodeGravar()
        {
            var formulario = (FormularioEntity<MovimentacaoDto>)Formulario;
            var exibindoPagamento = formulario?.ViewModelAbaSelecionada?.To<NotaManualViewModel>()?.PagamentoLiberaGravar ?? false;
            if (exibindoPagamento && formulario != null && formulario.Dto?.Numero > 0)
            {
                return formulario?.ViewModelAbaSelecionada?.To<NotaManualViewModel>()?.ListaItens?.Itens?.Itens?.Any() ?? false;
            }

            return false;
        }

        public override string DescricaoGravar => (_notaManual?.AguardandoConferenciaPagamento ?? false) ? "Pagamento" : base.DescricaoGravar;

        protected override async Task Gravar()
        {
            // While payment awaits conference, the save command opens the payment panel instead of
            // saving.
            if (_notaManual?.AguardandoConferenciaPagamento ?? false)
            {
                _notaManual.AbrirPainelPagamento();
                return;
            }

            try
            {
                // Yes effectivates and No only saves; both paths replace DtoAtualizado with the
                // service result.
                if (DialogoFactory.MostrarDialogoSimNao(ObterMensagemEfetivacao()) == MessageBoxResult.Yes)
                {
                    LoaderProcessoService.MostrarLoader("Efetivando...");
                    await Efetivar();
                    // The boleto check runs on the DtoAtualizado returned by effectivation, so it
                    // sees the effectivated document.
                    if (VerificarImpressaoBoletos)
                    {
                        ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService)
                            .VerificarImpressaoBoletos(DtoAtualizado);
                    }
                }
                else
                {
                    await GravarNotaManual();
                }
            }
            catch (Exception exception)
            {
                // Errors from either path are shown as a message; the finally block hides the
                // loader in every case, including the No path where none was shown.
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
                RecuperarFoco();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        protected override async Task Efetivar()
        {
            // Only the id of the current DtoAtualizado is sent; the returned DTO replaces it.
            base.DtoAtualizado = await Service.ChamarWCF(service => service.EfetivarAsync(DtoAtualizado.Id));
        }


        protected async Task GravarNotaManual()
        {
            base.DtoAtualizado = await Service.ChamarWCF(service => service.GravarAsync(base.DtoAtualizado));
        }

        public override void FecharView()
        {
            var formulario = (FormularioEntity<MovimentacaoDto>)base.Formulario;

            try
            {
                LoaderProcessoService.MostrarLoader("Fechando...");
                // Captured before ReabrirMesasContas disposes the payment view model, which would
                // otherwise lose these ids.
                _idsPagamentoShipay = ObterIdsPagamentoShipay();
                var dto = formulario.ToDto<MovimentacaoDto>();
                // A number above zero marks a document already numbered, which needs TEF and table
                // handling; otherwise the view closes directly.
                if (dto.Numero > 0)
                {
                    var especiesPagamento = formulario?.ViewModelAbaSelecionada?.To<NotaManualViewModel>()?.Pagamento?.Parcelas?.Itens?.Select(x => x.Especies).ToListEmptyWhenNull();
                    // Species come from every parcel of the payment; ToListEmptyWhenNull lets a
                    // missing payment fall through as an empty list.
                    if (especiesPagamento != null && especiesPagamento.Any(x => x.TefConfigurado))
                    {
                        // For each TEF species with selected code 2, 26 or 24, Cnc gets network
                        // and authorization code from InformacoesTransacao when it is exactly a
                        // CartaoDto, else from TransacaoCarteiraDigital, plus today's date and the
                        // species value; each result is shown separately.
                        foreach (var especiePagamento in especiesPagamento.Where(x =>
                            x.TefConfigurado
                            && (x.ItemSelecionado.Codigo.Equals(2)
                                || x.ItemSelecionado.Codigo.Equals(26)
                                || x.ItemSelecionado.Codigo.Equals(24))))
                        {
                            var cancelarTransacao = DadosSistema.ObterTefService().Cnc(
                                especiePagamento.InformacoesTransacao.IsExactlyObject<CartaoDto>() ? especiePagamento.InformacoesTransacao.Rede : especiePagamento.TransacaoCarteiraDigital.Rede,
                                especiePagamento.InformacoesTransacao.IsExactlyObject<CartaoDto>() ? especiePagamento.InformacoesTransacao.CodigoAutorizacaoTransacao : especiePagamento.TransacaoCarteiraDigital.CodigoAutorizacaoTransacao,
                                DateTime.Today,
                                especiePagamento.Valor,
                                true);

                            DialogoFactory.MostrarDialogoConfirma(!cancelarTransacao ? "Não foi possível cancelar a transação de TEF." : "Transação de TEF cancelada com sucesso.");
                        }
                    }
                    
                    // Non-cancelled items carrying a table/account reference are the ones that can
                    // be returned to the restaurant.
                    var codigosMesaContaReferencia = dto.Itens
                        .Where(x => !string.IsNullOrEmpty(x.ItemMesaContaReferencia) && !x.Cancelado)
                        .Select(x => x.ItemMesaContaReferencia).ToListEmptyWhenNull();

                    // Non-cancelled items without a reference are only counted, to decide whether
                    // to warn that they will not return.
                    var codigosMesaContaReferenciaSemReferencia = dto.Itens
                        .Where(x => string.IsNullOrEmpty(x.ItemMesaContaReferencia) && !x.Cancelado)
                        .Select(x => x.ItemMesaContaReferencia).ToListEmptyWhenNull();

                    // Called without awaiting, so the finally block hides the loader before its
                    // dialogs and service calls finish.
                    ReabrirMesasContas(codigosMesaContaReferencia, codigosMesaContaReferenciaSemReferencia.Any());
                }
                else
                {
                    // An invalid form closes without the confirm-on-close prompt.
                    if (!base.Formulario.Valido)
                    {
                        DisableConfirmOnClose();
                    }
                    base.FecharView();
                }
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception, "", false, false);
                RecuperarFoco();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private async void ReabrirMesasContas(IEnumerable<string> itensMesasContasReferencias, bool possuiItensSemMesaContaReferencia)
        {
            // Outside restaurant or hotel mode, or with no referenced items, the view closes as in
            // the plain case.
            if (!DadosSistema.IsRestauranteOuHotel || HelperObject.IsNull(itensMesasContasReferencias) || !itensMesasContasReferencias.Any())
            {
                if (!Formulario.Valido)
                {
                    DisableConfirmOnClose();
                }

                base.FecharView();
                return;
            }

            // Yes reopens the referenced items on the restaurant service and warns if unreferenced
            // items exist; No marks them cancelled without returning them.
            var situacaoSelecionada = DialogoFactory.MostrarDialogoSimNao($"Retornar os itens para a {DadosSistema.TipoRestaurante}");
            if (situacaoSelecionada == MessageBoxResult.Yes)
            {
                await DadosSistema.GetService().Canal<IRestauranteModuleService, Task>(x => x.ReabrirItensMesasContas(itensMesasContasReferencias));
                if (possuiItensSemMesaContaReferencia)
                {
                    DialogoFactory.MostrarDialogoConfirma($"Atenção! Os itens lançados após a importação não retornaram para a {DadosSistema.TipoRestaurante} e devem ser lançados manualmente.");
                }
            }
            else
            {
                await DadosSistema.GetService().Canal<IRestauranteModuleService, Task>(
                    x => x.SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(itensMesasContasReferencias, null));
            }

            ((FormularioEntity<MovimentacaoDto>)Formulario)?.ViewModelAbaSelecionada?.To<NotaManualViewModel>()?.Pagamento?.Dispose();
            // After the restaurant call the payment view model is disposed and the confirm prompt
            // disabled, so closing does not ask again.
            DisableConfirmOnClose();

            base.FecharView();
        }

        protected override void CriarFormulario()
        {
            // The form type comes from ViewModel and is built by reflection, so these arguments
            // must match that type's constructor in order; a result that is not an IFormulario
            // leaves Formulario null.
            base.Formulario = Activator.CreateInstance(
                ViewModel.ObterTipoFormulario(),
                ViewModel.MovimentacaoDto,
                Service,
                AutenticacaoService,
                new Action<string, Action<ProdutoServicoEmpresaDto>>(PesquisarProdutoServico),
                new Action<ISelecaoCommandParameter, Action>(Navegar),
                _balancaService
            ) as IFormulario;

            // Subscribing here lets the save caption follow AguardandoConferenciaPagamento;
            // Dispose removes the handler.
            _notaManual = ((FormularioEntity<MovimentacaoDto>)Formulario)?.ViewModelAbaSelecionada?.To<NotaManualViewModel>();
            if (_notaManual != null)
            {
                _notaManual.PropertyChanged += NotaManualOnPropertyChanged;
            }

            // Raised once after creation so the caption reflects the new form's state.
            RaisePropertyChanged(() => DescricaoGravar);
        }

        private void NotaManualOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NotaManualViewModel.AguardandoConferenciaPagamento))
            {
                RaisePropertyChanged(() => DescricaoGravar);
            }
        }

        private IList<string> ObterIdsPagamentoShipay()
        {
            // Returns an empty list when there is no inner view model or payment.
            return _notaManual?.Pagamento?.IdsPagamentoShipayRecebidos ?? new List<string>();
        }

        private void EstornarPagamentosShipayNaoGravados()
        {
            if (_estornoShipayVerificado)
            {
                return;
            }

            _estornoShipayVerificado = true;
            // Ids captured at close and ids currently in the payment are both passed to the Shipay
            // service, which may be absent.
            if (DtoAtualizado.IsNull())
            {
                DadosSistema.ObterShipayService()?.EstornarPagamentos((_idsPagamentoShipay ?? new List<string>()).Concat(ObterIdsPagamentoShipay()));
            }
        }

        public override void Dispose()
        {
            // Runs before unsubscribing and base disposal because it reads the inner view model's
            // payment.
            EstornarPagamentosShipayNaoGravados();
            if (_notaManual != null)
            {
                _notaManual.PropertyChanged -= NotaManualOnPropertyChanged;
            }

            base.Dispose();
        }
    }
}
