/*
 * Edit view model for one cheque. ProjectedAsViewModel copies DTO fields into bindable properties
 * and builds the Tipo list (received or emitted), and AtualizarDto writes them back, mapping unset
 * dates to and from DateTime.MinValue. A new cheque offers both types; a saved one offers only its
 * stored type. Picking Emitido on a new cheque fills blank emitter fields from the company given
 * to the constructor. The person comes from a list view or a name search, and clearing the name
 * resets Pessoa to a PessoaDtoNull.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Cheques.ViewModels
{
    public class ChequeViewModel : InclusaoChequeViewModel
    {
        #region Campos

        /// <summary>
        /// Only the three-argument constructor sets this. It is read without a null check when
        /// filling emitter fields, and it is passed on to the form.
        /// </summary>
        private readonly Pessoa _empresa;

        #endregion

        #region Construtores

        public ChequeViewModel()
            : base(new ChequeDto())
        {
        }

        public ChequeViewModel(ChequeDto dto)
            : base(dto)
        {
        }

        public ChequeViewModel(ChequeDto dto, Pessoa empresa)
            : base(dto)
        {
            _empresa = empresa;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// A new parameter is built on each read; it opens "PessoaListaView" and calls
        /// SelecionouPessoa with the chosen person.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, true);
            }
        }

        public ICommand PesquisarPessoaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // Searches all person types using the name typed so far, passing SelecionouPessoa for
            // the result and a delegate that runs the given navigation command.
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Todos, SelecionouPessoa, parametro => navegarCommand.Execute(parametro));
        }

        private void SelecionouPessoa(PessoaDto pessoa)
        {
            // The name is set before Pessoa. If the name is empty, its callback sets
            // PessoaDtoNull, and the next line then replaces that with the chosen person.
            NomePessoa = pessoa.Nome;
            Pessoa = pessoa;
        }

        public string NomePessoa
        {
            get
            {
                return GetProperty(() => NomePessoa);
            }
            set
            {
                // The callback runs when the name changes, so a cleared name also clears the
                // linked person.
                SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado);
            }
        }

        private void RemoverPessoaQuandoNomeApagado()
        {
            if (NomePessoa.IsNullOrEmpty())
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        public Lista<TipoCheque> Tipo
        {
            get
            {
                return GetProperty(() => Tipo);
            }
            set
            {
                SetProperty(() => Tipo, value);
            }
        }

        public string SubTituloPessoa
        {
            get
            {
                // This value is computed, so changes are announced by hand elsewhere. With a null
                // Tipo the comparison is false and the text is "Recebido de".
                return Tipo?.ItemSelecionado.Tipo == SituacaoCheque.Emitido ? "Emitido para" : "Recebido de";
            }
        }

        public PessoaDto Pessoa
        {
            get
            {
                return GetProperty(() => Pessoa);
            }
            set
            {
                SetProperty(() => Pessoa, value);
            }
        }

        public DateTime Data
        {
            get
            {
                // Shows the date that matches the current situation; for example, Compensado shows
                // Compensacao. Any situation not listed, including Recebido and Emitido, falls
                // back to Emissao.
                switch (Dto.Situacao)
                {
                    case SituacaoCheque.PreDatado:
                        return Dto.PreDatado;
                    case SituacaoCheque.Compensado:
                        return Dto.Compensacao;
                    case SituacaoCheque.Devolvido:
                        return Dto.Devolucao;
                    case SituacaoCheque.Repassado:
                        return Dto.Repassado;
                    default:
                        return Dto.Emissao;
                }
            }
        }

        public string Situacao
        {
            get
            {
                return Dto.Situacao.RetornarDescricao();
            }
        }

        #endregion

        #region Metodos

        public override void ProjectedAsViewModel()
        {
            Banco = Dto.Banco;
            Agencia = Dto.Agencia;
            Conta = Dto.Conta;
            Numero = Dto.Numero;
            Valor = Dto.Valor;
            // DateTime.MinValue marks an unset date in the DTO: an unset emission date becomes
            // today, and an unset pre-date becomes null.
            Emissao = Dto.Emissao == DateTime.MinValue ? DateTime.Today : Dto.Emissao;
            PreDatado = Dto.PreDatado == DateTime.MinValue ? (DateTime?)null : Dto.PreDatado;
            NomeEmissor = Dto.NomeEmissor;
            DocumentoEmissor = Dto.DocumentoEmissor;
            Observacao = Dto.Observacao;
            NomePessoa = Dto.Pessoa;
            // Overwrites any PessoaDtoNull set by the NomePessoa callback just above, rebuilding
            // the person from the DTO's stored reference, name and document.
            Pessoa = new PessoaDto() {Id = Dto.PessoaReferencia, Nome = Dto.Pessoa, CpfCnpjFormatado = Dto.PessoaCpfCnpj};

            // Runs after the emitter fields are loaded, so the Emitido handler sees the stored
            // values before deciding whether to fill them.
            CriarTipoCheque();

            RaisePropertyChanged(() => SubTituloPessoa);
        }

        private void CriarTipoCheque()
        {
            // When the cheque is projected again, the old list is disposed before it is replaced.
            if (Tipo.IsNotNull())
                Tipo.Dispose();

            Tipo = new Lista<TipoCheque>();

            // Recebido is added first and Emitido last, so the positioning below selects Emitido
            // for emitted cheques. A saved cheque gets a single item, so either position picks it.
            if (Dto.IsTransient())
            {
                Tipo.Adicionar(new TipoCheque(SituacaoCheque.Recebido));
                Tipo.Adicionar(new TipoCheque(SituacaoCheque.Emitido));
            }
            else
            {
                Tipo.Adicionar(Dto.IsChequeEmitido ? new TipoCheque(SituacaoCheque.Emitido) : new TipoCheque(SituacaoCheque.Recebido));
            }

            // Attached before the initial positioning, so a selection made by positioning also
            // reaches this handler.
            Tipo.WhenAlterouItemSelecionado.Subscribe(tipoCheque =>
            {
                RaisePropertyChanged(() => SubTituloPessoa);

                if (tipoCheque.Tipo == SituacaoCheque.Emitido && Dto.IsTransient())
                {
                    PreencherDadosEmpresaNoEmissorCheque();
                }
            });

            if (Dto.IsChequeEmitido)
            {
                Tipo.PosicionarNoUltimo();
            }
            else
            {
                Tipo.PosicionarNoPrimeiro();
            }
        }

        private void PreencherDadosEmpresaNoEmissorCheque()
        {
            // If either emitter field already has text, both are left as they are.
            if (!string.IsNullOrWhiteSpace(NomeEmissor) || !string.IsNullOrWhiteSpace(DocumentoEmissor))
                return;

            NomeEmissor = _empresa.Nome;
            DocumentoEmissor = _empresa.CpfCnpjFormatado;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ChequeDto chequeDto))
                return;

            // Needs a selected Tipo item, which projection sets up through positioning.
            chequeDto.IsChequeEmitido = Tipo.ItemSelecionado.Tipo == SituacaoCheque.Emitido;
            chequeDto.Banco = Banco;
            chequeDto.Agencia = Agencia;
            chequeDto.Conta = Conta;
            chequeDto.Numero = Numero;
            chequeDto.Valor = Valor;
            chequeDto.Emissao = Emissao;
            // Reverses the projection's mapping, so a null pre-date is stored as
            // DateTime.MinValue.
            chequeDto.PreDatado = PreDatado ?? DateTime.MinValue;
            chequeDto.NomeEmissor = NomeEmissor;
            chequeDto.DocumentoEmissor = DocumentoEmissor;
            // Missing name, document or reference values are stored as empty strings instead of
            // null.
            chequeDto.Pessoa = NomePessoa.ToStringEmptyWhenNull();
            chequeDto.PessoaCpfCnpj = Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull();
            chequeDto.PessoaReferencia = Pessoa.Id.ToStringEmptyWhenNull();
            chequeDto.Observacao = Observacao;

            // The base update runs after all cheque fields have been copied onto the cast
            // variable.
            base.AtualizarDto(ref chequeDto);
        }

        public override IFormulario CriarFormulario()
        {
            return new ChequeFormulario(Dto, _empresa);
        }

        public override string ToTituloFicha()
        {
            return "Cheque";
        }

        public override string ToTituloLista()
        {
            return "Cheques";
        }

        public override void Dispose()
        {
            // Tipo is created only during projection, so Dispose expects ProjectedAsViewModel to
            // have run.
            Tipo.Dispose();
            base.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Immutable option for the Tipo list: Codigo is the enum's integer value and Descricao is its
    /// description text.
    /// </summary>
    public struct TipoCheque
    {
        public TipoCheque(SituacaoCheque situacaoCheque)
        {
            Tipo = situacaoCheque;
            Descricao = situacaoCheque.RetornarDescricao();
            Codigo = (int) situacaoCheque;
        }

        public string Descricao { get; }

        public int Codigo { get; }

        public SituacaoCheque Tipo { get; }
    }
}
