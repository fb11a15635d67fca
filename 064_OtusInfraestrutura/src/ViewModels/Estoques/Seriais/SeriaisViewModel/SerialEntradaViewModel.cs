/*
 * Serial view model for stock entry, checked against the stock DTO passed to
 * SetarEstoqueProdutoEmpresa. A new serial is refused when that stock's Seriais already hold it,
 * ignoring case and diacritics. An added serial reuses the Id of a stock item with the same code,
 * compared case-insensitively. Forms it creates carry the same stock and add a tab listing the
 * serials already registered there.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel
{
    public class SerialEntradaViewModel : SerialViewModelBase, IEstoqueEntrada
    {
        private EstoqueSerialDto _estoqueProdutoEmpresaDto;

        public SerialEntradaViewModel()
            : base(new EstoqueSerialDto())
        {
        }

        public SerialEntradaViewModel(EstoqueSerialDto estoqueSerialDto)
            : base(estoqueSerialDto)
        {
        }

        public override void SetarEstoqueProdutoEmpresa(EstoqueDto estoqueProdutoEmpresaDto)
        {
            // Any stock that is not an EstoqueSerialDto leaves the field null through the as cast.
            _estoqueProdutoEmpresaDto = estoqueProdutoEmpresaDto as EstoqueSerialDto;
        }

        protected override void Adicionar()
        {
            // When no item matches, the new serial gets an empty Id.
            var serial = _estoqueProdutoEmpresaDto.Itens.FirstOrDefault(x => x.Codigo.ToLower().Equals(Serial.ToLower()));
            Seriais.Add(new SerialDto()
            {
                Codigo = Serial,
                Id = serial?.Id ?? string.Empty,
            });
            Serial = string.Empty;
        }

        protected override bool PodeAdicionar()
        {
            return base.PodeAdicionar() && _estoqueProdutoEmpresaDto.Seriais.All(x =>
                !x.Codigo.RemoveDiacritics().ToLower().Equals(Serial.RemoveDiacritics().ToLower()));
        }

        public override IFormulario CriarFormulario()
        {
            var serialEntradaViewModel = new SerialEntradaViewModel(Dto);
            serialEntradaViewModel.SetarEstoqueProdutoEmpresa(_estoqueProdutoEmpresaDto);
            
            var serialFormulario = new SerialFormulario(serialEntradaViewModel);
            serialFormulario.AdicionarProjetarAbas(new SeriaisCadastradosAbaViewModel(new SeriaisCadastradosViewModel(_estoqueProdutoEmpresaDto)));
            return serialFormulario;
        }
    }
}
