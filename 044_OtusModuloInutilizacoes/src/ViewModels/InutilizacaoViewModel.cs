/*
 * Wraps an InutilizacaoDto as a bindable view model for list and record screens. Each property is
 * read and written through the base GetProperty/SetProperty, keyed by a lambda that names it, and
 * several carry DataAnnotations rules. ProjectedAsViewModel loads every DTO field into the
 * properties, and AtualizarDto writes only the user-editable ones back before handing off to the
 * base. The title methods and CriarFormulario supply the list caption, the record caption and the
 * edit form.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Otus.Modulo.Inutilizacoes.ViewModels
{
    public class InutilizacaoViewModel : ViewModelAtivoBase<InutilizacaoDto>, IViewModelPrincipal
    {
        #region [ Construtor ]

        public InutilizacaoViewModel() { }

        /// <summary>
        /// Hands the DTO to the base, which exposes it as Dto, the object that ProjectedAsViewModel
        /// reads and that CriarFormulario and the Update methods use.
        /// </summary>
        public InutilizacaoViewModel(InutilizacaoDto dto) : base(dto) { }

        #endregion

        #region << IViewModelProjecaoDto >>

        public string Situacao
        {
            // The lambda identifies this property to the base's storage, and every property below
            // follows the same get/set pattern.
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        public Int32 Ano
        {
            get { return GetProperty(() => Ano); }
            set { SetProperty(() => Ano, value); }
        }

        /// <summary>
        /// Contains is given 55 and 65, so any other Modelo value fails with this message.
        /// </summary>
        [Contains(55, 65, ErrorMessage = "Valores válidos para o campo 'Modelo' são 55 ou 65.")]
        public Int32 Modelo
        {
            get { return GetProperty(() => Modelo); }
            set { SetProperty(() => Modelo, value); }
        }

        /// <summary>
        /// With AllowEmptyStrings = false, a null, empty or whitespace-only series fails.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Série' é obrigatório.")]
        public String Serie
        {
            get { return GetProperty(() => Serie); }
            set { SetProperty(() => Serie, value); }
        }

        /// <summary>
        /// Range bounds are inclusive, so 1 and 999999999 pass while 0 and 1000000000 fail.
        /// </summary>
        [Range(1, 999999999, ErrorMessage = "O campo 'NumeroInicial' deve ser maior que 1 e menor que 999.999.999")]
        public Int64 NumeroInicial
        {
            get { return GetProperty(() => NumeroInicial); }
            set { SetProperty(() => NumeroInicial, value); }
        }

        /// <summary>
        /// This is checked on its own, with the same inclusive bounds as NumeroInicial.
        /// </summary>
        [Range(1, 999999999, ErrorMessage = "O campo 'NumeroFinal' deve ser maior que 1 e menor que 999.999.999")]
        public Int64 NumeroFinal
        {
            get { return GetProperty(() => NumeroFinal); }
            set { SetProperty(() => NumeroFinal, value); }
        }

        /// <summary>
        /// Length counts characters, so a 14-character text fails and 15 to 255 passes. MinLength
        /// lets null through, so only a non-null text is held to the minimum.
        /// </summary>
        [MinLength(15, ErrorMessage = "O campo 'Justificativa' deve conter no mínimo 15 letras.")]
        [MaxLength(255, ErrorMessage = "O campo 'Justificativa' deve conter no máximo 255 letras.")]
        public String Justificativa
        {
            get { return GetProperty(() => Justificativa); }
            set { SetProperty(() => Justificativa, value); }
        }

        public Int32 CodigoStatus
        {
            get { return GetProperty(() => CodigoStatus); }
            set { SetProperty(() => CodigoStatus, value); }
        }

        public String Motivo
        {
            get { return GetProperty(() => Motivo); }
            set { SetProperty(() => Motivo, value); }
        }

        public String Protocolo
        {
            get { return GetProperty(() => Protocolo); }
            set { SetProperty(() => Protocolo, value); }
        }

        public DateTime DataHora
        {
            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }
        }

        /// <summary>
        /// Copies all twelve DTO fields into the properties so that bindings show the stored
        /// values. It dereferences Dto, so a DTO must be set before it is called.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Situacao = Dto.Situacao;
            Ano = Dto.Ano;
            Modelo = Dto.Modelo;
            Serie = Dto.Serie;
            NumeroInicial = Dto.NumeroInicial;
            NumeroFinal = Dto.NumeroFinal;
            Justificativa = Dto.Justificativa;
            CodigoStatus = Dto.CodigoStatus;
            Motivo = Dto.Motivo;
            Protocolo = Dto.Protocolo;
            DataHora = Dto.DataHora;
        }

        /// <summary>
        /// Writes back only Ativo, Ano, Modelo, Serie, the two numbers and Justificativa. Situacao,
        /// CodigoStatus, Motivo, Protocolo and DataHora keep whatever the target DTO already holds.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var inutilizacaodto = dto as InutilizacaoDto;
            // A target of any other type is left untouched, and the base update is skipped.
            if (inutilizacaodto == null)
                return;
            inutilizacaodto.Ativo = Ativo;
            inutilizacaodto.Ano = Ano;
            inutilizacaodto.Modelo = Modelo;
            inutilizacaodto.Serie = Serie;
            inutilizacaodto.NumeroInicial = NumeroInicial;
            inutilizacaodto.NumeroFinal = NumeroFinal;
            inutilizacaodto.Justificativa = Justificativa;

            // The base update runs only after the fields above are set, with the cast DTO passed
            // by reference.
            base.AtualizarDto(ref inutilizacaodto);
        }

        #endregion

        #region << IViewModelBase >>

        public string ToTituloLista()
        {
            return "Inutilizações";
        }

        public string ToTituloFicha()
        {
            return "Inutilização";
        }

        /// <summary>
        /// The form is built over the wrapped Dto itself, not over the values held in the
        /// properties.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new InutilizacaoFormulario(Dto);
        }

        #endregion

        #region << Actions >>

        /// <summary>
        /// Each Update method pushes one edited property straight into the wrapped Dto, outside
        /// AtualizarDto.
        /// </summary>
        private void UpdateAno()
        {
            Dto.Ano = Ano;
        }

        private void UpdateModelo()
        {
            Dto.Modelo = Modelo;
        }

        private void UpdateSerie()
        {
            Dto.Serie = Serie;
        }

        private void UpdateNumeroInicial()
        {
            Dto.NumeroInicial = NumeroInicial;
        }

        private void UpdateNumeroFinal()
        {
            Dto.NumeroFinal = NumeroFinal;
        }

        private void UpdateJustificativa()
        {
            Dto.Justificativa = Justificativa;
        }

        #endregion
    }
}
