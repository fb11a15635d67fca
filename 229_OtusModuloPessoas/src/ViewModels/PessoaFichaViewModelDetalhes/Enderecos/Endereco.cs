/*
 * Pairs an EnderecoDto with a TipoEndereco for one address entry. The parameterless constructor
 * chains to the main one with a new EnderecoDto and a null TipoEndereco.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos
{
    public class Endereco
    {

        public Endereco() : this(new EnderecoDto(), null)
        {

        }

        public Endereco(EnderecoDto enderecoDto, TipoEndereco tipoEndereco)
        {
            EnderecoDto = enderecoDto;
            TipoEndereco = tipoEndereco;
        }

        public EnderecoDto EnderecoDto { get; protected set; }

        public TipoEndereco TipoEndereco { get; set; }

    }
}
