/*
 * Edits the card-administrator part of a legal-entity person, centred on a list of networks
 * (RedeViewModel) loaded from the DTO. ProjectedAsViewModel creates Redes and hooks its change
 * event so the Redes property notifies. Valido, AtualizarDto, the add command and Dispose all read
 * that list. Each network gets callbacks to Remover, ReplicarTaxas and the screen's tax-form
 * action, so removal and tax replication are done here for all networks. AtualizarDto writes the
 * networks, serial and establishment code into Juridica.AdministradoraCartao.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class AdministradoraCartaoViewModel : TipoCadastro<AdministradoraCartaoDto, AdministradoraCartaoDtoNull>
    {
        /// <summary>
        /// Supplied by the owner and passed unchanged to every RedeViewModel built in
        /// ObterRedeViewModel.
        /// </summary>
        private readonly Action<TaxaFichaViewModel> _mostrarTaxaFichaViewModel;

        public AdministradoraCartaoViewModel(AdministradoraCartaoDto dto, Action<TaxaFichaViewModel> mostrarTaxaFichaViewModel, bool isEmitente)
            : base(dto)
        {
            _mostrarTaxaFichaViewModel = mostrarTaxaFichaViewModel;
            // The card-administrator option is offered only when the person is not the issuer.
            AdministradorCartaoDisponivel = !isEmitente;
        }

        public bool AdministradorCartaoDisponivel
        {
            get { return GetProperty(() => AdministradorCartaoDisponivel); }
            set { SetProperty(() => AdministradorCartaoDisponivel, value); }
        }

        /// <summary>
        /// Constant false, so VerificarMFe returns Success for every value and the two
        /// required-field checks below never fail.
        /// </summary>
        public static bool PodeEmitirMfe { get { return false; } }

        public static ValidationResult VerificarMFe(object value, ValidationContext context)
        {
            // With PodeEmitirMfe true, a null, empty or whitespace value fails with an empty
            // message, leaving the visible text to the attribute's ErrorMessage.
            return PodeEmitirMfe && string.IsNullOrWhiteSpace(value != null ? value.ToString() : null)
                       ? new ValidationResult(string.Empty)
                       : ValidationResult.Success;
        }

        [CustomValidation(typeof(AdministradoraCartaoViewModel), "VerificarMFe", ErrorMessage = "O campo 'Serial POS' é obrigatório.")]
        public string SerialPos
        {
            get { return GetProperty(() => SerialPos); }
            set { SetProperty(() => SerialPos, value); }
        }

        [CustomValidation(typeof(AdministradoraCartaoViewModel), "VerificarMFe", ErrorMessage = "O campo 'Codigo do estabelecimento' é obrigatório.")]
        public string CodigoEstabelecimento
        {
            get { return GetProperty(() => CodigoEstabelecimento); }
            set { SetProperty(() => CodigoEstabelecimento, value); }
        }

        [Valid(ErrorMessage = "O campo 'Redes' é obrigatório.")]
        public Lista<RedeViewModel> Redes
        {
            get { return GetProperty(() => Redes); }
            set { SetProperty(() => Redes, value); }
        }

        /// <summary>
        /// This property and the three flags below hold input for the next network to add;
        /// Adicionar copies them into a new RedeDto, and they are not written to the DTO directly.
        /// </summary>
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool CarteiraDigital
        {
            get { return GetProperty(() => CarteiraDigital); }
            set { SetProperty(() => CarteiraDigital, value); }
        }

        public bool IsCredito
        {
            get { return GetProperty(() => IsCredito); }
            set { SetProperty(() => IsCredito, value); }
        }

        public bool IsDebito
        {
            get { return GetProperty(() => IsDebito); }
            set { SetProperty(() => IsDebito, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Redes = new Lista<RedeViewModel>();
            // The handler is hooked before the DTO's networks are added, so any change event
            // raised by that load already reaches RedesOnAlterouEvent.
            Redes.AlterouEvent += RedesOnAlterouEvent;
            Redes.Adicionar(
                Dto.Redes.Select(x => ObterRedeViewModel(x, Dto.Redes)));
            Redes.PosicionarNoPrimeiro();
            SerialPos = Dto.SerialPos;
            CodigoEstabelecimento = Dto.CodigoEstabelecimento;
            // Here the base projection runs after this class's own fields, the reverse of the
            // order used elsewhere in these view models.
            base.ProjectedAsViewModel();
        }

        private void RedesOnAlterouEvent(object sender, IEnumerable<RedeViewModel> redeViewModels)
        {
            RaisePropertyChanged(() => Redes);
        }

        public override bool Valido
        {
            // An unselected type is always valid. A selected one needs every network valid, and an
            // empty list passes because All is true on no items.
            get { return !Selecionado ? true : Selecionado && Redes.Itens.All(x => x.Valido); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto == null) return;
            var juridicaDto = pessoaDto.Juridica;
            juridicaDto.AdministradoraCartao = !Selecionado ? new AdministradoraCartaoDtoNull() : new AdministradoraCartaoDto
            {
                Redes = Redes.Itens.Select(x => x.Dto),
                SerialPos = SerialPos,
                CodigoEstabelecimento = CodigoEstabelecimento,
            };
            base.AtualizarDto(ref pessoaDto);
        }

        public ICommand AdicionarCommand
        {
            // A new DelegateCommand is built on every read of the property.
            get { return new DelegateCommand<string>(Adicionar, PodeAdicionar, true); }
        }

        private void Adicionar(string descricao)
        {
            // The comparison ignores case through ToLower, so adding "VISA" when "Visa" exists
            // shows the dialog and adds nothing.
            if (Redes.Existe(x => x.Descricao.ToLower().Equals(descricao.ToLower())))
            {
                DialogoFactory.MostrarDialogoConfirma("Já existe uma rede com essa descrição.");
                return;
            }
            Redes.Adicionar(ObterRedeViewModel(new RedeDto
            {
                Descricao = descricao,
                CarteiraDigital = CarteiraDigital,
                IsCredito = IsCredito,
                IsDebito = IsDebito
            }, Redes.Itens.Select(x => x.Dto)));
            // The description is cleared after a successful add; PodeAdicionar is false for an
            // empty description.
            Descricao = string.Empty;
        }

        private bool PodeAdicionar(string descricao)
        {
            // Needs a non-blank description and at least one of credit or debit; for example "Elo"
            // with both flags off cannot be added.
            return !string.IsNullOrWhiteSpace(descricao) && (IsCredito || IsDebito);
        }

        private void Remover(object redeViewModel)
        {
            // The as cast turns any argument that is not a RedeViewModel into null before it
            // reaches Remover.
            Redes.Remover(redeViewModel as RedeViewModel);
        }

        private RedeViewModel ObterRedeViewModel(RedeDto redeDto, IEnumerable<RedeDto> redes)
        {
            var vm = new RedeViewModel(redeDto, Remover, redes, ReplicarTaxas, _mostrarTaxaFichaViewModel);
            // Projection runs right after construction so the network's bindable properties are
            // filled before it joins the list.
            vm.ProjectedAsViewModel();
            return vm;
        }

        private void ReplicarTaxas(IEnumerable<TaxaDto> taxas)
        {
            // Applies the same taxes to every network in the list, including the one that asked
            // for the replication.
            foreach (var redeViewModel in Redes.Itens)
            {
                redeViewModel.AlterarTaxas(taxas);
            }
        }

        public override void Dispose()
        {
            // The handler is removed before the list is disposed, and the base is disposed last.
            Redes.AlterouEvent -= RedesOnAlterouEvent;
            Redes.Dispose();
            base.Dispose();
        }
    }
}
