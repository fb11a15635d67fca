using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Attributes;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Prism.Regions;
using System.Windows.Markup;

//ViewModelCreate.Ancestral

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    #region Tela Principal
    /// <summary>
    /// Ficha do Cadastro de Informações de seguro
    /// </summary>
    public class InformacaoSeguroFichaViewModel : FichaBasePersistir<InformacaoSeguroDto, InformacaoSeguroViewModel>
    {
        //Default: Propriedades
        private SelecaoNavigateParameterCallBack<InformacaoSeguroDto> _commandParameter;

        #region FichaViewModelCreatePersonalizado

        #endregion

        //Default: Construtores
        /// <summary>
        /// Initializes a new instance of the <see cref="InformacaoSeguroFichaViewModel"/> class
        /// </summary>
        public InformacaoSeguroFichaViewModel() : base("Inclusão: ")
        {
            //FichaViewModelCreate.Construtor
        }

        #region Metodos Sobrescritos
        /// <summary>
        /// Nothing is persisted here. The form becomes a DTO on a worker thread, and that DTO is
        /// returned to the caller through the navigation callback.
        /// </summary>
        protected override Task<InformacaoSeguroDto> Persistir(IFormularioEntity formulario)
        {
            return Task.Factory.StartNew(delegate
            {
                // The cast assumes Formulario is always an InformacaoSeguroFormularioViewModel;
                // any other type throws inside the task.
                var dto = ((InformacaoSeguroFormularioViewModel)this.Formulario).ToDto<InformacaoSeguroDto>();
                // The callback is marshalled to the UI thread. When no callback was passed, the
                // DTO is still returned but not delivered anywhere.
                ThreadPrincipal.Executar(delegate { this._commandParameter?.CallBack.Invoke(dto); });
                return dto;
            });
        }

        /// <summary>
        /// The base runs first, then the callback is read from the navigation parameters.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The key is the generic type's Name. A missing or mismatched entry leaves the field
            // null, and the Persistir callback then does nothing.
            this._commandParameter = navigationParameters[typeof(SelecaoNavigateParameterCallBack<InformacaoSeguroDto>).Name] as SelecaoNavigateParameterCallBack<InformacaoSeguroDto>;
        }
        #endregion
    }
    #endregion

    #region Tela Aba Principal 
    /// <summary>
    /// Aba principal da ficha Informações de seguro
    /// </summary>
    public class InformacaoSeguroAbaViewModel : AbaPrincipalViewModelBase
    {
        //Default: Construtores
        /// <summary>
        /// Initializes a new instance of the <see cref="InformacaoSeguroAbaViewModel"/> class
        /// </summary>
        public InformacaoSeguroAbaViewModel(IViewModelPrincipal viewModel) : base("Seguro", "Dados do seguro", viewModel)
        {
            //AbaPrincipalCreate.Construtor
        }
    }
    #endregion

    #region Tela Formulario
    /// <summary>
    /// Formulario do cadastro de Informações de seguro
    /// </summary>
    public class InformacaoSeguroFormularioViewModel : FormularioEditavel<InformacaoSeguroDto>
    {
        //Default: Construtores
        /// <summary>
        /// Initializes a new instance of the <see cref="InformacaoSeguroFormularioViewModel"/> class
        /// </summary>
        public InformacaoSeguroFormularioViewModel(InformacaoSeguroDto dto) : base(dto)
        {
            //FormularioCreate.Construtor
            this.AdicionarProjetarAbas(new InformacaoSeguroAbaViewModel(new InformacaoSeguroViewModel(dto)));
        }
    }
    #endregion
}
