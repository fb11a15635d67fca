/*
 * Binds ConjuntoDto items to ConjuntoFichaManutencaoViewModel editors through the shared list
 * base, forwarding the DTO sequence unchanged with no logic of its own.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class ConjuntoListaManutencaoViewModel  : ListaDetalheManutencaoBase<ConjuntoDto, ConjuntoFichaManutencaoViewModel>
    {
        public ConjuntoListaManutencaoViewModel(IEnumerable<ConjuntoDto> dtos) : base(dtos)
        {
        }
    }
}
