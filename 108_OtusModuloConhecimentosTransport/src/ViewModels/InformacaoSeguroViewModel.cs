/*
 * View model for the seguro data of a CT-e: holds the Responsaveis choice, NomeSeguradora and
 * Apolice and writes them into an InformacaoSeguroDto. NomeSeguradora is filled either from a
 * person picked in "PessoaListaView" or through PesquisaPessoa searching people of type
 * Seguradora, which can also hand a selection to a navigation command. As an IViewModelPrincipal
 * it supplies its own formulario over the same Dto and fixed list and ficha titles.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class InformacaoSeguroViewModel : ViewModelDtoBase<InformacaoSeguroDto>, IViewModelPrincipal
    {
        #region Construtores

        public InformacaoSeguroViewModel()
        {

        }

        public InformacaoSeguroViewModel(InformacaoSeguroDto dto)
            : base(dto)
        {

        }



        #endregion Construtores



        /// <summary>
        /// Options are pairs of a text and a ResponsavelSeguroCTe value; the selected pair's Value
        /// is what AtualizarDto writes.
        /// </summary>
        public Lista<KeyValuePair<string, ResponsavelSeguroCTe>> Responsaveis { get; set; } = new Lista<KeyValuePair<string, ResponsavelSeguroCTe>>();

        #region Propriedades de comando 

        public ISelecaoCommandParameter SeguradoraCommandParameter
        {
            get
            {
                // Each read creates a new parameter whose callback overwrites NomeSeguradora with
                // the picked person's Nome.
                return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", dto =>
                {
                    NomeSeguradora = dto.Nome;
                }, true);
            }
        }

        #endregion Propriedades de comando 

        #region Propriedades de comando

        /// <summary>
        /// A new DelegateCommand is built on every read; its parameter is the navigation command
        /// passed in from the view.
        /// </summary>
        public ICommand PesquisarSeguradoraCommand => new DelegateCommand<ICommand>((this.PesquisarSeguradora));

        /// <summary>
        /// Declared async void, so the caller cannot await the search or catch its exceptions.
        /// </summary>
        private async void PesquisarSeguradora(ICommand navegarCommand)
        {
            // The search starts from the text already in NomeSeguradora; the first callback
            // replaces it with a found person's Nome, and the second passes a selection to
            // navegarCommand.
            await PesquisaPessoa.ExecutarAsync(this.NomeSeguradora, TipoPessoaCadastro.Seguradora, pessoaDto =>
            {
                NomeSeguradora = pessoaDto.Nome;
            }
            , selecao =>
            {

                navegarCommand.Execute(selecao);
            });
        }

        #endregion Propriedades de Comando

        #region Propriedades

        [Required(ErrorMessage = "O campo 'Seguradora' é obrigatório.", AllowEmptyStrings = false)]
        public string NomeSeguradora
        {
            get { return GetProperty(() => NomeSeguradora); }
            set { SetProperty(() => NomeSeguradora, value); }
        }

        [Required(ErrorMessage = "O campo 'Apólice' é obrigatório.", AllowEmptyStrings = false)]
        public string Apolice
        {
            get { return GetProperty(() => Apolice); }
            set { SetProperty(() => Apolice, value); }
        }

        #endregion Propriedades

        #region Projeção Dto <=> ViewModel      

        /// <summary>
        /// Carrega as opções de responsável pelo seguro e posiciona na primeira.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Responsaveis.Adicionar(HelperEnum.ObterParDeValores<ResponsavelSeguroCTe>());
            Responsaveis.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Atualiza o Dto com os dados da ViewModel. 
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var informacaoSeguroDto = dto as InformacaoSeguroDto;

            // Reads the Value of the selected option, so an option must be selected before this
            // runs.
            informacaoSeguroDto.Responsavel = Responsaveis.ItemSelecionado.Value;
            // A null name or Apolice is stored as an empty string.
            informacaoSeguroDto.NomeSeguradora = NomeSeguradora.ToStringEmptyWhenNull();
            informacaoSeguroDto.Apolice = Apolice.ToStringEmptyWhenNull();

            // The base update runs last, on the already filled DTO.
            base.AtualizarDto(ref informacaoSeguroDto);
        }

        #endregion Projeção Dto <=> ViewModel      

        #region Notificação

        /// <summary>
        /// Criar formulario para gerenciar alterações.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            // The formulario wraps the same Dto this view model projects from.
            return new InformacaoSeguroFormularioViewModel(base.Dto);
        }

        /// <summary>
        /// Proriedade título da lista
        /// </summary>
        public string ToTituloLista()
        {
            return "Informações do seguro";
        }

        /// <summary>
        /// Título da ficha/ lista no caso da ficha não aprensentar um título claro do objeto manipulado
        /// </summary>
        public string ToTituloFicha()
        {
            return "Informação do seguro";
        }

        #endregion Notificação
    }
}
