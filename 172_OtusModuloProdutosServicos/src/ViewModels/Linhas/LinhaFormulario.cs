/*
 * Form over a LinhaDto whose constructor builds its single tab, a LinhaAbaViewModel around a new
 * LinhaViewModel made from the form's Dto, after the base constructor has run.
 */
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Linhas
{
    public class LinhaFormulario : FormularioEntity<LinhaDto>
    {
        public LinhaFormulario(LinhaDto dto)
            : base(dto)
        {
            CriarAbas();
        }

        void CriarAbas()
        {
            this.AdicionarProjetarAbas(
                new LinhaAbaViewModel(new LinhaViewModel(Dto))
            );
        }
    }
}
