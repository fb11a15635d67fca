/*
 * Holds the editable state of one Mercado Livre listing (AnuncioDto) and moves it between the DTO
 * and the screen. ProjectedAsListaViewModel and ProjectedAsViewModel copy the DTO into bindable
 * properties, and the full projection then loads the listing types from the Mercado Livre API.
 * Choosing a product or a kit through the two selection parameters fills the same fields, and each
 * choice clears the other, so a listing points at either a product or a kit. The Pode* flags are
 * computed from KitReferencia, Ativo and UtilizarInformacaoCadastroSincronismo, so the handlers
 * raise their change notifications by hand. AtualizarDto writes everything back, including the
 * chosen listing type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias;
using ListingType = MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias.ListingType;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreViewModel : ViewModelAtivoBase<AnuncioDto>, IViewModelPrincipal
    {
        #region Dependencies
        /// <summary>
        /// API client used only by ListarTiposAnuncios; it is created and given its token in the
        /// DTO constructor.
        /// </summary>
        private readonly MercadoLivreApi _api;

        #endregion Dependencies

        #region Attributes

        /// <summary>
        /// Starts as the null-object stock. A product selection replaces it with that product's
        /// stock, and a kit selection resets it.
        /// </summary>
        public EstoqueDto Estoque { get; set; } = new EstoqueDtoNull();
        /// <summary>
        /// Filled by ListarTiposAnuncios. Its selected item supplies TipoAnuncioId and
        /// TipoAnuncioDescricao in AtualizarDto, and Dispose releases it.
        /// </summary>
        public Lista<ListingType> TiposAnuncio { get; set; } = new Lista<ListingType>();

        /// <summary>
        /// ProdutoCommandParameter rejects a product with more grades than this. The test is
        /// "greater than", so 100 grades pass and 101 are refused.
        /// </summary>
        public const int MaximoVariacoes = 100; // De acordo com a documentação do Mercado Livre

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Leaves _api unassigned; only the DTO constructor prepares the API client.
        /// </summary>
        public AnuncioMercadoLivreViewModel()
        {
        }

        public AnuncioMercadoLivreViewModel(AnuncioDto dto) : base(dto)
        {
            _api = new MercadoLivreApi(DadosSistema.ObterProxy());
            // Fetches the access token synchronously through the service channel, so the client is
            // authorised before any request.
            _api.SetarToken(DadosSistema.GetService().Canal<IMercadoLivreModuleService, TokenDto>(service => service.ObterToken()).TokenAcesso);
        }
        #endregion Constructor

        #region Events

        /// <summary>
        /// Raised with the chosen product's stock, or with an empty null-object stock when a kit is
        /// chosen, so listeners follow the stock now in use.
        /// </summary>
        public event EventHandler<EstoqueDto> AlterouProdutoEvent;
        protected virtual void OnAlterouProdutoEvent(EstoqueDto e)
        {
            AlterouProdutoEvent?.Invoke(this, e);
        }

        #endregion Events

        #region CommandParameters
        /// <summary>
        /// True when the chosen product's stock is an EstoqueGradeDto. A kit sets it to false, and
        /// projection loads it from Dto.PossuiGrade.
        /// </summary>
        public bool IsGrade
        {
            get { return GetProperty(() => IsGrade); }
            set { SetProperty(() => IsGrade, value); }
        }
        /// <summary>
        /// Opens "ProdutoServicoListaView". Its validator refuses an entry whose ProdutoEmpresa is
        /// the null object, so service-only records cannot be chosen, and the callback below runs
        /// only for accepted products.
        /// </summary>
        public ISelecaoCommandParameter ProdutoCommandParameter => new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                                                                                                                                 dto =>
                                                                                                                                 {
                                                                                                                                     var produtoEstoqueGrade = dto.ProdutoEmpresa.Estoque as EstoqueGradeDto;
                                                                                                                                     // The throw comes before any assignment, so a
                                                                                                                                     // refused product leaves every field of the listing
                                                                                                                                     // as it was.
                                                                                                                                     if (produtoEstoqueGrade != null && produtoEstoqueGrade.Grades.Count() > MaximoVariacoes)
                                                                                                                                         throw new Exception($"O Mercado Livre permite no máximo {MaximoVariacoes} variações por anúncio.\nSelecione outro produto.");

                                                                                                                                     Estoque = dto.ProdutoEmpresa.Estoque;
                                                                                                                                     IsGrade = HelperObject.Is<EstoqueGradeDto>(dto.ProdutoEmpresa.Estoque);
                                                                                                                                     ProdutoServicoCodigoInterno = dto.ProdutoServico.CodigoInterno;
                                                                                                                                     ProdutoServicoEmpresaPrecoPrecoReferencia = dto.Preco.Id;
                                                                                                                                     ProdutoServicoEmpresaReferencia = dto.Id;
                                                                                                                                     ProdutoServicoEmpresaDescricao = dto.ProdutoServico.Descricao;
                                                                                                                                     // Clearing the kit link keeps product and kit
                                                                                                                                     // mutually exclusive, and it can make price editing
                                                                                                                                     // and synchronising available again.
                                                                                                                                     KitReferencia = string.Empty;
                                                                                                                                     // Title and price are prefilled only when the title
                                                                                                                                     // is empty, so a title the user typed and its price
                                                                                                                                     // survive a product change. For example, brand "X",
                                                                                                                                     // description "Camisa" and an empty characteristic
                                                                                                                                     // give "X Camisa", because Trim drops the trailing
                                                                                                                                     // space.
                                                                                                                                     if (string.IsNullOrEmpty(Titulo))
                                                                                                                                     {
                                                                                                                                         Titulo = $"{dto.ProdutoServico.Produto.Marca.Descricao} {dto.ProdutoServico.Descricao} {dto.ProdutoServico.Caracteristica}".Trim();
                                                                                                                                         Preco = dto.Preco.PrecoVendaVigente;
                                                                                                                                     }
                                                                                                                                     // When synchronising with the registration, quantity
                                                                                                                                     // comes from the product's stock; otherwise it
                                                                                                                                     // resets to 0 for manual entry.
                                                                                                                                     Quantidade = UtilizarInformacaoCadastroSincronismo ? dto.ProdutoEmpresa.Estoque.Quantidade : 0;
                                                                                                                                     OnAlterouProdutoEvent(dto.ProdutoEmpresa.Estoque);
                                                                                                                                     // These flags are getter-only and depend on
                                                                                                                                     // KitReferencia, so the view is told by hand that
                                                                                                                                     // they may have changed.
                                                                                                                                     RaisePropertyChanged(() => PodeUtilizarInformacaoCadastroSincronismo);
                                                                                                                                     RaisePropertyChanged(() => PodeAlterarPreco);
                                                                                                                                     RaisePropertyChanged(() => PodeAlterarQuantidade);
                                                                                                                                 },
                                                                                                                                 new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>(), 
                                                                                                                                                                                 "Selecione um cadastro do tipo produto.",
                                                                                                                                                                                 System.Windows.HorizontalAlignment.Center));
         
        /// <summary>
        /// Opens "KitListaView". The callback clears every product reference, so only KitReferencia
        /// links the listing.
        /// </summary>
        public ISelecaoCommandParameter KitCommandParameter => new SelecaoCommandParameter<KitDto>("KitListaView",
                                                                                                    dto =>
                                                                                                    {
                                                                                                        Estoque = new EstoqueDtoNull();
                                                                                                        IsGrade = false;
                                                                                                        OnAlterouProdutoEvent(new EstoqueDtoNull());
                                                                                                        ProdutoServicoCodigoInterno = string.Empty;
                                                                                                        ProdutoServicoEmpresaPrecoPrecoReferencia = string.Empty;
                                                                                                        ProdutoServicoEmpresaReferencia = string.Empty;
                                                                                                        ProdutoServicoEmpresaDescricao = dto.Descricao;
                                                                                                        KitReferencia = dto.Id;
                                                                                                        Titulo = dto.Descricao.Trim();
                                                                                                        // The price is the kit's total. For example, items 2
                                                                                                        // × 10.00 and 1 × 5.00 give 25.00.
                                                                                                        Preco = dto.Itens.Sum(x => x.Quantidade * x.PrecoVenda);
                                                                                                        // Kits cannot synchronise with the registration.
                                                                                                        // This setter also raises PodeAlterarPreco and
                                                                                                        // PodeAlterarQuantidade.
                                                                                                        UtilizarInformacaoCadastroSincronismo = false;
                                                                                                        RaisePropertyChanged(() => PodeUtilizarInformacaoCadastroSincronismo);
                                                                                                        RaisePropertyChanged(() => PodeAlterarPreco);
                                                                                                        RaisePropertyChanged(() => PodeAlterarQuantidade);
                                                                                                        // Warns that invoicing always reads the kit's
                                                                                                        // current data, so later kit edits can diverge from
                                                                                                        // what the listing shows.
                                                                                                        DialogoFactory.MostrarDialogoConfirma($"Ao faturar o pedido o sistema sempre usará os dados atuais do Kit, por tanto alterar informações depois de enviar o anúncio podem causar divergências.", false, System.Windows.HorizontalAlignment.Center);
                                                                                                    },
                                                                                                    setarSelecao: true);
        #endregion CommandParameters

        #region StateProperties

        /// <summary>
        /// This and the next two are plain properties with no change notification. The selection
        /// callbacks and the projection set them, and AtualizarDto copies them back.
        /// </summary>
        public string ProdutoServicoEmpresaPrecoPrecoReferencia { get; set; }

        public string ProdutoServicoEmpresaReferencia { get; set; }

        public string ProdutoServicoCodigoInterno { get; set; }

        public string KitReferencia
        {
            get { return GetProperty(() => KitReferencia); }
            set { SetProperty(() => KitReferencia, value); }
        }

        /// <summary>
        /// Price is editable only for a product listing that is not synchronising. With a kit, or
        /// with synchronising on, it is locked.
        /// </summary>
        public bool PodeAlterarPreco => KitReferencia.IsNullOrEmpty() && !UtilizarInformacaoCadastroSincronismo;

        /// <summary>
        /// Synchronising takes the quantity from stock, so manual quantity is then locked.
        /// </summary>
        public bool PodeAlterarQuantidade => !UtilizarInformacaoCadastroSincronismo;

        /// <summary>
        /// Offered only on an active listing that is not a kit.
        /// </summary>
        public bool PodeUtilizarInformacaoCadastroSincronismo => Ativo && KitReferencia.IsNullOrEmpty();

        #endregion StateProperties

        #region Properties

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "O campo 'Produto' é obrigatório.", AllowEmptyStrings = false)]
        public string ProdutoServicoEmpresaDescricao
        {
            get { return GetProperty(() => ProdutoServicoEmpresaDescricao); }
            set { SetProperty(() => ProdutoServicoEmpresaDescricao, value); }
        }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "O campo 'Título' é obrigatório.", AllowEmptyStrings = false)]
        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public bool Classificado
        {
            get { return GetProperty(() => Classificado); }
            set { SetProperty(() => Classificado, value); }
        }

        public string NomeFamilia
        {
            get { return GetProperty(() => NomeFamilia); }
            set { SetProperty(() => NomeFamilia, value); }
        }

        /// <summary>
        /// The validation attribute refuses a price of 0 or less.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Preço de venda' deve ser maior que zero.")]
        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set { SetProperty(() => Preco, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public bool Novo
        {
            get { return GetProperty(() => Novo); }
            set { SetProperty(() => Novo, value); }
        }

        public bool UtilizarInformacaoCadastroSincronismo
        {
            get { return GetProperty(() => UtilizarInformacaoCadastroSincronismo); }
            // The callback runs after the change, so both edit flags are re-evaluated whenever
            // synchronising is switched.
            set { SetProperty(() => UtilizarInformacaoCadastroSincronismo, value, () => RaisePropertiesChanged(() => PodeAlterarPreco, () => PodeAlterarQuantidade)); }
        }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "O campo 'Descrição' é obrigatório.", AllowEmptyStrings = false)]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public StatusAnuncioMercadoLivre Status {
            get { return GetProperty(() => Status); }
            set { SetProperty(() => Status, value); }
        }

        /// <summary>
        /// These five are plain properties without change notification, loaded in projection and
        /// copied back in AtualizarDto.
        /// </summary>
        public string IdMercadoLivre { get; set; }

        public bool IsTransient { get; set; }

        public bool IsReadOndy { get; set; }

        public bool Deletado { get; set; }

        public string Permalink { get; set; }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// Lighter projection holding only the fields a list row needs. ProjectedAsViewModel runs
        /// it first, then adds the rest.
        /// </summary>
        public override void ProjectedAsListaViewModel()
        {
            Ativo = Dto.Ativo;
            Titulo = Dto.Titulo;
            NomeFamilia = Dto.NomeFamilia;
            Classificado = Dto.Classificado;
            Preco = Dto.Preco;
            IdMercadoLivre = Dto.IdMercadoLivre;
            Status = Dto.Status;
            UtilizarInformacaoCadastroSincronismo = Dto.UtilizarInformacaoCadastroSincronismo;
        }

        /// <summary>
        /// Fills all fields, raises the derived flags, then loads listing types. The continuation
        /// shows a failed fetch, and because it does not rethrow, the await completes without an
        /// exception.
        /// </summary>
        public override async void ProjectedAsViewModel()
        {
            ProjectedAsListaViewModel();
            // An existing (non-transient) listing is marked read-only.
            IsReadOndy = !Dto.IsTransient();
            Quantidade = Dto.QuantidadeDisponivel;
            Novo = Dto.Novo;
            Descricao = Dto.Descricao;
            KitReferencia = Dto.KitReferencia;
            ProdutoServicoEmpresaReferencia = Dto.ProdutoServicoEmpresaReferencia;
            ProdutoServicoEmpresaPrecoPrecoReferencia = Dto.ProdutoServicoEmpresaPrecoReferencia;
            ProdutoServicoEmpresaDescricao = Dto.ProdutoServicoEmpresaDescricao;
            ProdutoServicoCodigoInterno = Dto.ProdutoServicoCodigoInterno;
            Deletado = Dto.Deletado;
            Permalink = Dto.Permalink;
            IsGrade = Dto.PossuiGrade;
            UtilizarInformacaoCadastroSincronismo = Dto.UtilizarInformacaoCadastroSincronismo;
            RaisePropertyChanged(() => PodeUtilizarInformacaoCadastroSincronismo);
            RaisePropertyChanged(() => PodeAlterarPreco);
            RaisePropertyChanged(() => PodeAlterarQuantidade);

            await ListarTiposAnuncios().ContinueWith(task => { if (task.IsFaulted) HelperException.ShowLastException(task.Exception); });
        }

        /// <summary>
        /// A DTO that is not an AnuncioDto is left untouched. Otherwise every field is copied back
        /// before the base class applies its own.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var anuncioDto = dto as AnuncioDto;

            if (anuncioDto.IsNull())
                return;

            anuncioDto.Ativo = Ativo;
            anuncioDto.IdMercadoLivre = IdMercadoLivre;
            anuncioDto.Titulo = Titulo;
            anuncioDto.NomeFamilia = NomeFamilia;
            anuncioDto.PossuiGrade = IsGrade;
            anuncioDto.Classificado = Classificado;
            anuncioDto.Preco = Preco;
            anuncioDto.QuantidadeDisponivel = Quantidade;
            // With no listing type selected, both the type name and the type id are stored as
            // empty strings.
            anuncioDto.TipoAnuncioDescricao = TiposAnuncio.ItemSelecionado?.name ?? string.Empty;
            anuncioDto.TipoAnuncioId = TiposAnuncio.ItemSelecionado?.id ?? string.Empty;
            anuncioDto.Novo = Novo;
            anuncioDto.Descricao = Descricao;
            anuncioDto.Status = Status;
            anuncioDto.KitReferencia = KitReferencia;
            anuncioDto.ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresaReferencia;
            anuncioDto.ProdutoServicoEmpresaPrecoReferencia = ProdutoServicoEmpresaPrecoPrecoReferencia;
            anuncioDto.ProdutoServicoEmpresaDescricao = ProdutoServicoEmpresaDescricao;
            anuncioDto.Deletado = Deletado;
            anuncioDto.Permalink = Permalink;
            anuncioDto.ProdutoServicoCodigoInterno = ProdutoServicoCodigoInterno;
            anuncioDto.UtilizarInformacaoCadastroSincronismo = UtilizarInformacaoCadastroSincronismo;

            base.AtualizarDto(ref anuncioDto);
        }

        /// <summary>
        /// Runs after the projection, so Dto.TipoAnuncioId is already known. The fetched types are
        /// appended, and the stored type is selected when present.
        /// </summary>
        private async Task ListarTiposAnuncios()
        {
            var listingTypes = await _api.GetAsync<IEnumerable<ListingType>>("/sites/MLB/listing_types");
            TiposAnuncio.Adicionar(listingTypes);
            if (!string.IsNullOrEmpty(Dto.TipoAnuncioId))
                TiposAnuncio.Posicionar(x => x.id.Equals(Dto.TipoAnuncioId));
        }
        #endregion Overrides

        #region Implementation: IViewModelPrincipal

        /// <summary>
        /// The form is built on the same DTO this view model projects.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new AnuncioMercadoLivreFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Anúncios do Mercado Livre";
        }

        public string ToTituloFicha()
        {
            return "Anúncio do Mercado Livre";
        }

        #endregion Implementation: IViewModelPrincipal

        #region IDisposable

        /// <summary>
        /// Releases the listing-type list before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            TiposAnuncio.Dispose();
            base.Dispose();
        }

        #endregion IDisposable
    }
}
