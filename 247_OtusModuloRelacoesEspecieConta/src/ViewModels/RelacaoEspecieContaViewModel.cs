/*
 * Defines the single main tab of the RelacaoEspecieConta form, with fixed header and caption
 * strings, and the form entity that attaches this tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacoesEspecieConta.ViewModels
{
    public class RelacaoEspecieContaAbaViewModel : AbaPrincipalViewModelBase
    {
        public RelacaoEspecieContaAbaViewModel(IViewModelPrincipal viewModel) : base("RELAÇÃO ESPÉCIE/CONTA", "Espécie e conta", viewModel)
		{

		}
    }

    public class RelacaoEspecieContaFormulario : FormularioEntity<RelacaoEspecieContaDto>
    {
        public RelacaoEspecieContaFormulario(RelacaoEspecieContaDto dto) : base(dto)
        {
            // The tab wraps a RelacaoEspecieContaViewModel built from the same Dto that was handed
            // to the base.
            AdicionarProjetarAbas(new RelacaoEspecieContaAbaViewModel(new RelacaoEspecieContaViewModel(Dto)));
        }
    }
}
