/*
 * Extends the list attribute with a decimal amount: the unit is picked from Opcoes while Valor
 * holds the number, and both go out together in an AtributoUnidadeDto.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.MercadosLivres;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos
{
    public class AtributoUnidadeViewModel : AtributoListaViewModel
    {
        public AtributoUnidadeViewModel(string valueId, string titulo, decimal valor, IEnumerable<AtributoOpcaoDto> opcoes, AtributoOpcaoDto selecionado) : base(valueId, titulo, opcoes, selecionado)
        {
            // The base constructor has already loaded the options and applied the selection before
            // Valor is set here.
            Valor = valor;
        }

        public decimal Valor { get => GetProperty(() => Valor); set => SetProperty(() => Valor, value); }

        public override AtributoDto ObterDto() =>
            new AtributoUnidadeDto
            {
                Valor = Valor,
                Titulo = Titulo,
                Opcoes = Opcoes.Itens,
                Id = ValueId,
                OpcaoSelecionada = Selecionado
            };
    }
}
