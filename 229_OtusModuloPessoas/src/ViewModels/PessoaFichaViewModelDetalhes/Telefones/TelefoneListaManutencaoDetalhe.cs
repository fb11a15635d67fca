/*
 * List of phone entries built over Telefone DTOs; InstanciarFichas calls the caller's factory once
 * per DTO and adds each entry it returns.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones
{
    public class TelefoneListaManutencaoDetalhe : ListaDetalheManutencaoBase<Telefone, TelefoneFichaManutencaoDetalhe>
    {
        public TelefoneListaManutencaoDetalhe(IEnumerable<Telefone> dtos) : base(dtos)
        {
        }

        public void InstanciarFichas(System.Func<Telefone, TelefoneFichaManutencaoDetalhe> instanciar)
		{
            foreach (var dto in Dtos)
                Adicionar(instanciar(dto));
        }
    }
}
