/*
 * Lets the user build an editable list of LacreBombaDto items. On projection, the items passed in
 * are copied into Lacres. The add command then appends an item from the typed number and date.
 * AtualizarDto appends the edited list into a list the caller provides. Lacres is checked for
 * being non-empty through the static ValidarListaLacres.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class LacresViewModel : ViewModelDtoBase<IEnumerable<LacreBombaDto>>
    {
        public LacresViewModel(IEnumerable<LacreBombaDto> dto):base(dto)
        {
            AdicionarLacreCommand = new DelegateCommand(AdicionarLacre, PodeAdicionarLacre);
        }

        private bool PodeAdicionarLacre()
        {
            // An unset DateTime equals DateTime.MinValue, so adding stays disabled until there is
            // both a number and a real date.
            return !string.IsNullOrEmpty(NumeroLacre) && DataAplicacao > DateTime.MinValue;
        }

        private void AdicionarLacre()
        {
            Lacres.Adicionar(new LacreBombaDto() { Numero = NumeroLacre, DataAplicacao = DataAplicacao });
            // Only the number is cleared, so the date carries over to the next item.
            NumeroLacre = string.Empty;
            // The flag is flipped instead of set to true, so its value changes, and a change is
            // raised, on every add rather than only the first.
            AdicionouLacre = !AdicionouLacre;
        }


        public bool AdicionouLacre
        {
            get { return GetProperty(()=>AdicionouLacre); }
            set { SetProperty(()=>AdicionouLacre, value); }
        }

        public string NumeroLacre
        {
            get { return GetProperty(() => NumeroLacre); }
            set { SetProperty(() => NumeroLacre, value); }
        }

        public DateTime DataAplicacao
        {
            get { return GetProperty(() => DataAplicacao); }
            set { SetProperty(() => DataAplicacao, value); }
        }

        [CustomValidation(typeof(LacresViewModel), "ValidarListaLacres", ErrorMessage = "Não existem itens na lista de lacres.")]
        public Lista<LacreBombaDto> Lacres
        {
            get { return GetProperty(() => Lacres); }
            set { SetProperty(()=>Lacres,value); }
        }

        public override void ProjectedAsViewModel()
        {
            Lacres = new Lista<LacreBombaDto>();
            Lacres.Adicionar(Dto);
            NumeroLacre = string.Empty;
            DataAplicacao = DateTime.Today;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var lacres = dto as List<LacreBombaDto>;
            if (HelperObject.IsNull(lacres))
                return;

            // The items are added to whatever the caller's list already holds, and nothing is
            // cleared first.
            lacres.AddRange(Lacres.Itens);

            base.AtualizarDto(ref lacres);
        }

        public static ValidationResult ValidarListaLacres(object value, ValidationContext context)
        {
            var lista = value as Lista<LacreBombaDto>;
            // A null list or an empty one fails with an empty message. The attribute on Lacres
            // declares the message text.
            if (!HelperObject.IsNotNull(lista) || !lista.Itens.Any())
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }

        public ICommand AdicionarLacreCommand { get; set; } 
    }
}
