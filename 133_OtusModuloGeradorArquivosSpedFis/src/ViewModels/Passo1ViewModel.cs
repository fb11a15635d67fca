/*
 * Holds the reporting period and the selected accountant person that are then written into a
 * GeradorArquivoSpedFiscalDto. ProjectedAsViewModel fills the period with the previous calendar
 * month and loads the accountant from a service. The user can pick the accountant from a list
 * view, by search, or by typing and clearing the name. Contabilista and NomeContabilista update
 * each other through their setter callbacks, with PessoaDtoNull meaning "nothing selected".
 * AtualizarDto then copies the dates, the accountant's Id and a version derived from the start
 * date into the DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo1ViewModel : ViewModelDtoBase<GeradorArquivoSpedFiscalDto>, IViewModelPrincipal
    {
        #region Construtores
        public Passo1ViewModel() { }

        public Passo1ViewModel(GeradorArquivoSpedFiscalDto dto) : base(dto)
        {
            // Only this constructor creates the remove command. It is enabled only while a real
            // person, not the PessoaDtoNull placeholder, is selected.
            RemoverContabilistaCommand = new DelegateCommand(RemoverContabilista, PodeRemoverContabilista);
        }
        #endregion

        #region Comandos
        public ICommand RemoverContabilistaCommand { get; set; }

        private bool PodeRemoverContabilista()
        {
            return Contabilista.IsNotNull() && !Contabilista.Is<PessoaDtoNull>();
        }

        private void RemoverContabilista()
        {
            // Clears the selection with the null-object placeholder rather than null. The
            // Contabilista setter then blanks NomeContabilista.
            Contabilista = new PessoaDtoNull();
        }

        /// <summary>
        /// A new parameter object is built on each read. It opens "PessoaListaView", assigns the
        /// picked person to Contabilista, and applies ValidacaoContabilista to the choice.
        /// </summary>
        public ISelecaoCommandParameter ContabilistaCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoa => Contabilista = pessoa, ValidacaoContabilista);
            }
        }

        /// <summary>
        /// Accepts a person only when its Fisica.Contabilista is not the ContabilistaDtoNull
        /// placeholder. Otherwise the given message is used.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoContabilista
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(x => x.Fisica.Contabilista.IsNot<ContabilistaDtoNull>(),
                    "Selecione uma pessoa do tipo 'Contabilista'!", TipoPessoaCadastro.Contabilista);
            }
        }

        public ICommand PesquisarContabilistaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarContabilista); }
        }

        /// <summary>
        /// Searches with the typed NomeContabilista for the accountant registration type and
        /// assigns the result to Contabilista. The navigation command is executed with the
        /// parameter the search hands back.
        /// </summary>
        private async void PesquisarContabilista(ICommand navegarCommand)
        {

            await PesquisaPessoa.ExecutarAsync(NomeContabilista,
                TipoPessoaCadastro.Contabilista,
                pessoa => Contabilista = pessoa,
                parametro => navegarCommand.Execute(parametro),
                true,
                ValidacaoContabilista);
        }
        #endregion

        #region PROPRIEDADES REGRAS
        /// <summary>
        /// Returns empty whenever no real person is selected, so this Required rule fails. That
        /// covers text typed into NomeContabilista without a pick, because typing leaves
        /// Contabilista as the placeholder.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Contabilista' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string ContabilistaSelecionado
        {
            get
            {
                if (Contabilista.IsNull())
                    return string.Empty;

                if (Contabilista.IsNotNull() && Contabilista.Is<PessoaDtoNull>())
                    return string.Empty;

                return NomeContabilista;
            }
        }
        #endregion

        #region PROPRIEDADES DE SELEÇÃO
        public PessoaDto Contabilista
        {
            get { return GetProperty(() => Contabilista); }
            // Each new value recomputes NomeContabilista, so the shown name always follows the
            // selection.
            set { SetProperty(() => Contabilista, value, () => NomeContabilista = ObterNomeContabilista()); }
        }

        private string ObterNomeContabilista()
        {
            // Null and the PessoaDtoNull placeholder both yield an empty name.
            if (Contabilista.IsNotNull() && Contabilista.IsNot<PessoaDtoNull>())
                return Contabilista.Nome;

            return string.Empty;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Contabilista' é obrigatório.")]
        public string NomeContabilista
        {
            get { return GetProperty(() => NomeContabilista); }
            // Clearing the name drops the selection through RemoverContabilistaQuandoNomeApagado.
            set { SetProperty(() => NomeContabilista, value, RemoverContabilistaQuandoNomeApagado); }
        }

        private void RemoverContabilistaQuandoNomeApagado()
        {
            // The PessoaDtoNull check ends the loop. Setting the placeholder blanks the name, and
            // the callback then finds no real person left to remove.
            if (NomeContabilista.IsNullOrEmpty() && Contabilista.IsNotNull() 
                && Contabilista.IsNot<PessoaDtoNull>())
                Contabilista = new PessoaDtoNull();
        }
        #endregion

        #region PROPRIEDADES
        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            // Unlike DataInicial, DataFinal is also pushed into the DTO immediately on every
            // change.
            set { SetProperty(() => DataFinal, value, () => Dto.DataFinal = DataFinal); }
        }
        #endregion

        #region Métodos
        public override void ProjectedAsViewModel()
        {
            // Both values come from the month before now, so the year rolls back when needed. In
            // January this gives December of the previous year, and the period runs from day 1 to
            // day 31.
            var mesReferencia = DateTime.Now.AddMonths(-1).Month;
            var anoReferencia = DateTime.Now.AddMonths(-1).Year;

            DataInicial = new DateTime(anoReferencia, mesReferencia, 1);
            // DaysInMonth gives the real last day, for example 28 or 29 for February depending on
            // the year.
            DataFinal = new DateTime(anoReferencia, mesReferencia, DateTime.DaysInMonth(anoReferencia, mesReferencia));

            this.CarregarContabilista();
        }

        private void CarregarContabilista()
        {
            DadosSistema.GetService().Canal<IPessoaModuleService>((x) => x.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Contabilista).ContinueWith((task) =>
            {
                // On a service failure the current Contabilista is left unchanged.
                if (task.IsFaulted)
                    return;

                var pessoa = task.Result.FirstOrDefault(y => y.Id.Equals(Dto.ContabilistaReferencia));
                // Prefers the active accountant whose Id matches Dto.ContabilistaReferencia and
                // otherwise falls back to the first one. An empty result list sets Contabilista to
                // null.
                Contabilista = pessoa.IsNull() ? task.Result.FirstOrDefault() : task.Result.FirstOrDefault(y => y.Id.Equals(Dto.ContabilistaReferencia));
            }));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoSintegra = dto as GeradorArquivoSpedFiscalDto;

            // A DTO of another type is ignored, and the base update is skipped as well.
            if (dtoSintegra.IsNull())
                return;

            dtoSintegra.DataInicial = DataInicial;
            dtoSintegra.DataFinal = DataFinal;
            dtoSintegra.ContabilistaReferencia = Contabilista.Id;
            // The file version is chosen from the start date alone.
            dtoSintegra.VersaoSpedFiscal = VersaoSpedFiscalResolver.Determinar(DataInicial);

            base.AtualizarDto(ref dtoSintegra);
        }

        public IFormulario CriarFormulario()
        {
            
            // The form is built with parameters fetched from the module service at creation time.
            return new GeradorAquivoSpedFiscalFormulario(DadosSistema.GetService()
                .Canal<IGeradorArquivoSpedFiscalModuleService, GeradorArquivoSpedFiscalDto>((s) => s.ObterParametrosArquivoSpedFiscalDto()));
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }
        #endregion
    }
}
