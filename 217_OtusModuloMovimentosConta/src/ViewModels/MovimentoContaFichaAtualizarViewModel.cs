/*
 * Edit form for an account movement. All of its behaviour comes from FichaBaseAtualizar, closed
 * over the movement DTO, MovimentoContaViewModel and IMovimentoContaModuleService.
 */
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentoContaFichaAtualizarViewModel : FichaBaseAtualizar<MovimentoContaDto, MovimentoContaViewModel, IMovimentoContaModuleService>
    {
        public MovimentoContaFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
