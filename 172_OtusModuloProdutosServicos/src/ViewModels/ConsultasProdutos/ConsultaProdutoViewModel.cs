/*
 * Looks up a product by barcode through IConsultaProdutoService and exposes the returned product,
 * company and tax data for editing. The view model starts on a ProdutoServicoEmpresaDtoNull
 * placeholder, so Valid stays false until Dto is replaced by something that is not that
 * placeholder. ConsultarProdutoCommand runs Consultar, which loads the result, warns when the
 * description or tax data are missing and moves focus to the description field. The Descricao,
 * Ncm, Cest and Imagem setters copy each edit into the matching part of Dto, and
 * ProjectedAsViewModel fills those properties from Dto, so the two stay in step.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.ConsultasProdutos
{
    using System;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using ViewModels.Interfaces;
    using Commands;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Infraestrutura.ViewModels;
    using Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels.MontaCadastro;
    using Services;

    #region ConsultaProdutoViewModel

    public class ConsultaProdutoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>,
        IViewModelPrincipal,                                                        
        IViewModelTitulo                                                            
    {
        #region Construtor

        /// <summary>
        /// Set once here; PodeConsultar checks that it is not null before the lookup can be
        /// enabled.
        /// </summary>
        private readonly IConsultaProdutoService _consultaProdutoService;

        public ConsultaProdutoViewModel(IConsultaProdutoService consultaProdutoService)
            : base(new ProdutoServicoEmpresaDtoNull())
        {
            _consultaProdutoService = consultaProdutoService;
            ConsultarProdutoCommand = new AsyncCommand(Consultar, PodeConsultar);
            RemoverNCMNBSCommand = new DelegateCommand(RemoverNcm, PodeRemoverNcm);
        }

        #endregion
        
        #region NCMCommand

        /// <summary>
        /// Removal is offered only while Ncm is not an NCMDtoNull; RemoverNcm puts an NCMNBSDtoNull
        /// placeholder in its place, and the Ncm setter copies that placeholder into Dto.NcmNbs as
        /// well.
        /// </summary>
        private bool PodeRemoverNcm()
        {
            return Ncm.IsNot<NCMDtoNull>();
        }

        private void RemoverNcm()
        {
            Ncm = new NCMNBSDtoNull();
        }

        public ICommand RemoverNCMNBSCommand { get; set; }

        /// <summary>
        /// A new parameter is built on every read; it names the "NCMListaView" selection view, and
        /// the NCMNBSDto chosen there is assigned to Ncm.
        /// </summary>
        public SelecaoCommandParameter<NCMNBSDto> NCMCommandParameter => new
            SelecaoCommandParameter<NCMNBSDto>("NCMListaView", ncm =>
            {
                Ncm = ncm;
            }, true);
        #endregion

        #region ConsultarProdutoCommand

        /// <summary>
        /// Only the length of the barcode is checked, not its characters: a 12-character code keeps
        /// the command disabled, while 13 characters enable it.
        /// </summary>
        bool PodeConsultar() =>
            _consultaProdutoService.IsNotNull() && IsCodigoBarrasValid;

        private bool IsCodigoBarrasValid => !string.IsNullOrEmpty(CodigoBarras) &&
                                            (CodigoBarras.Length == 8 ||
                                             CodigoBarras.Length == 13 ||
                                             CodigoBarras.Length == 14);
        public ICommand ConsultarProdutoCommand { get; set; }

        private async Task Consultar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");  
            // The continuation hides the loader before it checks for a fault, so the loader closes
            // whether the call failed or succeeded.
            await _consultaProdutoService.Consultar(CodigoBarras)
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        // On failure the exception is shown and the model is left as it was.
                        // task.Result is read only after this check, because reading it on a
                        // faulted task would throw.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;                           
                        }                                                                                                
                        //ATUALIZA O MODELO
                        UpdateModel(task.Result);
                        // Everything from here reads Dto, so it must follow UpdateModel. Each
                        // missing part gets its own dialog, so a product with neither a
                        // description nor tax data shows two. FocoNaDescricao is flipped rather
                        // than set to true, so it takes a new value on every lookup and the focus
                        // binding reacts each time. The property change for Dto is raised last, so
                        // that bindings re-read all the values changed above.
                        if (string.IsNullOrEmpty(Dto.ProdutoServico.Descricao))
                            DialogoFactory.MostrarDialogoConfirma("Nenhuma descrição encontrada para o código de barras informado.");
                        //SE A TRIBUTAÇÃO FEDERAL OU ESTADUAL ESTIVER NULA MOSTRAR MENSAGEM
                        if (Dto.TributacaoFederal.Is<TributacaoFederalDtoNull>() ||
                            Dto.ProdutoEmpresa.TributacaoEstadual.Is<TributacaoEstadualDtoNull>())
                            DialogoFactory.MostrarDialogoConfirma("Nenhuma tributação federal e/ou estadual encontrada para o código de barras informado.");
                        //SALVA O CODIGO DE BARRAS DIGITADO
                        Dto.ProdutoServico.Produto.CodigoBarras = CodigoBarras;
                        //SETA O FOCO NO CAMPO DESCRIÇÃO
                        DormirAsync(200, a => FocoNaDescricao = !FocoNaDescricao);
                        //ATUALIZA TODAS AS PROPRIEDADES
                        RaisePropertyChanged(() => Dto);
                    });
                });
        }

        #endregion

        #region Propriedades

        public string CodigoBarras
        {
            get { return GetProperty(() => CodigoBarras); }
            set { SetProperty(() => CodigoBarras, value); }
        }

        public bool FocoNaDescricao
        {
            get { return GetProperty(() => FocoNaDescricao); }
            set { SetProperty(() => FocoNaDescricao, value); }
        }

        public BitmapSource Imagem
        {
            get { return GetProperty(() => Imagem); }
            set
            {
                // The callback stores the bitmap compressed by HelperImage.Compress in the
                // product's Imagem bytes.
                SetProperty(() => Imagem, value,
                    () =>
                    {
                        Dto.ProdutoServico.Produto.Imagem = HelperImage.Compress(Imagem);
                    });
            }
        }

        public NCMNBSDto Ncm
        {
            get { return GetProperty(() => Ncm); }
            set
            {
                SetProperty(() => Ncm, value,
                    () =>
                    {
                        Dto.NcmNbs = Ncm;
                    });
            }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set
            {
                SetProperty(() => Descricao, value,
                    () =>
                    {
                        Dto.ProdutoServico.Descricao = Descricao;
                    });
            }
        }

        public string Cest
        {
            get { return GetProperty(() => Cest); }
            set
            {
                SetProperty(() => Cest, value,
                    () =>
                    {
                        Dto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria = Cest;
                    });
            }
        }

        #endregion

        #region DtoProjectedAsViewModel        

        /// <summary>
        /// Each assignment runs its setter callback, which writes the same value back into Dto. For
        /// the image this means the stored bytes are decompressed here and then compressed again by
        /// the Imagem setter.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.ProdutoServico.Descricao;
            Ncm = Dto.NcmNbs;
            Cest = Dto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria;
            Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.ProdutoServico.Produto.Imagem));
        }

        #endregion

        #region IViewModelPrincipal

        /// <summary>
        /// False when Dto is null and while it is still the placeholder created in the constructor.
        /// </summary>
        public override bool Valid => Dto.IsNotNull() && Dto.IsNot<ProdutoServicoEmpresaDtoNull>();

        /// <summary>
        /// The new form gets the same service instance that this view model uses.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new ConsultaProdutoFormulario(_consultaProdutoService);
        }

        #endregion

        #region IViewModelTitulo

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        #endregion
    }

    #endregion
}
