/*
 * Edits one industry quote (orçamento) as a view model over an OrcamentoIndustriaDto:
 * ProjectedAsViewModel copies the DTO into bindable properties and AtualizarDto copies them back.
 * Validity date and day count are kept in step with each other from the emission date. The
 * supplier person is chosen by name search or list navigation, and it is tied to the typed name
 * both ways: setting Pessoa fills PessoaNome, and clearing PessoaNome replaces Pessoa with a
 * PessoaDtoNull placeholder. PessoaSelecionada is the validated field that fails when the text
 * does not match a real record.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Application.Main.Dto.Index;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels {

    public class OrcamentoIndustriaViewModel : ViewModelDtoBase<OrcamentoIndustriaDto>, IViewModelPrincipal {

        #region Construtor

        public OrcamentoIndustriaViewModel() { }

        public OrcamentoIndustriaViewModel(OrcamentoIndustriaDto dto) : base(dto) { }

        #endregion Construtor

        #region Pessoa

        /// <summary>
        /// A new parameter is built on every read; it opens "PessoaListaView", and the chosen
        /// PessoaDto is assigned to Pessoa, which also refreshes PessoaNome.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter {
            get {
                return new SelecaoCommandParameter<PessoaDto>(
                    "PessoaListaView",
                    pessoaDto => {
                        Pessoa = pessoaDto;
                    },
                    true);
            }
        }

        public ICommand PesquisarPessoaCommand {
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        /// <summary>
        /// Searches suppliers by the current PessoaNome text. A result from the search is assigned
        /// through the first callback; when the search hands back a navigation parameter instead,
        /// the command supplied by the view is executed with it.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand) {
            await PesquisaPessoa.ExecutarAsync(
                PessoaNome,
                TipoPessoaCadastro.Fornecedor,
                pessoaDto => {
                    Pessoa = pessoaDto;
                },
                parametro => {
                    navegarCommand.Execute(parametro);
                },
                removerTipoPessoaCondicaoPgto: true);
        }

        /// <summary>
        /// The IsNot check stops repeat work: assigning PessoaDtoNull sets PessoaNome to empty
        /// again, and this guard then does nothing.
        /// </summary>
        private void RemoverPessoaQuandoNomeApagado() {
            if (HelperString.IsNullOrEmpty(PessoaNome) && Pessoa != null && HelperObject.IsNot<PessoaDtoNull>(Pessoa)) {
                Pessoa = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Empty whenever Pessoa is null or the placeholder, so a typed name that was never
        /// resolved to a record fails this Required rule even though PessoaNome itself is filled.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Pessoa' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string PessoaSelecionada {
            get { return (HelperObject.IsNull(Pessoa) || HelperObject.Is<PessoaDtoNull>(Pessoa)) ? string.Empty : PessoaNome; }
        }

        private string ObterPessoaNome() {
            return (Pessoa == null || HelperObject.Is<PessoaDtoNull>(Pessoa)) ? string.Empty : Pessoa.Nome;
        }

        #endregion Pessoa

        #region Propriedades

        public long Numero {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public DateTime DataEmissao {
            get { return GetProperty(() => DataEmissao); }
            set { SetProperty(() => DataEmissao, value); }
        }

        /// <summary>
        /// The two dates are compared without time of day. Example: emission 10 Jan, validity 15
        /// Jan gives DiasPrazo 5, whose own callback sets validity back to emission plus 5 days.
        /// </summary>
        public DateTime DataValidade {
            get { return GetProperty(() => DataValidade); }
            set {
                SetProperty(() => DataValidade,
                    value,
                    () => {
                        DiasPrazo = (DataValidade.Date - DataEmissao.Date).Days;
                    });
            }
        }

        /// <summary>
        /// Setting days moves the validity date; changing DataEmissao later recalculates neither
        /// value.
        /// </summary>
        public int DiasPrazo {
            get { return GetProperty(() => DiasPrazo); }
            set {
                SetProperty(() => DiasPrazo,
                    value,
                    () => {
                        DataValidade = DataEmissao.AddDays(DiasPrazo);
                    });
            }
        }

        /// <summary>
        /// The callback puts the record's name, or empty for null or the placeholder, into
        /// PessoaNome.
        /// </summary>
        public PessoaDto Pessoa {
            get { return GetProperty(() => Pessoa); }
            set {
                SetProperty(() => Pessoa,
                    value,
                    () => {
                        PessoaNome = ObterPessoaNome();
                    });
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Pessoa' é obrigatório.")]
        public string PessoaNome {
            get { return GetProperty(() => PessoaNome); }
            set {
                SetProperty(() => PessoaNome,
                    value,
                    () => {
                        RemoverPessoaQuandoNomeApagado();
                    }
                );
            }
        }

        public string Observacao {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        #endregion Propriedades

        #region Projeções Entre Dto e ViewModel

        /// <summary>
        /// DataEmissao is set before DataValidade so that the DiasPrazo derived from the validity
        /// date uses the loaded emission date. Pessoa comes last; its setter fills PessoaNome.
        /// </summary>
        public override void ProjectedAsViewModel() {
            Numero = Dto.Numero;
            DataEmissao = Dto.DataHoraEmissao;
            DataValidade = Dto.DataHoraValidade;
            Observacao = Dto.Observacao;
            Pessoa = Dto.Pessoa;
        }

        /// <summary>
        /// Returns without changes when dto is not an OrcamentoIndustriaDto. DiasPrazo and
        /// PessoaNome are not written, since both are derived from other fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto) {
            var modelDto = dto as OrcamentoIndustriaDto;
            if (HelperObject.IsNull(modelDto)) { return; }

            modelDto.Numero = Numero;
            modelDto.DataHoraEmissao = DataEmissao;
            modelDto.DataHoraValidade = DataValidade;
            modelDto.Pessoa = Pessoa;
            modelDto.Observacao = Observacao;

            base.AtualizarDto(ref dto);
        }

        #endregion Projeções Entre Dto e ViewModel



        #region IViewModelDtoBase

        /// <summary>
        /// The form is built over the DTO this view model wraps.
        /// </summary>
        public IFormulario CriarFormulario() { return new OrcamentoIndustriaFormulario(Dto); }

        #endregion IViewModelDtoBase

        public string ToTituloLista() { return "Orçamentos"; }

        public string ToTituloFicha() { return "Orçamento"; }
    }
}
