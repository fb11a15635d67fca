using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Localizacoes
{
    public class LocalizacaoFormulario : FormularioEntity<LocalizacaoDto>
    {
        public LocalizacaoFormulario(LocalizacaoDto dto)
            : base(dto)
        {
            // Tabs are built during construction, so the form is complete once created.
            CriarAbas();
        }

        void CriarAbas()
        {
            // The tab's view model wraps this form's own Dto.
            this.AdicionarProjetarAbas(
                new LocalizacaoAbaViewModel(new LocalizacaoViewModel(Dto))
            );
        }
    }
}
