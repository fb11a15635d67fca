/*
 * Base view model for editing the serial numbers of a stock DTO. Serials are copied into an
 * observable collection on projection and edited through the add, remove and range-generation
 * commands. AtualizarDto then writes them back together with the Id. Adding needs a non-blank
 * serial not yet in the list, ignoring case and diacritics, and a DTO that allows initial stock.
 * Subclasses for registration, entry and exit override these checks and the stock hook.
 */
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using System.Windows.Input;
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class SerialViewModelBase : ViewModelDtoBase<EstoqueSerialDto>, IEstoque
    {
        public SerialViewModelBase()
            : base(new EstoqueSerialDto())
        {
        }

        public SerialViewModelBase(EstoqueSerialDto estoqueSerialDto)
            : base(estoqueSerialDto)
        {
            // Only this constructor creates the commands; the parameterless one leaves them null.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar, true);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
            GerarSeriaisCommand = new DelegateCommand(GerarSeriais, PodeGerarSeriais);
        }

        public string Serial
        {
            get { return GetProperty<string>(() => Serial); }
            set { SetProperty(() => Serial, value); }
        }

        public string Prefixo
        {
            get { return GetProperty<string>(() => Prefixo); }
            set { SetProperty(() => Prefixo, value); }
        }

        public int Tamanho
        {
            get { return GetProperty<int>(() => Tamanho); }
            set { SetProperty(() => Tamanho, value); }
        }

        public int Inicio
        {
            get { return GetProperty<int>(() => Inicio); }
            set { SetProperty(() => Inicio, value); }
        }

        public int Fim
        {
            get { return GetProperty<int>(() => Fim); }
            set { SetProperty(() => Fim, value); }
        }

        private void GerarSeriais()
        {
            var prefixo = Prefixo.ToStringEmptyWhenNull();

            // Each number from Inicio to Fim, both included, becomes a candidate serial. It is
            // added only when PodeAdicionar allows it, and a rejected candidate just clears
            // Serial.
            for (var i = Inicio; i <= Fim; i++)
            {
                // The width given to ToStringLeftZero is Tamanho minus the prefix length: Tamanho
                // 6 with prefix "AB" gives 4.
                var quantidadeDigitosParaCompletar = Tamanho - prefixo.Length;
                var stringInt = i.ToStringLeftZero(quantidadeDigitosParaCompletar);
                Serial = prefixo + stringInt;
                if (PodeAdicionar())
                {
                    Adicionar();
                }
                else
                {
                    Serial = string.Empty;
                }
            }

            // The generation fields are reset afterwards, which keeps PodeGerarSeriais false until
            // new values are entered.
            Prefixo = string.Empty;
            Tamanho = 0;
            Inicio = 0;
            Fim = 0;
        }

        public bool MostrarGeracaoSeriais
        {
            get
            {
                // && binds tighter than ||, so this reads as industry mode and either a
                // registration view model whose DTO allows initial stock or has no Id, or any
                // entry view model.
                return DadosSistema.IsIndustria && (this is SeriaisViewModel.SerialCadastroViewModel &&
                       (Dto.PodeAdicionarEstoqueInicial || string.IsNullOrEmpty(Dto.Id)) ||
                       this is SeriaisViewModel.SerialEntradaViewModel);
            }
        }

        private bool PodeGerarSeriais()
        {
            // All three numbers must be positive and Inicio must be strictly below Fim, so a range
            // always covers at least two numbers.
            return Tamanho > 0 && Inicio > 0 && Fim > 0 && Inicio < Fim;
        }

        public virtual ObservableCollection<SerialDto> Seriais { get; set; }

        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }
        public ICommand GerarSeriaisCommand { get; set; }

        protected virtual void Adicionar()
        {
            Seriais.Add(new SerialDto()
            {
                Codigo = Serial
            });
            Serial = string.Empty;
        }

        protected virtual bool PodeAdicionar()
        {
            // Serial is compared after removing diacritics and lowering case, so "ab1" counts as a
            // duplicate of "AB1".
            return Seriais != null && Dto.PodeAdicionarEstoqueInicial && Seriais.All(x => 
                !x.Codigo.RemoveDiacritics().ToLower().Equals(Serial.RemoveDiacritics().ToLower())) &&
                !string.IsNullOrWhiteSpace(Serial);
        }

        protected virtual void Remover(object obj)
        {
            var serialDto = obj as SerialDto;
            Seriais.Remove(serialDto);
        }

        protected virtual bool PodeRemover(object arg)
        {
            return !arg.IsNull() && Dto.PodeAdicionarEstoqueInicial;
        }

        public virtual void SetarEstoqueProdutoEmpresa(EstoqueDto estoqueProdutoEmpresaDto)
        {
        }

        public virtual IFormulario CriarFormulario()
        {
            return new SerialFormulario(new SerialViewModelBase(Dto));
        }

        public override void ProjectedAsViewModel()
        {
            // The collection is a copy, so the Dto's serials change only when AtualizarDto writes
            // them back.
            Seriais = new ObservableCollection<SerialDto>(Dto.Seriais);
            RaisePropertyChanged(() => Pendencies);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A target that is not an EstoqueSerialDto is left untouched.
            var estoqueSerialDto = dto as EstoqueSerialDto;
            if (estoqueSerialDto.IsNull())
                return;

            estoqueSerialDto.Seriais = Seriais;
            estoqueSerialDto.Id = Dto.Id;
        }

        public string ToTituloFicha()
        {
            // ReSharper disable LocalizableElement
            return "Seriais";
            // ReSharper restore LocalizableElement
        }

        public string ToTituloLista()
        {
            return "Seriais";
        }
    }
}
