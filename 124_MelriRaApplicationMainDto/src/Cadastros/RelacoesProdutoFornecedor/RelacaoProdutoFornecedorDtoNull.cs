/*
 * Null-object RelacaoProdutoFornecedorDto: Fornecedor and Itens return a new PessoaDtoNull and a
 * new empty list on each read, ignoring anything assigned through the inherited setters.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor
{
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

    public class RelacaoProdutoFornecedorDtoNull : RelacaoProdutoFornecedorDto
    {
        public override PessoaDto Fornecedor
        {
            get { return new PessoaDtoNull(); }
        }

        public override IEnumerable<ItemRelacaoProdutoFornecedorDto> Itens
        {
            get { return new List<ItemRelacaoProdutoFornecedorDtoNull>(); }
        }
    }
}
