/*
 * Presents a ListaDto as a list of EspeciePagamentoVisivel items, keeping only entries of that
 * type. Its add check, PodeAdicionar, accepts every parameter, null included.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class ListaEspeciePagamentoVisivelViewModel : ListaViewModel<EspeciePagamentoVisivel>
    {
        public ListaEspeciePagamentoVisivelViewModel(ListaDto dto) : base(dto) { }

        protected override void Adicionar(EspeciePagamentoVisivel obj)
        {
        }

        protected override bool PodeAdicionar(EspeciePagamentoVisivel obj)
        {
            return true;
        }
    }
}
