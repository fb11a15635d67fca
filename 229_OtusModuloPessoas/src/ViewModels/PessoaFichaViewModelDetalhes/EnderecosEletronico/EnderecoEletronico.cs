/*
 * Pairs an electronic-address DTO with its type, so that one list entry carries both.
 */
using DevExpress.Xpf.Editors;

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico
{
    public class EnderecoEletronico
    {
        /// <summary>
        /// The parameterless form starts with an empty DTO and no type.
        /// </summary>
        public EnderecoEletronico() : this(new EnderecoEletronicoDto(), null) { }

        public EnderecoEletronico(EnderecoEletronicoDto enderecoEletronicoDto, TiposEnderecoEletronico.TipoEnderecoEletronico tipo)
        {
            EnderecoEletronicoDto = enderecoEletronicoDto;
            Tipo = tipo;
        }

        public EnderecoEletronicoDto EnderecoEletronicoDto { get; set; }

        public TiposEnderecoEletronico.TipoEnderecoEletronico Tipo { get; set; }
    }
}
