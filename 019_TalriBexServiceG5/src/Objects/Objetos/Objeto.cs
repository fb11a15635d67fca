/*
 * Models an object with type, description, plate or serial and custom fields, with vehicle detail
 * held in a separate ObjetoVeiculo part.
 */
using System;
using System.Collections.Generic;

using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Objetos
{
	public class Objeto
	{
		public int Id { get; set; }

		public bool Ativo { get; set; }
		public DateTime DataInclusao { get; set; }
		public TipoObjeto Tipo { get; set; }
		public string Descricao { get; set; }
		public string PlacaSerial { get; set; }

		public ObjetoVeiculo ObjetoVeiculo { get; set; }
		/// <summary>
		/// Object and id are separate, and nothing checks Tipo, so an Objeto of any TipoObjeto can
		/// carry a vehicle part.
		/// </summary>
		public int ObjetoVeiculoId { get; set; }

		/// <summary>
		/// Exposed as IEnumerable, so callers can read but not add through this type; it starts
		/// null.
		/// </summary>
		public IEnumerable<InformacaoCampoPersonalizado> InformacoesCamposPersonalizados { get; set; }
	}

	public class ObjetoVeiculo
	{
		public int Id { get; set; }

		public bool Ativo { get; set; }
		public string Chassi { get; set; }
		public string Modelo { get; set; }
		public string Marca { get; set; }
		public string Renavam { get; set; }
		/// <summary>
		/// Plain int with no range check.
		/// </summary>
		public int AnoFabricacao { get; set; }
		public string Cor { get; set; }
		public TipoCombustivel TipoCombustivel { get; set;}
	}
}
