/*
 * Holds a person's address fichas. InstanciarFichas turns each Endereco in Dtos into a ficha
 * through the given factory and adds it in Dtos order.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos
{
    public class EnderecoListaManutencaoDetalhe : ListaDetalheManutencaoBase<Endereco, EnderecoFichaManutencaoDetalhe>
    {
        public EnderecoListaManutencaoDetalhe(IEnumerable<Endereco> dtos) : base(dtos)
        {
        }

        public void InstanciarFichas(Func<Endereco, EnderecoFichaManutencaoDetalhe> instanciar)
        {
            foreach (var dto in Dtos)
            {
                Adicionar(instanciar(dto));
            }
        }
    }
}
