/*
 * Pairs a phone DTO with its phone type; the parameterless constructor starts with a new empty
 * TelefoneDto and a null type, and both properties stay settable afterwards.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones
{
    public class Telefone
    {
        public Telefone() : this(new TelefoneDto(), null) { }
        public Telefone(TelefoneDto telefoneDto, TipoTelefone tipoTelefone)
        {
            TelefoneDto = telefoneDto;
            TipoTelefone = tipoTelefone;
        }

        public TelefoneDto TelefoneDto { get; set; }
        public TipoTelefone TipoTelefone { get; set; }
    }
}
