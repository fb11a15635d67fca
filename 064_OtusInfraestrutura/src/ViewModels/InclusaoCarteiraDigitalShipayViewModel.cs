/*
 * Runs a digital wallet payment through a Shipay service and returns its outcome to the caller. On
 * projection it obtains the service, subscribes to its payment events and loads the active
 * wallets. The caller must first supply the person, amount and callback through SetarPessoaEValor;
 * generating then asks the service to pay. The created event shows the QR image and copy-paste
 * text and keeps the pending order. The approved event builds the result, clears the pending order
 * and invokes the callback after a delay; AtualizarDto copies that result into the caller's DTO,
 * and Dispose cancels any order still pending and unsubscribes.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Wallets;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCarteiraDigitalShipayViewModel : ViewModelDtoBase<TransacaoCarteiraDigitalDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase
    {
        private IShipayService _shipayService;
        /// <summary>
        /// Order waiting for an outcome: set by the created event and cleared only on approval.
        /// Dispose cancels it while it is non-null, and the cancelled and expired handlers leave it
        /// set.
        /// </summary>
        private OrderResponse _emPagamento;
        /// <summary>
        /// Amount sent to Pagar, set only through SetarPessoaEValor.
        /// </summary>
        private decimal _valor;

        /// <summary>
        /// Filled only by the approved handler; AtualizarDto reads it without a null check, so it
        /// must run after approval.
        /// </summary>
        private TransacaoCarteiraDigitalDto _resultado;

        private Action _callBack;

        /// <summary>
        /// Delay in milliseconds between approval and the callback, so the approved state stays
        /// visible first.
        /// </summary>
        private const int MilisegundosExibicaoAprovado = 1500;

        /// <summary>
        /// Creates no commands, so CopiarCommand and GerarQrCodeCommand stay null on this path.
        /// </summary>
        public InclusaoCarteiraDigitalShipayViewModel()
        {
        }

        public InclusaoCarteiraDigitalShipayViewModel(TransacaoCarteiraDigitalDto carteiraDigitalDto) : base(carteiraDigitalDto)
        {
            // Copy is enabled only while there is copy-paste text, which exists after an order is
            // created.
            CopiarCommand = new DelegateCommand(CopiarCodigoAreaTransferencia, PodeCopiarCodigoAreaTransferencia);
            GerarQrCodeCommand = new DelegateCommand(GerarQrCode);
        }

        /// <summary>
        /// Expects raw base64 with no data URI prefix; Convert.FromBase64String throws
        /// FormatException on anything else.
        /// </summary>
        public static System.Drawing.Bitmap LoadBase64(string base64)
        {
            using (var ms = new MemoryStream(Convert.FromBase64String(base64)))
            {
                return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(ms);
            }
        }

        public BitmapSource QrCode
        {
            get => GetProperty(() => QrCode);
            set => SetProperty(() => QrCode, value);
        }

        public string QrCodeCopiaCola
        {
            get => GetProperty(() => QrCodeCopiaCola);
            set => SetProperty(() => QrCodeCopiaCola, value);
        }

        public bool PagamentoAprovado
        {
            get => GetProperty(() => PagamentoAprovado);
            set => SetProperty(() => PagamentoAprovado, value);
        }

        public Lista<CodigoDescricaoDto> Carteiras
        {
            get => GetProperty(() => Carteiras);
            set => SetProperty(() => Carteiras, value);
        }

        public PessoaDto Pessoa
        {
            get => GetProperty(() => Pessoa);
            set => SetProperty(() => Pessoa, value);
        }

        private bool PodeCopiarCodigoAreaTransferencia()
        {
            return !HelperString.IsNullOrEmpty(QrCodeCopiaCola);
        }

        /// <summary>
        /// If SetText throws, for example because the clipboard is busy, it retries once with
        /// SetDataObject; a second failure propagates.
        /// </summary>
        private void CopiarCodigoAreaTransferencia()
        {
            try
            {
                Clipboard.SetText(QrCodeCopiaCola);
            }
            catch (Exception)
            {
                Clipboard.SetDataObject(QrCodeCopiaCola);
            }
        }

        /// <summary>
        /// Must be paired with DesassinarEventos in Dispose so the service stops calling handlers
        /// on this instance.
        /// </summary>
        private void AssinarEventos()
        {
            _shipayService.PagamentoCriadoEvent += ShipayServiceOnPagamentoCriadoEvent;
            _shipayService.PagamentoAprovadoEvent += ShipayServiceOnPagamentoAprovadoEvent;
            _shipayService.PagamentoCanceladoEvent += ShipayServiceOnPagamentoCanceladoEvent;
            _shipayService.PagamentoExpiradoEvent += ShipayServiceOnPagamentoExpiradoEvent;

            _shipayService.ErroEvent += ShipayServiceOnErroEvent;
        }

        private void ShipayServiceOnPagamentoCriadoEvent(object o, OrderResponse orderResponse)
        {
            PagamentoAprovado = false;
            _emPagamento = orderResponse;
            // The regex strips a prefix such as "data:image/png;base64," from
            // "data:image/png;base64,iVBOR...", leaving "iVBOR..." to decode. The bitmap is then
            // turned into bytes and into a BitmapSource that WPF can bind.
            QrCode = HelperImage.ToBitmapSource(HelperImage.ImageToByte(LoadBase64(Regex.Replace(orderResponse.qr_code, "^data:image\\/[a-zA-Z]+(;charset=[^;]+)?;base64,", string.Empty))));
            QrCodeCopiaCola = orderResponse.qr_code_text;

            RecuperarFoco();
        }

        private void ShipayServiceOnPagamentoAprovadoEvent(object o, OrderStatusResponse orderStatusResponse)
        {
            AlertaSonoro.TocarSomNotificacao(SomNotificacao.ReceberCartaoCredito);

            PagamentoAprovado = true;
            // Rates come from the first network flagged as a digital wallet whose description
            // matches the wallet name, compared in upper case; a null description never matches.
            var administradora = RetornarAdministradoraCartao(orderStatusResponse.wallet);
            var rede = administradora?.Juridica?.AdministradoraCartao?.Redes?.FirstOrDefault(x => x.CarteiraDigital && (x.Descricao?.ToUpper() ?? string.Empty).Equals(orderStatusResponse.wallet.ToUpper()))?.Taxas;

            // The rate is the first debit rate when the list is non-empty (null if none is a
            // debit), otherwise TaxaDtoNull. Both the authorization code and EndToEndId take
            // wallet_payment_id.
            _resultado = new TransacaoCarteiraDigitalDto
            {
                Pessoa = administradora,
                Tipo = orderStatusResponse.wallet,
                CodigoAutorizacaoTransacao = orderStatusResponse.wallet_payment_id,
                EndToEndId = orderStatusResponse.wallet_payment_id,
                TaxaDto = HelperObject.IsNotNull(rede) && rede.Any() ? rede.FirstOrDefault(x => x.Debito) : new TaxaDtoNull(),
                Rede = orderStatusResponse.wallet,
                IdPagamentoShipay = orderStatusResponse.order_id
            };

            // Cleared so Dispose does not cancel a payment that was already approved.
            _emPagamento = null;
            // Requires SetarPessoaEValor to have set _callBack before approval.
            base.DormirAsync(MilisegundosExibicaoAprovado, x => _callBack.Invoke());
        }

        /// <summary>
        /// Chooses the administrator in order: the active one whose Id equals the configured
        /// reference; otherwise, with more than one candidate, the first whose networks include the
        /// wallet name; otherwise the last active one, or null if none. Example: no reference, two
        /// administrators, only the second lists "PIX", wallet "pix" gives the second.
        /// </summary>
        private PessoaDto RetornarAdministradoraCartao(string rede)
        {
            // .Result blocks the calling thread until the query finishes.
            var pessoas = DadosSistema.GetService().Canal(x => x.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.AdministradoraCartao)).Result;
            PessoaDto administradora = null;
            if (!HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.AdministradoraCartaoShipay.Referencia))
            {
                var administradoraComReferencia = pessoas.FirstOrDefault(x => x.Id.Equals(DadosSistema.ConfiguracaoDto.Geral.AdministradoraCartaoShipay.Referencia));
                if (HelperObject.IsNotNull(administradoraComReferencia))
                    return administradoraComReferencia;
            }

            if (pessoas.Count() > 1)
                administradora = pessoas.FirstOrDefault(x => x.Juridica.AdministradoraCartao.Redes.Any(y => y.Descricao.ToUpper().Equals(rede.ToUpper())));

            return administradora ?? pessoas.LastOrDefault();
        }

        /// <summary>
        /// Only informs the user; the pending order stays set, so Dispose will still try to cancel
        /// it.
        /// </summary>
        private void ShipayServiceOnPagamentoCanceladoEvent(object o, OrderStatusResponse orderStatusResponse)
        {
            DialogoFactory.MostrarDialogoConfirma($"O pagamento foi cancelado. ID do pagamento: {orderStatusResponse.order_id}.", false);
        }

        private void ShipayServiceOnPagamentoExpiradoEvent(object o, OrderStatusResponse orderStatusResponse)
        {
            DialogoFactory.MostrarDialogoConfirma($"O tempo limite para confirmação do pagamento foi excedido. ID do pagamento: {orderStatusResponse.order_id}.", false);
        }

        /// <summary>
        /// Hides the loader because the error can arrive while a loader from another operation is
        /// showing.
        /// </summary>
        private void ShipayServiceOnErroEvent(object sender, Exception exception)
        {
            LoaderProcessoService.EsconderLoader();
            HelperException.ShowLastException(exception);
        }

        private void CarregarCarteiras()
        {
            // The list is replaced at once and filled later on the main thread when the
            // asynchronous load completes.
            Carteiras = new Lista<CodigoDescricaoDto>();
            LoaderProcessoService.MostrarLoader("Carregando carteiras...");

            _shipayService.ObterCarteiras().ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    // On failure the list stays empty and nothing is selected.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // Only active wallets are kept; the string id is converted to the numeric
                    // Codigo.
                    Carteiras.Adicionar(task.Result.Where(wallet => wallet.active).Select(x => new CodigoDescricaoDto
                    {
                        Codigo = HelperString.ToInt(x.id),
                        Descricao = x.name
                    }));

                    // Selects the first wallet so GerarQrCode has a selection.
                    Carteiras.PosicionarNoPrimeiro();
                    RecuperarFoco();
                });
            });
        }

        private void GerarQrCode()
        {
            // Without a person it returns silently and shows no loader.
            if (HelperObject.IsNull(Pessoa))
                return;

            LoaderProcessoService.MostrarLoader("Processando...");
            // Assumes a wallet is selected; its description is the wallet name sent to the
            // service.
            var carteira = Carteiras.ItemSelecionado;
            _shipayService.Pagar(Pessoa, _valor, carteira.Descricao).ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    // On success only the loader is hidden here; the QR code arrives through the
                    // created event.
                    if (!task.IsFaulted)
                        return;

                    HelperException.ShowLastException(task.Exception);
                });
            });
        }

        private void DesassinarEventos()
        {
            _shipayService.PagamentoCriadoEvent -= ShipayServiceOnPagamentoCriadoEvent;
            _shipayService.PagamentoAprovadoEvent -= ShipayServiceOnPagamentoAprovadoEvent;
            _shipayService.PagamentoCanceladoEvent -= ShipayServiceOnPagamentoCanceladoEvent;
            _shipayService.PagamentoExpiradoEvent -= ShipayServiceOnPagamentoExpiradoEvent;

            _shipayService.ErroEvent -= ShipayServiceOnErroEvent;
        }

        /// <summary>
        /// The service must be obtained before subscribing and before loading wallets, because both
        /// use it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            _shipayService = DadosSistema.ObterShipayService();
            AssinarEventos();
            CarregarCarteiras();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Copies the approval result field by field into the caller's DTO, then lets the base
            // class finish the update.
            var result = (dto as TransacaoCarteiraDigitalDto);
            result.Pessoa = _resultado.Pessoa;
            result.Rede = _resultado.Rede;
            result.CodigoAutorizacaoTransacao = _resultado.CodigoAutorizacaoTransacao;
            result.TaxaDto = _resultado.TaxaDto;
            result.EndToEndId = _resultado.EndToEndId;
            result.Tipo = _resultado.Tipo;
            result.IdPagamentoShipay = _resultado.IdPagamentoShipay;
            base.AtualizarDto(ref result);
        }

        public override void Dispose()
        {
            // Cancellation is requested before unsubscribing, so its outcome events are not
            // handled here; only a task fault is shown.
            if (HelperObject.IsNotNull(_emPagamento))
                CancelarPagamento();

            DesassinarEventos();
            base.Dispose();
        }

        private void CancelarPagamento()
        {
            // Tells the user which order is cancelled before the asynchronous cancel starts.
            DialogoFactory.MostrarDialogoConfirma($"O pagamento pendente com ID {_emPagamento.order_id} será cancelado.", false);
            LoaderProcessoService.MostrarLoader("Cancelando pagamento...");
            _shipayService.CancelarPagamento(_emPagamento.order_id).ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (!task.IsFaulted)
                        return;

                    HelperException.ShowLastException(task.Exception);
                });
            });
        }

        public virtual string ToTituloLista() => string.Empty;

        public virtual IFormulario CriarFormulario() => new InclusaoCarteiraDigitalShipayFormulario(Dto);

        public virtual string ToTituloFicha()
        {
            return "Dados do pagamento digital";
        }

        public ICommand CopiarCommand { get; set; }
        public ICommand GerarQrCodeCommand { get; set; }

        /// <summary>
        /// Must be called before GerarQrCode and before approval, because both depend on these
        /// values.
        /// </summary>
        public void SetarPessoaEValor(PessoaDto pessoaDto, decimal valor, Action callBack)
        {
            Pessoa = pessoaDto;
            _valor = valor;
            _callBack = callBack;
        }

        public override bool Valido => false;
    }
}
