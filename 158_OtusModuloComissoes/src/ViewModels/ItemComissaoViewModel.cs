/*
 * Wraps one commission record as a bindable row for a DevExpress MVVM list. The constructor stores
 * the owner's callback, builds the selection command and copies the record's fields into
 * change-notifying properties. Toggling the command flips Selecionado, whose setter runs the
 * stored callback so the owner can recompute its selected total.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Windows.Input;

namespace Otus.Modulo.Comissoes.ViewModels
{
    public class ItemComissaoViewModel : ViewModelDtoBase<ComissaoDto>
    {
        /// <summary>
        /// Supplied by the owning list; it runs whenever this row's selection actually changes.
        /// </summary>
        private readonly Action _atualizarTotalSelecionado;

        public ItemComissaoViewModel(ComissaoDto dto, Action atualizarTotalSelecionado) : base(dto)
        {
            _atualizarTotalSelecionado = atualizarTotalSelecionado;
            SelecionarCommand = new DelegateCommand(Selecionar);
            Projetar();
        }

        private void Projetar()
        {
            ProjectedAsViewModel();
        }

        /// <summary>
        /// Flips the current selection, so each command execution alternates between selected and
        /// unselected.
        /// </summary>
        private void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        /// <summary>
        /// Plain auto-property, so unlike the other fields it raises no change notification when
        /// assigned.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// This type comes from the Cadastros.Pessoas namespace, not the financial ComissaoDto that
        /// this view model wraps.
        /// </summary>
        public MelriRa.Application.Main.Dto.Cadastros.Pessoas.ComissaoDto TipoComissao
        {
            get { return GetProperty(() => TipoComissao); }
            set { SetProperty(() => TipoComissao, value); }
        }

        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        public decimal BaseCalculo
        {
            get { return GetProperty(() => BaseCalculo); }
            set { SetProperty(() => BaseCalculo, value); }
        }

        public ICommand SelecionarCommand { get; set; }

        public decimal Comissao
        {
            get { return GetProperty(() => Comissao); }
            set { SetProperty(() => Comissao, value); }
        }

        public SituacaoComissao Situacao
        {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        public string DescricaoSituacao
        {
            get { return GetProperty(() => DescricaoSituacao); }
            set { SetProperty(() => DescricaoSituacao, value); }
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            // DevExpress calls the callback only when the new value differs from the stored one,
            // so assigning the same value leaves the total untouched.
            set { SetProperty(() => Selecionado, value, _atualizarTotalSelecionado); }
        }

        public bool AbatimentoComissao
        {
            get { return GetProperty(() => AbatimentoComissao); }
            set { SetProperty(() => AbatimentoComissao, value); }
        }

        public string DocumentoReferencia
        {
            get { return GetProperty(() => DocumentoReferencia); }
            set { SetProperty(() => DocumentoReferencia, value); }
        }

        public string Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value); }
        }

        /// <summary>
        /// Copies the wrapped record into the row; the commission amount comes from Dto.Valor, and
        /// the status text is looked up from the status enum. Dto.Pessoa must be non-null, or
        /// reading its text throws.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Id = Dto.Id;
            TipoComissao = Dto.TipoComissao;
            Pessoa = Dto.Pessoa.NomeDocumentoToText;
            DocumentoReferencia = Dto.DocumentoReferencia;
            Percentual = Dto.Percentual;
            BaseCalculo = Dto.BaseCalculo;
            AbatimentoComissao = Dto.AbatimentoComissao;
            Comissao = Dto.Valor;
            Situacao = Dto.Situacao;
            DescricaoSituacao = HelperEnum.RetornarDescricao(Dto.Situacao);
        }
    }
}
