/*
 * View model for the update form of a RelacaoEspecieConta. FichaBaseAtualizar supplies all of its
 * behaviour, closed over the DTO, the row view model and IRelacaoEspecieContaModuleService.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesEspecieConta.ViewModels
{
    public class RelacaoEspecieContaFichaAtualizarViewModel : FichaBaseAtualizar<RelacaoEspecieContaDto, RelacaoEspecieContaViewModel, IRelacaoEspecieContaModuleService>
    {
        public RelacaoEspecieContaFichaAtualizarViewModel(IWService service) : base(service) {}
    }
}
