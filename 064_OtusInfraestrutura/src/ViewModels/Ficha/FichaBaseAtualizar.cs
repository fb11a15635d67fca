using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Ficha
{
    /// <summary>
    ///     Representa uma ficha que possiu opção de atualizar.
    /// </summary>
    /// <typeparam name="TDto">Entidade de domínio da ficha.</typeparam>
    /// <typeparam name="TViewModel">Entidade da viewmodel a ser persistida</typeparam>
    /// <typeparam name="TService">Interface de serviço do wcf</typeparam>
    public abstract class FichaBaseAtualizar<TDto, TViewModel, TService> : FichaBasePersistir<TDto, TViewModel>
            where TDto : class
            where TViewModel : class, IViewModelBase, new()
            where TService : IAtualizar<TDto>
    {
        #region Construtors
        /// <summary>
        ///  Inicializa uma nova instância da classe <see cref = "FichaBaseAtualizar{TDto, TViewModel, TService}" />.
        /// </summary>
        /// <param name="service">Serviço a ser utilizado na atualização.</param>
        protected FichaBaseAtualizar(IWService service) : base("Edição: ")
        {
            Service = service;
        }
        #endregion
        #region Properties

        /// <summary>
        ///     Serviço a ser utilizado na atualização.
        /// </summary>
        protected readonly IWService Service;

        #endregion

        #region Methods

        /// <summary>
        ///     Atualiza a Dto.
        /// </summary>
        /// <param name="formulario">Fórmulario da dto a ser atualizada.</param>

        protected override async Task<TDto> Persistir(IFormularioEntity formulario)
        {
            // The form is turned into the DTO and sent through the service channel to update it;
            // the returned DTO is the one passed to the selection callback.
            TDto dtoResult = await Service.Canal<TService, Task<TDto>>(service => service.AtualizarAsync(formulario.ToDto<TDto>()));
            // The selection callback is optional and runs only after the update has completed.
            SelecaoNavigateParameterCallBack?.CallBack(dtoResult);
            return dtoResult;
        }
        #endregion
    }
}
