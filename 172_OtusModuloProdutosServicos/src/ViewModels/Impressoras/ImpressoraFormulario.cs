/*
 * Builds the printer form's tabs from one ImpressoraDto. The main printer tab is always added, and
 * the opening-hours tab only when DadosSistema.IsPostoCombustivel is false.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
    public class ImpressoraFormulario : FormularioEntity<ImpressoraDto>
    {
        public ImpressoraFormulario(ImpressoraDto dto)
            : base(dto)
        {
            // Both tabs get view models built on the same Dto instance.
            AdicionarProjetarAbas(new ImpressoraAbaViewModel(new ImpressoraViewModel(Dto)));
            if (!DadosSistema.IsPostoCombustivel)
            {
                AdicionarProjetarAbas(new HorarioFuncionamentoAbaViewModel(new HorarioFuncionamentoViewModel(Dto)));
            }
        }
    }
}
