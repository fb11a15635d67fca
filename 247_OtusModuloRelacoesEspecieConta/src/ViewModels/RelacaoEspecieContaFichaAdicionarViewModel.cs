/*
 * View model for the add form of a RelacaoEspecieConta. FichaBaseAdicionar supplies all of its
 * behaviour, closed over the DTO, the row view model and IRelacaoEspecieContaModuleService.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesEspecieConta.ViewModels
{
    public class RelacaoEspecieContaFichaAdicionarViewModel : FichaBaseAdicionar<RelacaoEspecieContaDto, RelacaoEspecieContaViewModel, IRelacaoEspecieContaModuleService>
    {
        public RelacaoEspecieContaFichaAdicionarViewModel(IWService service) : base(service) {}
	}
}
