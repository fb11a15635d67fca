/*
 * Saves an internal stock movement. Persistir, an override called by the base class, turns the
 * filled form into a DTO and sends it through the WCF service's save operation. The base
 * constructor receives an empty string.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
	public class MovimentacaoInternaFichaViewModel : FichaBasePersistir<EstoqueFisicoMovimentacaoInternaDto, MovimentacaoInternaViewModel>
    {
        #region Propriedades

        /// <summary>
        /// Serviço WCF.
        /// </summary>
        private readonly IWService _service;

        #endregion

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="service">Serviço wcf.</param>
        public MovimentacaoInternaFichaViewModel(IWService service)
            : base(string.Empty)
		{
		    _service = service;
        }

        /// <summary>
        /// Salvar os dados na base.
        /// </summary>
        /// <param name="formulario">Formulário.</param>
        /// <returns>Dto.</returns>
        protected override async Task<EstoqueFisicoMovimentacaoInternaDto> Persistir(IFormularioEntity formulario)
        {   
            // The same DTO instance is sent to the service and then returned.
            var movimentacaoInternaDto = formulario.ToDto<EstoqueFisicoMovimentacaoInternaDto>();
            // Awaiting means the DTO is returned only after the save call completes, and an
            // exception from the service call reaches the caller instead.
            await _service.Canal<IEstoqueFisicoModuleService, Task>(x => x.SalvarMovimentacaoInternaAsync(movimentacaoInternaDto));

            return movimentacaoInternaDto;
        }
    }
}
