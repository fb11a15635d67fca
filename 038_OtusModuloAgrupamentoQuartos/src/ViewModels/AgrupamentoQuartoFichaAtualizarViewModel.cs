/*
 * Ficha view model for editing a room grouping. It sends the form's DTO to AtualizarAsync through
 * the WCF channel, passes the result to the selection callback when one is set, and returns that
 * result.
 */
using System;
using System.Threading.Tasks;
using Otus.Infraestrutura.ViewModels.FichaEntity;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class AgrupamentoQuartoFichaAtualizarViewModel : AgrupamentoQuartoFichaViewModel
    {
        private readonly IWService _service;

        public AgrupamentoQuartoFichaAtualizarViewModel(IWService service) : base("Edição: ")
        {
            _service = service;
        }
        protected override async Task<AgrupamentoQuartoDto> Persistir(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormularioEntity formulario)
        {
            var entidade = await _service
                .Canal<IAgrupamentoQuartoModuleService, Task<AgrupamentoQuartoDto>>(
                    service => service.AtualizarAsync(formulario.ToDto<AgrupamentoQuartoDto>()));

            SelecaoNavigateParameterCallBack?.CallBack(entidade);
            return entidade;
        }
    }
}
