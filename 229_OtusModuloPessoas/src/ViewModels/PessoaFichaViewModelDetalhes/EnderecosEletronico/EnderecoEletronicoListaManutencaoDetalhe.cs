/*
 * List of electronic-address entries. InstanciarFichas builds one edit form per entry through a
 * factory the caller supplies.
 */
using System;
using System.Collections.Generic;

using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico
{
    public class EnderecoEletronicoListaManutencaoDetalhe : ListaDetalheManutencaoBase<EnderecoEletronico, EnderecoEletronicoFichaManutencaoDetalhe>
    {
        public EnderecoEletronicoListaManutencaoDetalhe(IEnumerable<EnderecoEletronico> dtos) : base(dtos)
        {
        }

        public void InstanciarFichas(Func<EnderecoEletronico, EnderecoEletronicoFichaManutencaoDetalhe> instanciar)
        {
            // Forms are added in the order of Dtos, and the caller's factory decides how each one
            // is configured.
            foreach (var enderecoEletronico in Dtos)
            {
                Adicionar(instanciar(enderecoEletronico));
            }
        }
    }
}
