/*
 * Defines the foreign-person type, which builds its set of tabs when it is constructed.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas.TiposPessoa
{
    using System;
    using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
    using Documentos;
    using Documentos.FichaDetalhes;
    using Enderecos;
    using EnderecosEletronico;
    using TiposCadastro;
    using Telefones;

    public class Estrangeiro : TipoPessoa
    {
        public Estrangeiro(PessoaViewModel pessoaViewModel, Func<AutorizacaoDto> permitirDocumentoDuplicado) : base(pessoaViewModel, "Estrangeiro", 3)
        {
            // One TipoCadastroViewModel, built from the person's Dto, is shared by the
            // registration-type, address, phone and electronic-address tabs. The document tab
            // instead works on the PessoaViewModel and the duplicate-document delegate. The tabs
            // are added in the order shown.
            var tipoCadastroViewModel = new TipoCadastroViewModel(pessoaViewModel.Dto);

            AdicionarAba(new TipoCadastroAbaViewModel(tipoCadastroViewModel));
            AdicionarAba(new DocumentoAbaViewModel(new DocumentoEstrangeiroViewModel(pessoaViewModel, permitirDocumentoDuplicado)));
            AdicionarAba(new EnderecoAbaViewModel(new EnderecoViewModel(tipoCadastroViewModel)));
            AdicionarAba(new TelefoneAbaViewModel(new TelefoneViewModel(tipoCadastroViewModel)));
            AdicionarAba(new EnderecoEletronicoAbaViewModel(new EnderecoEletronicoViewModel(tipoCadastroViewModel)));
        }
    }
}
