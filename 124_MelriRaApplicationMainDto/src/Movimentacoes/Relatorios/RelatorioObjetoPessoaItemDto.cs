/*
 * One report line: a custom-type value, a person's name and phones as text, a number and a
 * warranty date.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class RelatorioObjetoPessoaItemDto
    {
        /// <summary>
        /// Starts as a PersonalizadoDtoNull instance instead of null.
        /// </summary>
        public PersonalizadoDto Personalizado { get; set; } = new PersonalizadoDtoNull();
        public string PessoaNome { get; set; } = string.Empty;
        public string Telefones { get; set; } = string.Empty;
        public long NumeroDavOs { get; set; }
        /// <summary>
        /// An unset warranty date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataGarantia { get; set; } = DateTime.MinValue;
    }

}
