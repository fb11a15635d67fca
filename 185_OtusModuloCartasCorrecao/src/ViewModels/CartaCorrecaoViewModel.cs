/*
 * View model for a correction letter: ProjectedAsViewModel copies nine fields from the wrapped Dto
 * into change-notifying properties, and AtualizarDto writes only Ativo, DataHora, Descricao and
 * MovimentacaoReferencia back before handing off to the base class. Setting Movimentacao fills
 * MovimentacaoReferencia with its Id. Editing Descricao re-announces Valido, which requires the
 * base check plus a description longer than 15 characters.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.CartasCorrecao.ViewModels {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.ViewModels;

    public class CartaCorrecaoViewModel : ViewModelAtivoBase<CartaCorrecaoDto>,
        IViewModelPrincipal {
        public CartaCorrecaoViewModel() {
            
        }

        public CartaCorrecaoViewModel(CartaCorrecaoDto dto) : base(dto) {
            
        }

        public override void ProjectedAsViewModel() {
            Ativo = Dto.Ativo;
            DataHora = Dto.DataHora;
            Descricao = Dto.Descricao;
            Sequencia = Dto.Sequencia;
            MovimentacaoReferencia = Dto.MovimentacaoReferencia;

            Situacao = Dto.Situacao;
            Motivo = Dto.Motivo;
            CodigoStatus = Dto.CodigoStatus;
            Protocolo = Dto.Protocolo;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the argument is not a CartaCorrecaoDto, the method returns without writing
            // anything and without calling the base.
            var cartaCorrecaoDto = dto as CartaCorrecaoDto;
            if (cartaCorrecaoDto == null){ return; }

            cartaCorrecaoDto.Ativo = Ativo;
            cartaCorrecaoDto.DataHora = DataHora;
            cartaCorrecaoDto.Descricao = Descricao;
            // Sequencia, Situacao, Motivo, CodigoStatus and Protocolo are never copied back, so
            // the target keeps its own values for them.
            cartaCorrecaoDto.MovimentacaoReferencia = MovimentacaoReferencia;
            
            base.AtualizarDto(ref cartaCorrecaoDto);
        }

        public DateTime DataHora
        {
            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }
        }

        [Required(ErrorMessage = "O campo 'Descrição' é obrigatorio",
            AllowEmptyStrings = false)]
        public string Descricao {
            get { return GetProperty(() => Descricao); }
            set {
                // The callback raises a change for Valido, so bindings on validity update as the
                // description is typed.
                SetProperty(() => Descricao, value, () => RaisePropertyChanged(() => Valido));                
            }
        }

        public int Sequencia
        {
            get { return GetProperty(() => Sequencia); }
            set { SetProperty(() => Sequencia, value); }
        }

        public string Situacao {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }
        
        public int CodigoStatus {
            get { return GetProperty(() => CodigoStatus); }
            set { SetProperty(() => CodigoStatus, value); }
        }

        public string Motivo {
            get { return GetProperty(() => Motivo); }
            set { SetProperty(() => Motivo, value); }
        }

        public string Protocolo {
            get { return GetProperty(() => Protocolo); }
            set { SetProperty(() => Protocolo, value); }
        }

        /// <summary>
        /// A plain auto-property, so changing it raises no property-changed notification, unlike
        /// the other properties.
        /// </summary>
        public string MovimentacaoReferencia { get; set; }

        public MovimentacaoDto Movimentacao
        {
            get { return GetProperty(() => Movimentacao); }
            set { SetProperty(() => Movimentacao, value, OnSetouMovimentacao); }
        }

        /// <summary>
        /// Runs as the callback given to SetProperty by the Movimentacao setter, so the reference
        /// follows whichever movement is chosen.
        /// </summary>
        private void OnSetouMovimentacao() {
            MovimentacaoReferencia = Movimentacao.Id;
        }

        public override bool Valido {
            // Example: a 15-character description makes this false even if the base is valid, and
            // a 16-character one passes.
            get { return base.Valido && Descricao.Length > 15; }
        }

        public IFormulario CriarFormulario() {
            return new CartaCorrecaoFormulario(Dto);
        }

        public string ToTituloFicha() {
            return "Carta de correção";
        }

        public string ToTituloLista() {
            return "Cartas de correção";
        }
    }
}
