/*
 * Holds one raw-material line for a printed production schedule: a product reference, description,
 * unit of measure, location and four quantities. All strings start empty, and their setters throw
 * on null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    public class ImpressoProgramacaoEtapaProducaoMateriaPrimaDto
    {
		private string _produtoReferencia = string.Empty;
		public string ProdutoReferencia
		{
			get => _produtoReferencia;
			set => _produtoReferencia = value ?? throw new System.ArgumentNullException(nameof(value));
		}

        private string _descricao = string.Empty;
        public string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new System.ArgumentNullException(nameof(value));
        }

		private string _unidadeMedida = string.Empty;
		public string UnidadeMedida
		{
			get => _unidadeMedida;
			set => _unidadeMedida = value ?? throw new System.ArgumentNullException(nameof(value));
		}

        public decimal Quantidade { get; set; }
        public decimal QuantidadeFalta { get; set; }
        public decimal QuantidadeDisponivel { get; set; }
        /// <summary>
        /// No arithmetic links these four quantities in this class; each is an independent settable
        /// decimal that defaults to zero.
        /// </summary>
        public decimal QuantidadeNecessaria { get; set; }

		private string _localizacao = string.Empty;
		public string Localizacao
		{
			get => _localizacao;
			set => _localizacao = value ?? throw new System.ArgumentNullException(nameof(value));
		}

	}
}
