/*
 * Manages the nozzle list of a pump. ProjectedAsViewModel copies the incoming BicoDto sequence
 * into a Lista. The user picks a nozzle from BicoListaView into Bico; AdicionarBicoCommand appends
 * it and resets the picker, and RemoverBicoCommand drops the item passed to it. AtualizarDto
 * appends the list items to a target List<BicoDto>, and a custom validator marks an empty list as
 * invalid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BicosViewModel : ViewModelDtoBase<IEnumerable<BicoDto>>
    {
        public BicosViewModel(IEnumerable<BicoDto> dto) : base(dto)
        {
            AdicionarBicoCommand = new DelegateCommand(AdicionarBico, PodeAdicionarBico);
            // Removal receives the row as an untyped parameter and has no can-execute check.
            RemoverBicoCommand = new DelegateCommand<object>(RemoverBico);
        }

        #region RemoverBico

        private void RemoverBico(object obj)
        {
            // Parameters that are not a BicoDto are ignored.
            var bico = obj as BicoDto;
            if (bico.IsNull()) return;

            Bicos.Remover(bico);
        }

        #endregion

        #region AdicionarBico

        private void AdicionarBico()
        {
            Bicos.Adicionar(Bico);

            // Resetting to the null object empties BicoInfo and makes PodeAdicionarBico false
            // until another nozzle is picked.
            Bico = new BicoDtoNull();

            // The value is flipped rather than set, so every add changes the property and raises a
            // notification.
            AdicionouBico = !AdicionouBico;
        }

        private bool PodeAdicionarBico()
        {
            // Duplicates are rejected by Id: if a nozzle with Id 5 is already listed, picking Id 5
            // again leaves the command disabled.
            return Bico.IsNotNull() && !Bico.Is<BicoDtoNull>() && Bicos.IsNotNull() &&
                   !Bicos.Existe(x => x.Id.Equals(Bico.Id));
        }

        #endregion

        public SelecaoCommandParameter<BicoDto> BicoCommandParameter => new SelecaoCommandParameter<BicoDto>(
            "BicoListaView",
            bico => Bico = bico, true);

        #region Properties

        public bool AdicionouBico
        {
            get { return GetProperty(() => AdicionouBico); }
            set { SetProperty(() => AdicionouBico, value); }
        }

        public BicoDto Bico
        {
            get { return GetProperty(() => Bico); }
            set { SetProperty(() => Bico, value, () => RaisePropertyChanged(() => BicoInfo)); }
        }

        /// <summary>
        /// For nozzle 3 this yields "Bico nº: 3 - " followed by the product description; it reads
        /// through ProdutoServicoEmpresa.ProdutoServico.
        /// </summary>
        public string BicoInfo => Bico.IsNull() || Bico.Is<BicoDtoNull>()
            ? string.Empty
            : $"Bico nº: {Bico.Numero} - {Bico.ProdutoServicoEmpresa.ProdutoServico.Descricao}";

        /// <summary>
        /// The rule is checked by the static ValidarListaBicos below.
        /// </summary>
        [CustomValidation(typeof(BicosViewModel), nameof(ValidarListaBicos),
            ErrorMessage = "Não existem itens na lista de bicos.")]
        public Lista<BicoDto> Bicos
        {
            get { return GetProperty(() => Bicos); }
            set { SetProperty(() => Bicos, value); }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // Each projection starts from a new Lista.
            Bicos = new Lista<BicoDto>();
            Bicos.Adicionar(Dto);
        }

        public override void AtualizarDto<TDto>(ref TDto dto)
        {
            var bicos = dto as List<BicoDto>;
            if (bicos.IsNull()) return;

            // Appends rather than replaces, so entries already in the target list remain.
            bicos.AddRange(Bicos.Itens);

            base.AtualizarDto(ref bicos);
        }

        public static ValidationResult ValidarListaBicos(object value, ValidationContext context)
        {
            var bicos = value as Lista<BicoDto>;

            // Fails for a null list or one with no items; the failing result carries an empty
            // message.
            return bicos.IsNotNull() && bicos.Itens.Any()
                ? ValidationResult.Success
                : new ValidationResult(string.Empty);
        }

        #region Commands

        public ICommand AdicionarBicoCommand { get; set; }

        public ICommand<object> RemoverBicoCommand { get; set; }

        #endregion
    }
}
