/*
 * Builds the ObservacaoDadoAdicional form over a DTO: the base keeps the DTO, then one tab is
 * added that wraps a new view model of that same Dto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.ObservacoesDadosAdicionais
{
    public class ObservacaoDadoAdicionalFormulario : FormularioEntity<ObservacaoDadoAdicionalDto>
    {
        public ObservacaoDadoAdicionalFormulario(ObservacaoDadoAdicionalDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(
                new ObservacaoDadoAdicionalAbaViewModel(new ObservacaoDadoAdicionalViewModel(Dto))
            );
        }
    }
}
