/*
 * Runs a cashback transfer between two clients: the user picks an origin and a destination, enters
 * an amount, and the form is then checked and handed to an injected callback. People can be picked
 * through the selection command parameters or the search commands, and both routes end in the same
 * setters. Each person property stays in step with its name text: setting a person writes its
 * name, and clearing the name replaces a real person with PessoaDtoNull. TransferirCashback checks
 * the people, the amount and a permission in that order, invokes the callback, then resets the
 * form.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoCashback.Resources;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    public class TransferenciaCashbackViewModel : ViewModelDtoBase<TransferenciaCashbackDto>
    {
        /// <summary>
        /// Receives the finished DTO and performs the transfer; this class only builds and checks
        /// it.
        /// </summary>
        private readonly Action<TransferenciaCashbackDto> _transferirCashback;

        /// <summary>
        /// Leaves the callback and every command unset.
        /// </summary>
        public TransferenciaCashbackViewModel() { }

        public TransferenciaCashbackViewModel(Action<TransferenciaCashbackDto> transferirCashback)
            : base(null)
        {
            _transferirCashback = transferirCashback;
            ExecutarCommand = new DelegateCommand(TransferirCashback);
            // Origin picks go through SelecionouPessoaOrigem so the balance text and Valor also
            // update; destination picks only set the person.
            PessoaOrigemCommandParameter = new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoaOrigem, ValidacaoPessoa);
            PessoaDestinoCommandParameter = new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoaDto => PessoaDestino = pessoaDto, ValidacaoPessoa);
        }

        #region Validaçao de qual tipo de pessoa poderá selecionar no pesquisar

        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Built again on each read. It accepts a person whose Cliente passes
                // IsExactlyObject, or the reserved system consumer, and TransferirCashback rejects
                // that consumer later.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Cliente.IsExactlyObject() || pessoaDto.ConsumidorReservadoSistema,
                    Resources.Messages.CadastroTipoCliente, TipoPessoaCadastro.Cliente, HorizontalAlignment.Center);
            }
        }

        #endregion

        #region Pessoa origem

        /// <summary>
        /// Prefills Valor with the whole balance, so a balance of 150 gives Valor 150 and the
        /// balance shown in the label.
        /// </summary>
        private void SelecionouPessoaOrigem(PessoaDto pessoaDto)
        {
            PessoaOrigem = pessoaDto;
            TotalCashbackPessoaOrigem = string.Format("Total de cashback: {0}", PessoaOrigem.Cliente.TotalCashback.FormatarCampoValor());
            Valor = PessoaOrigem.Cliente.TotalCashback;
        }

        public PessoaDto PessoaOrigem
        {
            get { return GetProperty(() => PessoaOrigem); }
            set
            {
                // The callback writes the name via ObterNome, so null or PessoaDtoNull leaves the
                // name text empty.
                SetProperty(() => PessoaOrigem, value,
                    () => NomePessoaOrigem = ObterNome(PessoaOrigem));
            }
        }

        public string NomePessoaOrigem
        {
            get { return GetProperty(() => NomePessoaOrigem); }
            set
            {
                SetProperty(() => NomePessoaOrigem, value,
                  () =>
                  {
                      // Clearing the name text swaps a real person for PessoaDtoNull. The type
                      // check stops a loop, because the later empty name equals the current one
                      // and raises no change.
                      if (NomePessoaOrigem.IsNullOrEmpty() && PessoaOrigem.IsNotNull() && PessoaOrigem.IsNot<PessoaDtoNull>())
                      {
                          PessoaOrigem = new PessoaDtoNull();
                      }
                  });
            }
        }

        #endregion

        #region Pessoa destino

        public PessoaDto PessoaDestino
        {
            get { return GetProperty(() => PessoaDestino); }
            set
            {
                // Same name sync as the origin.
                SetProperty(() => PessoaDestino, value, () => NomePessoaDestino = ObterNome(PessoaDestino));
            }
        }

        public string NomePessoaDestino
        {
            get { return GetProperty(() => NomePessoaDestino); }
            set
            {
                SetProperty(() => NomePessoaDestino, value, () =>
                {
                    // Same rule as the origin name: empty text with a real person selected swaps
                    // in PessoaDtoNull.
                    if (NomePessoaDestino.IsNullOrEmpty() && PessoaDestino.IsNotNull() && PessoaDestino.IsNot<PessoaDtoNull>())
                    {
                        PessoaDestino = new PessoaDtoNull();
                    }
                });
            }
        }

        /// <summary>
        /// Returns an empty string for null and for the PessoaDtoNull placeholder, and the name
        /// otherwise.
        /// </summary>
        private static string ObterNome(PessoaDto pessoa)
        {
            if (pessoa.IsNotNull() && pessoa.IsNot<PessoaDtoNull>())
            {
                return pessoa.Nome;
            }
            return string.Empty;
        }

        public string TotalCashbackPessoaOrigem
        {
            get { return GetProperty<string>(() => TotalCashbackPessoaOrigem); }
            set { SetProperty(() => TotalCashbackPessoaOrigem, value); }
        }

        #endregion

        #region Focos

        /// <summary>
        /// TransferirCashback checks the range itself as well, with 0 &lt; Valor ≤ the origin's
        /// balance.
        /// </summary>
        [NaoPermitirValorMenorIgualZero]
        public decimal Valor
        {
            get { return GetProperty<decimal>(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// LimparPropriedades flips this value instead of setting it, so each reset raises a change
        /// the view can react to.
        /// </summary>
        public bool FocoNaPessoaOrigem
        {
            get { return GetProperty(() => FocoNaPessoaOrigem); }
            set { SetProperty(() => FocoNaPessoaOrigem, value); }
        }

        #endregion

        #region Commands

        public ISelecaoCommandParameter PessoaOrigemCommandParameter { get; set; }

        /// <summary>
        /// Each read creates a new DelegateCommand.
        /// </summary>
        public ICommand PesquisarPessoaOrigemCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarPessoaOrigem);
            }
        }

        /// <summary>
        /// Uses the typed origin name as the search text, limits it to clients, and routes a match
        /// through SelecionouPessoaOrigem; navigation runs the command the view passes in.
        /// </summary>
        private async void PesquisarPessoaOrigem(ICommand navegarCommand)
        {
            await Infraestrutura.Commands.PesquisaPessoa.ExecutarAsync(
                NomePessoaOrigem, TipoPessoaCadastro.Cliente, SelecionouPessoaOrigem, parametro => navegarCommand.Execute(parametro), true, ValidacaoPessoa);
        }

        public ISelecaoCommandParameter PessoaDestinoCommandParameter { get; set; }

        public ICommand PesquisarPessoaDestinoCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarPessoaDestino);
            }
        }

        private async void PesquisarPessoaDestino(ICommand navegarCommand)
        {
            // The destination search mirrors the origin search but only assigns PessoaDestino.
            await Infraestrutura.Commands.PesquisaPessoa.ExecutarAsync(
                NomePessoaDestino, TipoPessoaCadastro.Cliente, pessoaDto => PessoaDestino = pessoaDto, parametro => navegarCommand.Execute(parametro),
                true, validadorPessoaComboEditMetroWithButton: ValidacaoPessoa);
        }

        public ICommand ExecutarCommand { get; set; }

        private void TransferirCashback()
        {
            // Rejects null, the PessoaDtoNull placeholder and the reserved system consumer,
            // showing a message and keeping the form as it is.
            if (PessoaOrigem.IsNull() || PessoaOrigem.IsExactlyObject<PessoaDtoNull>() || PessoaOrigem.ConsumidorReservadoSistema)
            {
                DialogoFactory.MostrarDialogoConfirma("Pessoa de origem deve ser indicada", false);
                return;
            }
            if (PessoaDestino.IsNull() || PessoaDestino.IsExactlyObject<PessoaDtoNull>() || PessoaDestino.ConsumidorReservadoSistema)
            {
                DialogoFactory.MostrarDialogoConfirma("Pessoa de destino deve ser indicada", false);
                return;
            }
            // With a balance of 100, amounts of 0 or 120 are refused, and 100 passes.
            if (Valor <= 0m || Valor > PessoaOrigem.Cliente.TotalCashback)
            {
                DialogoFactory.MostrarDialogoConfirma("Valor inválido", false);
                return;
            }


            // A null result stops here with no message from this method, and the form keeps its
            // values.
            if (Infraestrutura.Models.DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.GestaoCashback, PermitirTransferirCashback>().IsNull())
                return;

            _transferirCashback.Invoke(new TransferenciaCashbackDto
                {
                    PessoaOrigemReferencia = PessoaOrigem,
                    PessoaDestinoReferencia = PessoaDestino,
                    Valor = Valor
                });

            // Runs only after the callback returns, so if the callback throws, the form keeps its
            // entries.
            LimparPropriedades();
        }

        private void LimparPropriedades()
        {
            // Setting null clears the name through the property callback; with a null person, the
            // name callback does not create a PessoaDtoNull.
            PessoaOrigem = null;
            PessoaDestino = null;
            // Reset to a fixed text because there is no origin to format a balance from.
            TotalCashbackPessoaOrigem = "Total de cashback: R$ 0,00";
            Valor = 0;
            FocoNaPessoaOrigem = !FocoNaPessoaOrigem;
        }

        #endregion
        /// <summary>
        /// Always valid with no pendencies, since all checking happens in TransferirCashback.
        /// </summary>
        public override bool Valido { get { return true; } }

        public override string[] Pendencies { get { return new string[] { }; } }

        public override void ProjectedAsViewModel()
        {
            // Starts the balance label with the same zero text that LimparPropriedades restores.
            TotalCashbackPessoaOrigem = "Total de cashback: R$ 0,00";
        }
    }
}
