/*
 * Form over a SaneamentoGradeGrupoDto with a single tab: the state tax view model, built on the
 * form's Dto, inside the "TRIBUTAÇÃO ESTADUAL" tab wrapper.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarTributacaoEstadualIMendesFormulario : FormularioEntity<SaneamentoGradeGrupoDto>
    {
        public ConsultarTributacaoEstadualIMendesFormulario(SaneamentoGradeGrupoDto tributacaoEstadualIMendesDto) : base(tributacaoEstadualIMendesDto)
        {
            this.AdicionarProjetarAbas(new ConsultarTributacaoEstadualIMendesAbaViewModel(new ConsultarTributacaoEstadualIMendesViewModel(Dto)));
        }
    }
}
