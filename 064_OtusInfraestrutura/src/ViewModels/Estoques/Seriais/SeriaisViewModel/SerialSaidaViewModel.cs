/*
 * Serial view model for stock exits, where serials are picked from the available serials of a
 * stock DTO. SetarEstoqueProdutoEmpresa stores that stock and strips from its Seriais every serial
 * already in this Dto. Selecting through SerialCommandParameter adds the chosen serials and strips
 * them from the stock too, while Remover puts a removed serial back. Each change raises a notice
 * for SerialCommandParameter, whose getter builds a fresh selection command over the current
 * stock.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel
{
    public class SerialSaidaViewModel : SerialViewModelBase, IEstoqueSaida
    {
        public EstoqueSerialDto EstoqueProdutoEmpresaDto { get; protected set; }

        public SerialSaidaViewModel(EstoqueSerialDto estoqueSerialDto)
            : base(estoqueSerialDto)
        {
        }
        public override void SetarEstoqueProdutoEmpresa(EstoqueDto estoqueProdutoEmpresaDto)
        {
            // Other stock types are ignored and leave EstoqueProdutoEmpresaDto as it was.
            if (!estoqueProdutoEmpresaDto.Is<EstoqueSerialDto>())
                return;

            EstoqueProdutoEmpresaDto = estoqueProdutoEmpresaDto as EstoqueSerialDto;
            var seriaisDisponiveis = EstoqueProdutoEmpresaDto.Seriais.ToListEmptyWhenNull();
            // Codes match after removing diacritics and lowering case, so with stock ["A1","B2"]
            // and Dto serials ["a1"], only "B2" stays available.
            foreach (var serial in Dto.Seriais)
            {
                seriaisDisponiveis.RemoveAll(x =>
                    x.Codigo.RemoveDiacritics().ToLower().Equals(serial.Codigo.RemoveDiacritics().ToLower()));
            }


            // This replaces the Seriais of the stock DTO object that the caller passed in.
            EstoqueProdutoEmpresaDto.Seriais = seriaisDisponiveis;
            RaisePropertyChanged(() => SerialCommandParameter);
        }

        [Any]
        public override ObservableCollection<SerialDto> Seriais
        {
            get { return GetProperty(() => Seriais); }
            set { SetProperty(() => Seriais, value); }
        }

        public ISelecaoCommandParameter SerialCommandParameter
        {
            get { return SerialCommand(); }
        }

        private ISelecaoCommandParameter SerialCommand()
        {
            const string name = "SerialListaView";
            void Selecionar(IEnumerable<SerialDto> seriaisSelecionados)
            {
                Seriais.AddRange(seriaisSelecionados);
                Serial = string.Empty;
                RemoverSeriaisAdicionadosDoEstoque();
                RaisePropertyChanged(() => SerialCommandParameter);
            }

            // A null stock makes the lifted comparison false, and so does a Quantidade of zero or
            // less; either way, selection is disabled.
            var podeSelecionar = EstoqueProdutoEmpresaDto?.Quantidade > 0;
            var cmdSerialEntrada = new SelecaoCommandParameter<IEnumerable<SerialDto>>(name, Selecionar, podeSelecionar);
            cmdSerialEntrada.AdicionarParametro("EstoqueSerialDto", EstoqueProdutoEmpresaDto);
            return cmdSerialEntrada;
        }

        private void RemoverSeriaisAdicionadosDoEstoque()
        {
            var seriaisDisponiveis = EstoqueProdutoEmpresaDto.Seriais.Where(x => Seriais.All(i => i.Codigo != x.Codigo));
            EstoqueProdutoEmpresaDto.Seriais = seriaisDisponiveis;
        }

        protected override void Remover(object obj)
        {
            base.Remover(obj);
            var seriaisDisponiveis = EstoqueProdutoEmpresaDto.Seriais.ToListEmptyWhenNull();
            // The removed serial goes back to the available stock list so it can be selected
            // again.
            seriaisDisponiveis.Add(obj as SerialDto);
            EstoqueProdutoEmpresaDto.Seriais = seriaisDisponiveis;
            
            RaisePropertyChanged(() => SerialCommandParameter);
        }

        protected override void Adicionar()
        {
            Seriais.Add(new SerialDto()
            {
                Codigo = Serial
            });
            Serial = string.Empty;
        }

        /// <summary>
        /// Always true, so neither the base checks nor duplicates stop a typed serial.
        /// </summary>
        protected override bool PodeAdicionar()
        {
            return true;
        }

        public override IFormulario CriarFormulario()
        {
            var serialSaidaViewModel = new SerialSaidaViewModel(Dto);
            serialSaidaViewModel.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresaDto);
            return new SerialFormulario(serialSaidaViewModel);
        }
    }
}
