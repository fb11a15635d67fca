/*
 * Holds the period and accountant for the generated file and copies them into the shared DTO. The
 * accountant can be chosen from a list view, found by typed name, or preloaded from the server as
 * the first active accountant. Setting the accountant rewrites the name field. Clearing the name
 * swaps in a PessoaDtoNull placeholder. ProjectedAsViewModel must run for the default period and
 * the server load to happen.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels {
    public class Passo1ViewModel : ViewModelDtoBase<GeradorArquivoLivroCaixaDigitalProdutorRuralDto>, IViewModelPrincipal {
        
        public Passo1ViewModel() { }

        public Passo1ViewModel(GeradorArquivoLivroCaixaDigitalProdutorRuralDto dto) 
            : base(dto) {
            RemoverContabilistaCommand = new DelegateCommand(RemoverContabilista, PodeRemoverContabilista);
        }

        /// <summary>
        /// Null and the PessoaDtoNull placeholder both count as having no accountant.
        /// </summary>
        private bool PodeRemoverContabilista() {
            return HelperObject.IsNotNull(Contabilista) && !HelperObject.Is<PessoaDtoNull>(Contabilista);
        }

        /// <summary>
        /// Uses the placeholder instead of null, and through the setter this also empties
        /// NomeContabilista.
        /// </summary>
        private void RemoverContabilista() {
            Contabilista = new PessoaDtoNull();
        }

        public ISelecaoCommandParameter ContabilistaCommandParameter {
            get {
                // A new parameter is built on each read. It names the list view, the callback that
                // stores the chosen person, and the accountant check.
                return new SelecaoValidacaoCommandParameter<PessoaDto>(
                    "PessoaListaView",
                    pessoa => { Contabilista = pessoa; },
                    ValidacaoContabilista);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoContabilista {
            get {
                return new ValidateParameterPessoa<PessoaDto>(
                    x => !HelperObject.Is<ContabilistaDtoNull>(x.Fisica.Contabilista),
                    "Selecione uma pessoa do tipo 'Contabilista'!",
                    TipoPessoaCadastro.Contabilista,
                    HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarContabilistaCommand { get { return new DelegateCommand<ICommand>(PesquisarContabilista); } }

        /// <summary>
        /// Searches accountants by the typed name, and the search opens the list view through the
        /// command supplied by the view.
        /// </summary>
        private async void PesquisarContabilista(ICommand navegarCommand) {
            await Infraestrutura.Commands.PesquisaPessoa.ExecutarAsync(
                NomeContabilista,
                TipoPessoaCadastro.Contabilista,
                pessoa => { Contabilista = pessoa; },
                parametro => navegarCommand.Execute(parametro),
                true,
                ValidacaoContabilista);
        }

        private string ObterNomeContabilista() {
            if (HelperObject.IsNull(Contabilista) || HelperObject.Is<PessoaDtoNull>(Contabilista)) {
                return string.Empty;
            }
            return Contabilista.Nome;
        }

        /// <summary>
        /// An emptied name drops a real accountant to the placeholder, and the IsNot check skips
        /// the reset when the placeholder is already set.
        /// </summary>
        private void RemoverContabilistaQuandoNomeApagado() {
            if (HelperString.IsNullOrEmpty(NomeContabilista) &&
                HelperObject.IsNotNull(Contabilista) &&
                HelperObject.IsNot<PessoaDtoNull>(Contabilista)) {
                Contabilista = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Campo de controle para obrigar o usuario a escolher a pessoa pela
        /// pesquisa (popup), garantindo que Contabilista nao fique null.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Contabilista' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string ContabilistaSelecionado
        {
            get
            {
                // Empty whenever no real accountant is set, so its Required rule catches typed
                // text that never matched a record.
                return HelperObject.IsNull(Contabilista)
                    || HelperObject.Is<PessoaDtoNull>(Contabilista)
                    ? string.Empty
                    : NomeContabilista;
            }
        }

        public PessoaDto Contabilista {
            get { return GetProperty(() => Contabilista); }
            // Each change recomputes NomeContabilista, which then runs
            // RemoverContabilistaQuandoNomeApagado. A real accountant gives a non-empty name, so
            // no reset follows.
            set { SetProperty(() => Contabilista, value, () => {
                NomeContabilista = ObterNomeContabilista();
            }); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Contabilista' é obrigatório.")]
        public string NomeContabilista {
            get { return GetProperty(() => NomeContabilista); }
            set { SetProperty(() => NomeContabilista, value, RemoverContabilistaQuandoNomeApagado); }
        }

        public DateTime DataInicial {
            get { return GetProperty(() => DataInicial); }
            // Written straight through to the shared DTO, so the ficha's file name and period see
            // the value without waiting for AtualizarDto.
            set { SetProperty(() => DataInicial, value, () => { Dto.DataInicial = DataInicial; }); }
        }

        public DateTime DataFinal {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value, () => { Dto.DataFinal = DataFinal; }); }
        }

        public override void ProjectedAsViewModel() {
            // Uses the year of the previous month. Running in January of year Y gives 1 January to
            // 31 December of Y-1, and any other month gives the current year.
            var ano = DateTime.Now.AddMonths(-1).Year;
            DataInicial = new DateTime(ano, 1, 1);
            DataFinal = new DateTime(ano, 12, DateTime.DaysInMonth(ano, 12));
            CarregarContabilista();
        }

        private void CarregarContabilista() {
            DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService>(canal =>
                canal.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Contabilista).ContinueWith(task => {
                    if (task.IsFaulted) return;
                    Contabilista = task.Result.FirstOrDefault();
                }));
        }

        public override void AtualizarDto<T>(ref T dto) {
            var dtoReal = dto as GeradorArquivoLivroCaixaDigitalProdutorRuralDto;
            if (HelperObject.IsNull(dtoReal)) return;

            dtoReal.DataInicial = DataInicial;
            dtoReal.DataFinal = DataFinal;
            // Contabilista must be non-null here, because its Id is read directly.
            dtoReal.ContabilistaReferencia = Contabilista.Id;

            base.AtualizarDto(ref dtoReal);
        }

        public string ToTituloLista() {
            return string.Empty;
        }

        public string ToTituloFicha() {
            return "Geração de arquivo LCDPR";
        }

        public ICommand RemoverContabilistaCommand { get; set; }
    }
}
