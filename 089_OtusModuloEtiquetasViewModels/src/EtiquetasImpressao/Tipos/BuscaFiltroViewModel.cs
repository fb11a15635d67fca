/*
 * Generic label-search filter for any BaseDto type. Its AdicionarItensTemporarios takes PessoaDto
 * records regardless of T and turns each one into a DadoPessoa in the shared temporary list.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Modulo.Etiquetas.ViewModels.Tipos;

    public class BuscaFiltroViewModel<T> : BuscaFiltroViewModelBase where T : BaseDto
    {
        public BuscaFiltroViewModel(string view) : base(view)
        {
        }

        /// <summary>
        /// The selection callback discards the picked item, so choosing in View leaves this view
        /// model unchanged. The shared list is filled only through AdicionarItensTemporarios.
        /// </summary>
        public override ISelecaoCommandParameter SelecaoCommand() =>
            new SelecaoCommandParameter<T>(this.View, p => { }, true);

        public void AdicionarItensTemporarios(System.Collections.Generic.IEnumerable<PessoaDto> lista)
        {
            foreach (var pessoa in lista)
            {
                // The main address's municipality, UF and country fall back to string.Empty when
                // absent. The delivery-address chain, Juridica, telephone and e-mail are
                // dereferenced directly, so each PessoaDto needs them. Each label gets the current
                // NumeroEtiquetasPorItem.
                this.DadosTemporarios.Adicionar(new DadoPessoa(pessoa.Nome, pessoa.TelefonePrincipal.Numero,
                                                               pessoa.EnderecoPrincipal.Logradouro, pessoa.EnderecoPrincipal.Numero, pessoa.EnderecoPrincipal.Bairro, pessoa.EnderecoPrincipal.Cep,
                                                               pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty, pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla ?? string.Empty,
                                                               pessoa.EnderecoPrincipal.Municipio?.UF?.Pais?.Nome ?? string.Empty,
                                                               pessoa.EnderecoEntrega.Logradouro, pessoa.EnderecoEntrega.Numero, pessoa.EnderecoEntrega.Bairro, pessoa.EnderecoEntrega.Cep,
                                                               pessoa.EnderecoEntrega.Municipio.Nome, pessoa.EnderecoEntrega.Municipio.UF.Sigla, pessoa.EnderecoEntrega.Municipio.UF.Pais.Nome,
                                                               pessoa.Juridica.NomeFantasia, pessoa.Juridica.NomeDoResponsavel, pessoa.Juridica.Cnpj, pessoa.Cpf,
                                                               pessoa.EmailPrincipal.Endereco, this.NumeroEtiquetasPorItem, pessoa.Observacao));
            }
        }
    }
}
