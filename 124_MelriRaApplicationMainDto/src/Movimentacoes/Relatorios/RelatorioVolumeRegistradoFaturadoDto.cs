/*
 * Holds one report row for a user and a product, with VolumeRegistrado, VolumeFaturado and
 * VolumeAfericao as decimals and detail items in Itens. Unlike the mobile DTOs, it carries no data
 * contract attributes.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class RelatorioVolumeRegistradoFaturadoDto
    {
        public string NomeUsuario
        {
            get => _nomeUsuario;
            set => _nomeUsuario = value;
        }

        public string DescricaoProduto
        {
            get => _descricaoProduto;
            set => _descricaoProduto = value;
        }

        /// <summary>
        /// The three volumes are independent decimals, and nothing here derives one from another or
        /// from the Itens.
        /// </summary>
        public decimal VolumeRegistrado { get; set; }

        public decimal VolumeFaturado { get; set; }
        
        public decimal VolumeAfericao { get; set; }

        public IEnumerable<ItemVolumeRegistradoFaturadoDto> Itens
        {
            get => _itens;
            set => _itens = value;
        }

        private string _nomeUsuario = string.Empty;
        private string _descricaoProduto = string.Empty;
        /// <summary>
        /// Itens defaults to an empty sequence, so a row with no detail can be enumerated without a
        /// null check.
        /// </summary>
        private IEnumerable<ItemVolumeRegistradoFaturadoDto> _itens = Enumerable.Empty<ItemVolumeRegistradoFaturadoDto>();
    }
}
