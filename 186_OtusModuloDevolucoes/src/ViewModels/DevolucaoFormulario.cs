/*
 * Builds the form for a return around its DTO. It registers a single main tab, whose content is a
 * DevolucaoViewModel made over the same Dto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class DevolucaoFormulario : FormularioEntity<DevolucaoDto>
    {
        public DevolucaoFormulario(DevolucaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(
                new DevolucaoAbaViewModel(new DevolucaoViewModel(Dto))
                );            
        }
    }
}
