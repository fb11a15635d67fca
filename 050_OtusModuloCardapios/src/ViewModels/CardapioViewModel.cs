/*
 * Holds one cardapio as bindable properties. ProjectedAsViewModel copies the DTO into the
 * properties, decompressing the image and deriving IfoodConfigurado from the system configuration.
 * AtualizarDto writes the properties back, compressing the image, and then calls the base. The
 * printer is picked through ImpressoraCommandParameter or cleared by RemoverImpressoraCommand.
 * Changing MostrarDeliveryOnline raises AlterouUsaDeliveryOnline, and Selecionado backs the list's
 * checkbox selection.
 */
namespace Otus.Modulo.Cardapios.ViewModels {

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using MelriRa.Application.Main.Dto.Sistema;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.Models;
    using Infraestrutura.Models.Uteis.BindingModels;
    using Infraestrutura.ViewModels;

    public class CardapioViewModel :
        ViewModelAtivoBase<CardapioDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelSelecao {

        /// <summary>
        /// Creates no command, so RemoverImpressoraCommand stays null when this constructor is
        /// used.
        /// </summary>
        public CardapioViewModel() {

        }

        public CardapioViewModel(CardapioDto cardapioDto) : base(cardapioDto) {
            RemoverImpressoraCommand = new DelegateCommand(RemoverImpressora, PodeRemoverImpressora);
        }

        private void RemoverImpressora() {
            // Clears the printer with an ImpressoraDtoNull instance instead of null.
            Impressora = new ImpressoraDtoNull();
        }

        /// <summary>
        /// Checks for the exact type ImpressoraDto, so an ImpressoraDtoNull instance does not
        /// count. After RemoverImpressora runs, the command is disabled.
        /// </summary>
        private bool PodeRemoverImpressora() => Impressora.IsExactlyObject<ImpressoraDto>();

        /// <summary>
        /// AllowEmptyStrings false makes an empty description fail validation as well as a null
        /// one.
        /// </summary>
        [Required(ErrorMessage = "O campo 'Descrição' é obrigatório", AllowEmptyStrings = false)]
        public string Descricao {
            get {
                return GetProperty(() => Descricao);
            }
            set {
                SetProperty(() => Descricao, value);
            }
        }

        public bool MostrarOnline {
            get {
                return GetProperty(() => MostrarOnline);
            }
            set {
                SetProperty(() => MostrarOnline, value);
            }
        }

        public bool MostrarPedirMenu {
            get {
                return GetProperty(() => MostrarPedirMenu);
            }
            set {
                SetProperty(() => MostrarPedirMenu, value);
            }
        }

        public ImpressoraDto Impressora {
            get {
                return GetProperty(() => Impressora);
            }
            set {
                SetProperty(() => Impressora, value);
            }
        }

        public BitmapSource Imagem {
            get {
                return GetProperty(() => Imagem);
            }
            set {
                SetProperty(() => Imagem, value);
            }
        }

        public bool MostrarDeliveryOnline {
            get {
                return GetProperty(() => MostrarDeliveryOnline);
            }
            set {
                // The third argument runs on change and raises AlterouUsaDeliveryOnline with the
                // new value.
                SetProperty(() => MostrarDeliveryOnline, value, () => OnAlterouUsaDeliveryOnline(value));
            }
        }

        public bool IfoodConfigurado {
            get {
                return GetProperty(() => IfoodConfigurado);
            }
            set {
                SetProperty(() => IfoodConfigurado, value);
            }
        }

        public SelecaoCommandParameter<ImpressoraDto> ImpressoraCommandParameter {
            get {
                // Each read builds a new parameter. It opens ImpressoraListaView limited to active
                // records, and its action assigns the chosen printer.
                return
                new SelecaoCommandParameter<ImpressoraDto>(

                    viewModel: "ImpressoraListaView",
                    action: (ImpressoraDto impressora) => {

                        Impressora = impressora;
                    },
                    somenteAtivos: true
                );
            }
        }

        public string Caracteristica {
            get {

                return GetProperty(() => Caracteristica);
            }
            set {
                SetProperty(() => Caracteristica, value);
            }
        }

        public override void ProjectedAsViewModel() {

            Descricao = Dto.Descricao;
            Impressora = Dto.Impressora;
            // The DTO holds the image compressed. AtualizarDto applies the reverse step, Compress,
            // when writing back.
            Imagem = Dto.Imagem.Decompress().ToBitmapSource();
            Ativo = Dto.Ativo;
            MostrarOnline = Dto.MostrarOnline;
            MostrarPedirMenu = Dto.MostrarPedirMenu;
            MostrarDeliveryOnline = Dto.MostrarDeliveryOnline;
            // Comes from the global system configuration, not the DTO, and is true only when the
            // access token value is neither null nor empty. AtualizarDto never writes it back.
            IfoodConfigurado = !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.Ifood.AccessToken.Valor);

            // A null Caracteristica becomes an empty string in the view.
            Caracteristica = Dto.Caracteristica.ToStringEmptyWhenNull();
        }

        public override void AtualizarDto<T>(ref T dto) {

            // A dto that is not a CardapioDto is left untouched and the base is not called.
            var cardapioDto = dto as CardapioDto;
            if (cardapioDto.IsNull())
                return;

            cardapioDto.Descricao = Descricao;
            cardapioDto.Ativo = Ativo;
            cardapioDto.Imagem = Imagem.Compress();
            cardapioDto.Impressora = Impressora;
            cardapioDto.MostrarOnline = MostrarOnline;
            cardapioDto.MostrarPedirMenu = MostrarPedirMenu;
            cardapioDto.MostrarDeliveryOnline = MostrarDeliveryOnline;
            cardapioDto.Caracteristica = Caracteristica;

            // The base is called only after the cardapio fields have been written.
            base.AtualizarDto(ref cardapioDto);
        }

        /// <summary>
        /// The form is built from Dto, not from the current property values.
        /// </summary>
        public IFormulario CriarFormulario() => new CardapioFormulario(Dto);

        public String ToTituloLista() => "Cardápios";

        public String ToTituloFicha() => "Cardápio";

        public ICommand RemoverImpressoraCommand { get; set; }

        public event EventHandler<bool> AlterouUsaDeliveryOnline;
        protected virtual void OnAlterouUsaDeliveryOnline(bool e) {
            AlterouUsaDeliveryOnline?.Invoke(this, e);
        }

        public bool Selecionado {
            get {
                return GetProperty(() => Selecionado);
            }
            set {
                SetProperty(() => Selecionado, value);
            }
        }

        /// <summary>
        /// Toggles the flag, so calling it twice restores the original state.
        /// </summary>
        public void Selecionar() => Selecionado = !Selecionado;
    }
}
