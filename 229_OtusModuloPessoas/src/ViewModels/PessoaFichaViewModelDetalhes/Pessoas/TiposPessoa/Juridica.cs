/*
 * Builds the tab set for a legal person (type code 2). A single TipoJuridicaViewModel, which also
 * receives the Simples Nacional callback, is shared by the type, document, address, phone and
 * electronic address tabs, while the legal-person tab edits pessoaViewModel.Dto.Juridica directly.
 * Two more tabs depend on the person being an emitter: the pharmacy tab when the system is a
 * pharmacy, and the IMendesViewModel tab when a reseller user is logged in.
 */
using System;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Farmacias;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.IMendes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Juridicas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas.TiposPessoa
{
    public class Juridica : TipoPessoa
    {
        public Juridica(
            PessoaViewModel pessoaViewModel,
            Func<AutorizacaoDto> permitirDocumentoDuplicado,
            Action<string, decimal, string> aplicarPercentualSimplesNacional,
            Action assinarServicoIMendes) : base(pessoaViewModel, "Jurídica", 2)
        {
            // No event handler is attached to this view model, so it needs no field and no Dispose
            // override here.
            var tipoJuridicaViewModel = new TipoJuridicaViewModel(pessoaViewModel.Dto, aplicarPercentualSimplesNacional);
            AdicionarAba(new TipoCadastroAbaViewModel(tipoJuridicaViewModel));
            AdicionarAba(new DocumentoAbaViewModel(new DocumentoJuridicaViewModel(pessoaViewModel, tipoJuridicaViewModel, permitirDocumentoDuplicado)));
            AdicionarAba(new EnderecoAbaViewModel(new EnderecoViewModel(tipoJuridicaViewModel)));
            AdicionarAba(new TelefoneAbaViewModel(new TelefoneJuridicaViewModel(tipoJuridicaViewModel)));
            AdicionarAba(new EnderecoEletronicoAbaViewModel(new EnderecoEletronicoJuridicaViewModel(tipoJuridicaViewModel)));
            AdicionarAba(new JuridicaAbaViewModel(new JuridicaViewModel(pessoaViewModel.Dto.Juridica)));
            // Both flags are read once during construction; later changes do not add or remove the
            // tab.
            if (pessoaViewModel.Dto.Juridica.Emitente.IsEmitente && DadosSistema.IsFarmacia)
            {
                AdicionarAba(new FarmaciaAbaViewModel(new FarmaciaViewModel(pessoaViewModel.Dto.Juridica.Emitente.Farmacia)));
            }
            if (pessoaViewModel.Dto.Juridica.Emitente.IsEmitente && DadosSistema.UsuarioRevendaLogado)
            {
                // Receives the emitter, the subscription callback and the shared type view model.
                AdicionarAba(new IMendesAbaViewModel(new IMendesViewModel(pessoaViewModel.Dto.Juridica.Emitente,assinarServicoIMendes,tipoJuridicaViewModel)));
            }
        }
    }
}
