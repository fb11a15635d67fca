/*
 * Builds the form for one TributacaoMunicipalDto. The base takes the DTO first, then the
 * constructor adds a single tab wrapping a TributacaoMunicipalViewModel built from the base's Dto
 * property.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class TributacaoMunicipalFormulario : FormularioEntity<TributacaoMunicipalDto>
    {
        public TributacaoMunicipalFormulario(TributacaoMunicipalDto dto) : base(dto)
        {
            this.AdicionarProjetarAbas(new TributacaoMunicipalAbaViewModel(new TributacaoMunicipalViewModel(Dto)));
        }
    }
}
