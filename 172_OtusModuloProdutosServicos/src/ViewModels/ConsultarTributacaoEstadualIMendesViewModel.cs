/*
 * Display-only principal view model for state tax data. Projection and DTO update do nothing, it
 * always reports valid with no pendencies, and both titles are empty. CriarFormulario builds a
 * fresh form over the same Dto.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarTributacaoEstadualIMendesViewModel : ViewModelDtoBase<SaneamentoGradeGrupoDto>, IViewModelPrincipal
    {
        public ConsultarTributacaoEstadualIMendesViewModel(){}
        
        public ConsultarTributacaoEstadualIMendesViewModel(SaneamentoGradeGrupoDto dto) : base(dto)
        {

        }
        public override void ProjectedAsViewModel()
        {
        }
        /// <summary>
        /// The base update is not called, so this tab never writes back to the DTO.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
        }
        public string ToTituloLista()
        {
            return string.Empty;
        }
        public IFormulario CriarFormulario()
        {
            return new ConsultarTributacaoEstadualIMendesFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
        /// <summary>
        /// Always valid, so it never blocks a form's validation.
        /// </summary>
        public override bool Valido => true;
        public override string[] Pendencies => new string[0];
    }
}
