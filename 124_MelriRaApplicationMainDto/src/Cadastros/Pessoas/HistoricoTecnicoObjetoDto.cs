/*
 * Flat record for one service line holding NomeTecnico, Numero, Emissao, DescricaoServicoPrestado,
 * Quantidade, Preco and Total, with both strings starting empty.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class HistoricoTecnicoObjetoDto
	{
		private string _nomeTecnico = string.Empty;
		public string NomeTecnico
		{
			get => _nomeTecnico;
			set => _nomeTecnico = value;
		}
        public long Numero { get; set; }
        /// <summary>
        /// DateTime.MinValue stands for an unset emission date.
        /// </summary>
        public DateTime Emissao { get; set; } = DateTime.MinValue;
		private string _descricaoServicoPrestado = string.Empty;
		public string DescricaoServicoPrestado
		{
			get => _descricaoServicoPrestado;
			set => _descricaoServicoPrestado = value;
		}
		public decimal Quantidade { get; set; }
		public decimal Preco { get; set; }
		public decimal Total { get; set; }
	}
}
