/*
 * Binds one vale presente record to the form. It keeps the buyer (Adquirente), the typed name and
 * the payment sub-view-model in step, and copies values between them and Dto. ProjectedAsViewModel
 * loads the fields from Dto and builds Pagamento. Choosing or clearing a buyer rebuilds Pagamento
 * from Dto. AtualizarDto writes everything back. Each Pagamento instance is subscribed to
 * AlterouParcelaEvent, and that handler is detached when the instance is replaced or the view
 * model is disposed.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ValesPresente.Formularios;

#endregion

namespace Otus.Modulo.ValesPresente.ViewModels
{
    public class ValePresenteViewModel : ViewModelAtivoBase<ValePresenteDto>, IViewModelPrincipal
    {
        public ValePresenteViewModel()
        {
        }

        public ValePresenteViewModel(ValePresenteDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// A new parameter is built on every read. A person picked in "PessoaListaView" is assigned
        /// to Adquirente only if it passes ValidacaoAdquirente.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>(
            "PessoaListaView",
            pessoa => Adquirente = pessoa,
            ValidacaoAdquirente);

        /// <summary>
        /// Both the list selection and the typed search share this rule. It rejects persons whose
        /// ConsumidorReservadoSistema is true and shows the centered message.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoAdquirente
            => new ValidateParameterPessoa<PessoaDto>(
                pessoa => pessoa.ConsumidorReservadoSistema == false,
                "Selecione uma pessoa cadastrada!",
                TipoPessoaCadastro.Cliente,
                HorizontalAlignment.Center);

        public ICommand PesquisarAdquirenteCommand => new DelegateCommand<ICommand>(
                navegarCommand => PesquisarAdquirente(navegarCommand));

        /// <summary>
        /// Searches by the typed AdquirenteNome among clients. Any person it yields goes through
        /// the same validation into Adquirente. The bound navegarCommand is run with whatever
        /// parameter the search hands to the callback.
        /// </summary>
        private async void PesquisarAdquirente(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(
                AdquirenteNome,
                TipoPessoaCadastro.Cliente,
                pessoa => { Adquirente = pessoa; },
                parametro => navegarCommand.Execute(parametro),
                true,
                ValidacaoAdquirente);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Adquirente' é obrigatório.")]
        public string AdquirenteNome
        {
            get { return GetProperty(() => AdquirenteNome); }
            // After a change, the setter runs RemoverAdquirenteQuandoNomeApagado.
            set { SetProperty(() => AdquirenteNome, value, RemoverAdquirenteQuandoNomeApagado); }
        }

        /// <summary>
        /// Clearing the text drops the selected person by replacing it with PessoaDtoNull. The
        /// IsNot check skips the assignment when PessoaDtoNull is already set, which would
        /// otherwise go through OnAdquirenteChanged and rebuild Pagamento again.
        /// </summary>
        private void RemoverAdquirenteQuandoNomeApagado()
        {
            RaisePropertyChanged(() => ClienteInformado);
            if (HelperString.IsNullOrEmpty(AdquirenteNome)
                && HelperObject.IsNotNull(Adquirente)
                && HelperObject.IsNot<PessoaDtoNull>(Adquirente))
            {
                Adquirente = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// This is empty unless a real person is selected, so the Required check fails when text
        /// was typed without a record. For example, AdquirenteNome "abc" with Adquirente as
        /// PessoaDtoNull yields "" and shows this message.
        /// </summary>
        [Required(
            AllowEmptyStrings = false,
            ErrorMessage =
                "Selecione o campo 'Adquirente' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string AdquirenteSelecionado => HelperObject.IsNull(Adquirente) || HelperObject.Is<PessoaDtoNull>(Adquirente)
            ? string.Empty
            : AdquirenteNome;

        /// <summary>
        /// This value derives from AdquirenteNome and has no setter, so both name-related callbacks
        /// raise its change by hand.
        /// </summary>
        public bool ClienteInformado => !string.IsNullOrEmpty(AdquirenteNome);

        public PessoaDto Adquirente
        {
            get { return GetProperty(() => Adquirente); }
            set { SetProperty(() => Adquirente, value, OnAdquirenteChanged); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Valor' deve ser maior que zero.")]
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            // Every change pushes the new total into Pagamento when one exists. Before that,
            // CriarPagamentoViewModel applies Valor itself.
            set { SetProperty(() => Valor, value, () => { Pagamento?.SetarValorTotal(Valor); }); }
        }

        [Valid]
        public PagamentoViewModel Pagamento
        {
            get { return GetProperty(() => Pagamento); }
            set { SetProperty(() => Pagamento, value); }
        }

        /// <summary>
        /// These are plain auto-properties, so changes to them raise no notification.
        /// </summary>
        public string Documento { get; set; }
        public bool IsCancelado { get; set; }
        public bool IsEfetivado { get; set; }

        /// <summary>
        /// Copies only what list rows need. IsCancelado and IsEfetivado are true when Dto holds a
        /// cancellation or effectivation that is not the matching null object.
        /// </summary>
        public override void ProjectedAsListaViewModel()
        {
            Ativo = Dto.Ativo;
            Valor = Dto.Valor;
            Adquirente = Dto.Adquirente;
            Documento = Dto.Documento;
            IsCancelado = HelperObject.IsNot<ValePresenteCancelamentoDtoNull>(Dto.Cancelamento);
            IsEfetivado = HelperObject.IsNot<ValePresenteEfetivacaoDtoNull>(Dto.Efetivacao);
        }

        public override void ProjectedAsViewModel()
        {
            // Assigning Adquirente inside this call may already build Pagamento through
            // OnAdquirenteChanged. The next line rebuilds it regardless, so the form always gets a
            // Pagamento even when Adquirente did not change.
            ProjectedAsListaViewModel();
            CriarPagamentoViewModel();
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }

        private void CriarPagamentoViewModel()
        {
            // The old instance is unsubscribed before being replaced, so it no longer raises into
            // this view model.
            if (HelperObject.IsNotNull(Pagamento))
            {
                Pagamento.AlterouParcelaEvent -= PagamentoOnAlterouParcelaEvent;
            }
            Pagamento = new PagamentoViewModel(Dto, ParcelaOnPropertyChanged);
            Pagamento.ProjectedAsViewModel();
            // Only a new Dto gets its installments created here. For example, Valor 50 sets the
            // total to 50 and creates the installments. A saved Dto keeps the installments loaded
            // by Pagamento's own projection.
            if (Dto.IsTransient() && Valor > 0)
            {
                Pagamento.SetarValorTotal(Valor);
                Pagamento.CriarParcelas(true);
            }
            Pagamento.AlterouParcelaEvent += PagamentoOnAlterouParcelaEvent;
        }

        private void PagamentoOnAlterouParcelaEvent(object sender, EventArgs eventArgs)
        {
            RaisePropertiesChanged(() => Pagamento, () => Valid, () => Pendencies);
            // Refreshes validation, then restores focus after a 100 ms delay.
            DormirAsync(100, o => RecuperarFoco());
        }

        /// <summary>
        /// The order is: this view model's fields first, then Pagamento's data, then the base
        /// class's fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoValePresente = dto as ValePresenteDto;
            dtoValePresente.Valor = Valor;
            dtoValePresente.Adquirente = Adquirente;
            dtoValePresente.Ativo = Ativo;
            dtoValePresente.Documento = Documento;
            Pagamento?.AtualizarDto(ref dtoValePresente);
            base.AtualizarDto(ref dtoValePresente);
        }

        private void ParcelaOnPropertyChanged()
        {
            RaisePropertiesChanged(() => Valid, () => Pendencies);
            DormirAsync(100, o => RecuperarFoco());
        }

        public override void Dispose()
        {
            if (HelperObject.IsNotNull(Pagamento))
            {
                Pagamento.AlterouParcelaEvent -= PagamentoOnAlterouParcelaEvent;
            }
            base.Dispose();
        }

        public IFormulario CriarFormulario()
        {
            PreencherPlanoContaECentroCustoSaidaLocal(Dto);
            return new ValePresenteFormulario(Dto);
        }

        /// <summary>
        /// Only a new Dto receives the local-exit chart account and cost center. A saved record
        /// keeps its own values.
        /// </summary>
        private void PreencherPlanoContaECentroCustoSaidaLocal(ValePresenteDto dto)
        {
            if (!dto.IsTransient())
            {
                return;
            }
            dto.PlanoConta = DadosSistema.ObterPlanoContaSaidaLocal();
            dto.CentroCusto = DadosSistema.ObterCentroCustoSaidaLocal();
        }

        public string ToTituloLista()
        {
            return "Vales presente";
        }

        public string ToTituloFicha()
        {
            return "Vale presente";
        }

        /// <summary>
        /// Dto is updated before Pagamento is rebuilt from it. AdquirenteNome then follows the
        /// selection and is empty for null or PessoaDtoNull.
        /// </summary>
        private void OnAdquirenteChanged()
        {
            Dto.Adquirente = Adquirente;
            CriarPagamentoViewModel();
            AdquirenteNome = HelperObject.IsNull(Adquirente) || HelperObject.Is<PessoaDtoNull>(Adquirente) ? string.Empty : Adquirente.Nome;
            RaisePropertyChanged(() => ClienteInformado);
        }
    }
}
