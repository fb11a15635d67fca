/*
 * Builds the tab set for a natural person (type code 1) and relays changes of the client flag. One
 * TipoFisicaViewModel over the person DTO is created first and handed to the document, address,
 * phone, electronic address and natural-person view models, so all those tabs share it. Its
 * AlterouTipoClienteEvent is forwarded as the base AlterouTipoPessoaEvent, and Dispose
 * unsubscribes before the base clears the tabs.
 */
using System;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Fisicas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas.TiposPessoa
{
    public class Fisica : TipoPessoa
    {
        /// <summary>
        /// Kept in a field so Dispose can remove the handler attached in the constructor.
        /// </summary>
        private readonly TipoFisicaViewModel _tipoFisicaViewModel;

        public Fisica(
            PessoaViewModel pessoaViewModel, 
            Func<AutorizacaoDto> permitirDocumentoDuplicado) : base(pessoaViewModel, "Física", 1)
        {
            _tipoFisicaViewModel = new TipoFisicaViewModel(pessoaViewModel.Dto);
            // Abas returns tabs in the order they are added here, with the registration-type tab
            // first.
            AdicionarAba(new TipoCadastroAbaViewModel(_tipoFisicaViewModel));
            AdicionarAba(new DocumentoAbaViewModel(new DocumentoFisicaViewModel(pessoaViewModel, _tipoFisicaViewModel, permitirDocumentoDuplicado)));
            AdicionarAba(new EnderecoAbaViewModel(new EnderecoViewModel(_tipoFisicaViewModel)));
            AdicionarAba(new TelefoneAbaViewModel(new TelefoneViewModel(_tipoFisicaViewModel)));
            AdicionarAba(new EnderecoEletronicoAbaViewModel(new EnderecoEletronicoFisicaViewModel(_tipoFisicaViewModel)));
            AdicionarAba(new FisicaAbaViewModel(new FisicaViewModel(_tipoFisicaViewModel)));
            _tipoFisicaViewModel.AlterouTipoClienteEvent += TipoFisicaViewModelOnAlterouTipoClienteEvent;
        }

        /// <summary>
        /// Passes the client flag on unchanged, with this TipoPessoa as sender.
        /// </summary>
        private void TipoFisicaViewModelOnAlterouTipoClienteEvent(object sender, bool isCliente)
        {
            OnAlterouTipoPessoaEvent(isCliente);
        }

        public override void Dispose()
        {
            _tipoFisicaViewModel.AlterouTipoClienteEvent -= TipoFisicaViewModelOnAlterouTipoClienteEvent;
            base.Dispose();
        }
    }
}
