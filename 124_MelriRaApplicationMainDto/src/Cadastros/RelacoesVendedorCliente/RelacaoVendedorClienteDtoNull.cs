/*
 * Null-object RelacaoVendedorClienteDto: Vendedor gives a new PessoaDtoNull on each read, and
 * Clientes gives Enumerable.Empty, so enumerating it yields zero items whatever was assigned.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente
{
    using System.Collections.Generic;
    using System.Linq;

    public class RelacaoVendedorClienteDtoNull : RelacaoVendedorClienteDto
    {
        public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Vendedor
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(); }
        }

        public override IEnumerable<ItemRelacaoVendedorClienteDto> Clientes
        {
            get { return Enumerable.Empty<ItemRelacaoVendedorClienteDto>(); }
        }
    }
}
