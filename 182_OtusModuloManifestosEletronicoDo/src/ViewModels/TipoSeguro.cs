/*
 * Abstract base for insurance kinds in the view model. Subclasses supply a code and descriptions,
 * while this class holds the policy number, endorsement number, insurer name and CNPJ as bindable
 * properties. The insurer can be picked from the person list view or found by searching with the
 * typed name. Both paths end in SelecionouSeguradora and apply the same check that the person is
 * an insurer. ObterDto packs the current values, with Codigo and DescricaoLista, into a SeguroDto,
 * and Limpar resets the two numbers.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Commands;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public abstract class TipoSeguro :ViewModelValidationBase
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
        public abstract string DescricaoLista { get; }

        /// <summary>
        /// A new parameter is built on each read. It pairs the person list view with the selection
        /// callback and the insurer check, so a pick from that view is validated the same way as a
        /// search.
        /// </summary>
        public ISelecaoCommandParameter SeguradoraCommandParameter => new SelecaoValidacaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>("PessoaListaView", SelecionouSeguradora, ValidacaoSeguradora);

        /// <summary>
        /// Accepts a person only when Juridica.Seguradora is not of type SeguradoraDtoNull.
        /// Otherwise the message asking for an insurer is used.
        /// </summary>
        private ValidateParameterPessoa<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto> ValidacaoSeguradora => new ValidateParameterPessoa<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>(x => HelperObject.IsNot<MelriRa.Application.Main.Dto.Cadastros.Pessoas.SeguradoraDtoNull>(x.Juridica.Seguradora), "Selecione uma pessoa do tipo 'Seguradora'!", MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Seguradora);

        /// <summary>
        /// Copies only the name and the formatted CNPJ. The policy and endorsement numbers are left
        /// as they are.
        /// </summary>
        private void SelecionouSeguradora(MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto pessoaDto)
        {
            NomeSeguradora = pessoaDto.Nome;
            CnpjSeguradora = pessoaDto.CpfCnpjFormatado;
        }

        public ICommand PesquisarSeguradoraCommand => new DelegateCommand<ICommand>(PesquisarSeguradora);
        private async void PesquisarSeguradora(ICommand navegarCommand)
        {
            // The name already typed becomes the search text. The navigation command from the view
            // is wrapped so the search can run it with its own parameter.
            await PesquisaPessoa.ExecutarAsync(NomeSeguradora, MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Seguradora, SelecionouSeguradora, parametro => navegarCommand.Execute(parametro), true, ValidacaoSeguradora);
        }

        public string NumeroApolice
        {
            get { return GetProperty(() => NumeroApolice); }
            set { SetProperty(() => NumeroApolice, value); }
        }

        public string NumeroAverbacao
        {
            get { return GetProperty(() => NumeroAverbacao); }
            set { SetProperty(() => NumeroAverbacao, value); }
        }

        public string NomeSeguradora
        {
            get { return GetProperty(() => NomeSeguradora); }
            set { SetProperty(() => NomeSeguradora, value); }
        }

        public string CnpjSeguradora
        {
            get { return GetProperty(() => CnpjSeguradora); }
            set { SetProperty(() => CnpjSeguradora, value); }
        }

        public bool FocoNoNumeroApolice
        {
            get { return GetProperty(() => FocoNoNumeroApolice); }
            set { SetProperty(() => FocoNoNumeroApolice, value); }
        }

        /// <summary>
        /// Virtual so subclasses can add fields. DescricaoLista, not Descricao, fills the
        /// description.
        /// </summary>
        public virtual SeguroDto ObterDto()
        {
            return new SeguroDto
            {
                TipoResponsavelSeguro = Codigo, 
                DescricaoResponsavelSeguro = DescricaoLista, 
                NumeroApolice = NumeroApolice, 
                NumeroAverbacao = NumeroAverbacao, 
                NomeSeguradora = NomeSeguradora, 
                CnpjSeguradora = CnpjSeguradora
            };
        }

        public virtual void Limpar()
        {
            NumeroApolice = string.Empty;
            NumeroAverbacao = string.Empty;
            // Toggling gives a different value on every call, so a binding watching it sees a
            // change each time. The insurer fields are kept.
            FocoNoNumeroApolice = !FocoNoNumeroApolice;
        }
    }
}
