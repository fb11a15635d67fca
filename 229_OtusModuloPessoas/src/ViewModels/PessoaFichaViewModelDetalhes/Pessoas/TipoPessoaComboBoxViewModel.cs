/*
 * Holds the person-type options and applies the chosen one to a PessoaDto.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas
{
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using TiposPessoa;

    public class TipoPessoaComboBoxViewModel : Lista<TipoPessoa>
    {
        /// <summary>
        /// Changes and returns the same DTO. For each of Fisica, Juridica and Estrangeiro it
        /// assigns a new real DTO if the selection is that type, otherwise that part's Null
        /// placeholder, discarding whatever those parts held before.
        /// </summary>
        public PessoaDto Dto(PessoaDto pessoaDto)
        {
            pessoaDto.Fisica = ItemSelecionado.Is<Fisica>() ? new FisicaDto() : new FisicaDtoNull();
            pessoaDto.Juridica = ItemSelecionado.Is<Juridica>() ? new JuridicaDto() : new JuridicaDtoNull();
            pessoaDto.Estrangeiro = ItemSelecionado.Is<Estrangeiro>() ? new EstrangeiroDto() : new EstrangeiroDtoNull();

            return pessoaDto;
        }
    }
}
