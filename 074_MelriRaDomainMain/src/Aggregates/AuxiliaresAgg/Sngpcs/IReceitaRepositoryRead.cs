/*
 * Read contract for Receita with one report query: the items of the definitive medicine-sales
 * balance book, filtered by a search DTO and a company id.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
    public interface IReceitaRepositoryRead : Infrastructure.Data.Core.Interfaces.IRepositoryRead<Receita>
    {

        IEnumerable<BalancoVendaMedicamentoLivroDefinitivoItemDto> ObterItensBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa);
    }
}
