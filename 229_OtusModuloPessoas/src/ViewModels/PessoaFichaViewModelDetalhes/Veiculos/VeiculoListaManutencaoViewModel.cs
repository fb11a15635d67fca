/*
 * Binds VeiculoDto items to VeiculoFichaManutencaoViewModel editors through the shared list base;
 * the constructor forwards the DTO sequence unchanged.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class VeiculoListaManutencaoViewModel  : ListaDetalheManutencaoBase<VeiculoDto, VeiculoFichaManutencaoViewModel>
    {
        public VeiculoListaManutencaoViewModel(IEnumerable<VeiculoDto> dtos): base(dtos) { }
    }
}
