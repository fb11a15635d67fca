/*
 * Sets up the view model for an electronic consumer invoice (NFC-e) movement. A constructor that
 * takes a DTO stamps the movement type on it. The form type and main view-model type are both
 * reported back to the base infrastructure. The screen cannot be edited, and its values are
 * flagged as calculated by the system.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalConsumidorEletronica
{
    /// <summary>
    /// Form wrapper that only passes the movement DTO to the generic form base.
    /// </summary>
    public class NotaFiscalConsumidorEletronicaFormulario : FormularioEntity<MovimentacaoBaseDto>
    {
        public NotaFiscalConsumidorEletronicaFormulario(MovimentacaoBaseDto dto)
            : base(dto)
        {
        }
    }

    public class NotaFiscalConsumidorEletronicaViewModel : MovimentacaoViewModel
    {
        #region Comandos
        /// <summary>
        /// Accepts only values that are PessoaDto, registered as a natural person (PessoaFisica),
        /// with the "Pessoa inválida" message centered.
        /// </summary>
        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter { get; } = new ValidateParameterPessoa<PessoaDto>(x => HelperObject.Is<PessoaDto>(x), "Pessoa inválida", TipoPessoaCadastro.PessoaFisica, HorizontalAlignment.Center);

        #endregion

        #region Construtores

        /// <summary>
        /// Builds the view model without a DTO, so no movement type is set.
        /// </summary>
        public NotaFiscalConsumidorEletronicaViewModel()
        {
        }

        public NotaFiscalConsumidorEletronicaViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
            // Replaces the initializer's value with an identical validator.
            ValidatePessoaCommandParameter = new ValidateParameterPessoa<PessoaDto>(x => HelperObject.Is<PessoaDto>(x), "Pessoa inválida", TipoPessoaCadastro.PessoaFisica, HorizontalAlignment.Center);
            // Set here so any DTO passed in is treated as an NFC-e regardless of its previous
            // type.
            Dto.Tipo = TipoMovimentacao.NotaFiscalConsumidorEletronica;
        }

        #endregion

        #region Implementações do Infraestrutura
        /// <summary>
        /// No record screen is opened for updating this movement.
        /// </summary>
        public override string FichaAtualizar => "";

        public override int Modulo => 42;

        public override int DireitoManter => 0;

        /// <summary>
        /// Opens the movement read-only.
        /// </summary>
        public override bool PodeEditar => false;

        public override Type ObterTipoFormulario()
        {
            return typeof(NotaFiscalConsumidorEletronicaFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(NotaFiscalConsumidorEletronicaViewModel);
        }

        /// <summary>
        /// Projection always marks the values as calculated by the system.
        /// </summary>
        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            CalculadoPeloSistema = true;
        }

        /// <summary>
        /// The title is the description of the NFC-e movement type.
        /// </summary>
        public override string ToTituloFicha()
        {
            return TipoMovimentacao.NotaFiscalConsumidorEletronica.RetornarDescricao();
        }
        #endregion
    }
}
