using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Ficha
{
    /// <summary>
    ///     Representa uma ficha que possiu opção de adicionar.
    /// </summary>
    /// <typeparam name="TDto">Entidade de domínio da ficha.</typeparam>
    /// <typeparam name="TViewModel">Entidade da viewmodel a ser persistida</typeparam>
    /// <typeparam name="TService">Interface de serviço do wcf</typeparam>
    public abstract class FichaBaseAdicionar<TDto, TViewModel, TService> : FichaBasePersistir<TDto, TViewModel>
            where TDto : class
            where TViewModel : class, IViewModelBase, new()
            where TService : IAdicionar<TDto>
    {
        #region Construtors
        /// <summary>
        ///  Inicializa uma nova instância da classe <see cref = "FichaBaseAdicionar{TDto, TViewModel, TService}" />.
        /// </summary>
        /// <param name="service">Serviço a ser utilizado na adição.</param>
        protected FichaBaseAdicionar(IWService service) : base("Inclusão: ")
        {
            Service = service;
        }
        #endregion
        #region Properties

        /// <summary>
        ///     Serviço a ser utilizado na adição.
        /// </summary>
        protected readonly IWService Service;

        #endregion

        #region Methods

        /// <summary>
        ///     Adiciona a Dto.
        /// </summary>
        /// <param name="formulario">Formulário da dto a ser adicionada.</param>

        protected override async Task<TDto> Persistir(IFormularioEntity formulario)
        {
            // The form is turned into the DTO and sent through the service channel; the returned
            // DTO is the one passed to the selection callback.
            TDto dtoResult = await Service.Canal<TService, Task<TDto>>(service => service.AdicionarAsync(formulario.ToDto<TDto>()));
            // The selection callback is optional and runs only after the add has completed.
            SelecaoNavigateParameterCallBack?.CallBack(dtoResult);
            return dtoResult;
        }
        #endregion
    }
    }
