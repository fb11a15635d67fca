/*
 * Edits a quick menu as a record: description, active flag, printer, image, visibility flags and
 * characteristic. ProjectedAsViewModel fills the properties from the Dto, decompressing the stored
 * image into a BitmapSource. AtualizarDto writes them back, compressing the image, before the base
 * update. It also serves list and form screens through CriarFormulario and the title methods, and
 * raises AlterouUsaDeliveryOnline through the MostrarDeliveryOnline setter's callback.
 */
namespace Otus.Modulo.MenusRapido.ViewModels {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Windows.Media.Imaging;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    using Infraestrutura.ViewModels;

    using Infraestrutura.Models;

    public class MenuRapidoViewModel 
        :
        ViewModelAtivoBase<MenuRapidoDto>,
        IViewModelPrincipal,
        IViewModelSelecao
    {
        /// <summary>
        /// Set only by the constructor that takes a navigation, and passed on to the form built by
        /// CriarFormulario.
        /// </summary>
        private readonly NavigationBase _navigation;        

        public event EventHandler<Boolean> AlterouUsaDeliveryOnline;

        public MenuRapidoViewModel()
        {
        }

        public MenuRapidoViewModel(MenuRapidoDto dto) : base(dto)
        {   
        }

        /// <summary>
        /// Only this constructor stores the navigation and creates RemoverImpressoraCommand, while
        /// the other two leave both unset.
        /// </summary>
        public MenuRapidoViewModel(MenuRapidoDto menuDto, NavigationBase navigation) : base(menuDto)
        {
            this._navigation = navigation;
            this.RemoverImpressoraCommand = new DelegateCommand(this.RemoverImpressora, this.PodeRemoverImpressora);            
        }

        /// <summary>
        /// With AllowEmptyStrings false, an empty description fails validation just like a null
        /// one.
        /// </summary>
        [
            Required
            (
                ErrorMessage = "O campo 'Descrição' é obrigatório",
                AllowEmptyStrings = false
            )
        ]
        public String Descricao
        {
            get => this.GetProperty(() => this.Descricao);
            set => this.SetProperty(() => this.Descricao, value);
        }

        public Boolean MostrarPedirMenu
        {
            get => this.GetProperty(() => this.MostrarPedirMenu);
            set => this.SetProperty(() => this.MostrarPedirMenu, value);
        }

        public ImpressoraDto Impressora
        {
            get => this.GetProperty(() => this.Impressora);
            set => this.SetProperty(() => this.Impressora, value);
        }

        public BitmapSource Imagem
        {
            get => this.GetProperty(() => this.Imagem);
            set => this.SetProperty(() => this.Imagem, value);
        }

        /// <summary>
        /// The setter passes OnAlterouUsaDeliveryOnline as its SetProperty callback, forwarding the
        /// new value to subscribers.
        /// </summary>
        public Boolean MostrarDeliveryOnline
        {
            get => this.GetProperty(() => this.MostrarDeliveryOnline);
            set => this.SetProperty
            (
                () => this.MostrarDeliveryOnline,
                value,
                () => OnAlterouUsaDeliveryOnline(value)
            );
        }

        /// <summary>
        /// Not stored in the Dto: ProjectedAsViewModel computes it from system configuration, and
        /// AtualizarDto never writes it.
        /// </summary>
        public Boolean IfoodConfigurado
        {
            get => this.GetProperty(() => this.IfoodConfigurado);
            set => this.SetProperty(() => this.IfoodConfigurado, value);
        }

        public SelecaoCommandParameter<ImpressoraDto> ImpressoraCommandParameter 
            => new SelecaoCommandParameter<ImpressoraDto>
            (
                "ImpressoraListaView",
                i => this.Impressora = i,
                true
            );

        /// <summary>
        /// Replaces the printer with the ImpressoraDtoNull object rather than null.
        /// PodeRemoverImpressora asks IsExactlyObject whether the current printer allows removal.
        /// </summary>
        private void RemoverImpressora()
            => this.Impressora = new ImpressoraDtoNull();

        private Boolean PodeRemoverImpressora()
            => this.Impressora.IsExactlyObject();

        public Boolean Selecionado
        {
            get => this.GetProperty(() => this.Selecionado);
            set => this.SetProperty(() => this.Selecionado, value);
        }

        public void Selecionar()
            => this.Selecionado = !this.Selecionado;

        public String Caracteristica
        {
            get => this.GetProperty(() => this.Caracteristica);
            set => this.SetProperty(() => this.Caracteristica, value);
        }

        public override void ProjectedAsViewModel()
        {
            this.Descricao = this.Dto.Descricao;
            this.Impressora = Dto.Impressora;
            this.Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.Imagem));
            this.Ativo = this.Dto.Ativo;
            this.MostrarPedirMenu = Dto.MostrarPedirMenu;
            // Goes through the setter, so projecting can also run the AlterouUsaDeliveryOnline
            // callback.
            this.MostrarDeliveryOnline = this.Dto.MostrarDeliveryOnline;
            // True only when the iFood access token is non-empty and the system reports iFood
            // available. An empty token alone makes it false.
            this.IfoodConfigurado = !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.Ifood.AccessToken.Valor) && DadosSistema.IfoodDisponivel;
            this.Caracteristica = this.Dto.Caracteristica.ToStringEmptyWhenNull();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other Dto type is ignored, and the base update is skipped too.
            if (!(dto is MenuRapidoDto view))
            {
                return;
            }

            view.Descricao = this.Descricao;
            view.Ativo = this.Ativo;
            // Mirrors the Decompress in ProjectedAsViewModel so the stored image stays compressed.
            view.Imagem = HelperImage.Compress(this.Imagem);
            view.Impressora = this.Impressora;
            view.MostrarPedirMenu = this.MostrarPedirMenu;
            view.MostrarDeliveryOnline = this.MostrarDeliveryOnline;
            view.Caracteristica = this.Caracteristica;
            base.AtualizarDto(ref view);
        }

        /// <summary>
        /// Builds a new form over the same Dto on each call.
        /// </summary>
        public IFormulario CriarFormulario()
            => new MenuRapidoFormulario(Dto, _navigation);

        public String ToTituloLista()
            => "Menus";

        public String ToTituloFicha()
            => "Menu";

        public System.Windows.Input.ICommand RemoverImpressoraCommand { get; set; }

        /// <summary>
        /// With no subscribers, the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnAlterouUsaDeliveryOnline(Boolean e)
            => this.AlterouUsaDeliveryOnline?.Invoke(this, e);
    }
}
