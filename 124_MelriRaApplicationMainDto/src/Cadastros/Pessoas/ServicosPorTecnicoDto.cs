/*
 * Groups service movements per technician. ServicosPorTecnicoDto holds a name, a percentage and a
 * sequence of ItemServicosPorTecnicoDto. Each item carries a quantity, a total, a commission
 * percentage and a derived commission value. String and collection fields start empty rather than
 * null, and no null-object subtype is defined here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class ServicosPorTecnicoDto
    {
        private string nome = string.Empty;
        private IEnumerable<ItemServicosPorTecnicoDto> itens = Enumerable.Empty<ItemServicosPorTecnicoDto>();

        [NullGuard(ValidationFlags.NonPublic)]
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        /// <summary>
        /// Not read by ValorComissao, which uses each item's own PercentualComissao.
        /// </summary>
        public decimal Percentual { get; set; }

        [NullGuard(ValidationFlags.NonPublic)]
        public IEnumerable<ItemServicosPorTecnicoDto> Itens
        {
            get { return itens; }
            set { itens = value; }
        }
    }

    public class ItemServicosPorTecnicoDto
    {
        private string tipoMovimentacao = string.Empty;

        [NullGuard(ValidationFlags.NonPublic)]
        public string TipoMovimentacao
        {
            get { return tipoMovimentacao; }
            set { tipoMovimentacao = value; }
        }

        public string Tipo
        {
            // Read-only alias of TipoMovimentacao.
            get { return TipoMovimentacao; }
        }

        public decimal Quantidade { get; set; }

        public DateTime DataUltimaMovimentacao { get; set; } = DateTime.MinValue;

        public decimal Total { get; set; }

        private string descricao = string.Empty;
        private string codigoInterno = string.Empty;
        private string unidadeMedida = string.Empty;

        [NullGuard(ValidationFlags.NonPublic)]
        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public string CodigoInterno
        {
            get { return codigoInterno; }
            set { codigoInterno = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public string UnidadeMedida
        {
            get { return unidadeMedida; }
            set { unidadeMedida = value; }
        }

        public decimal PercentualComissao { get; set; }
        /// <summary>
        /// PercentualComissao is a percentage, divided by 100 in decimal arithmetic. Total 200 with
        /// PercentualComissao 5 gives 200 * 0.05 = 10, and a zero percentage gives zero.
        /// </summary>
        public decimal ValorComissao => Total*(PercentualComissao/100);
        public long Numero { get; set; }
    }
}
