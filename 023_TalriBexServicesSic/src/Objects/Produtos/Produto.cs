/*
 * Maps one product row from the product query and derives a CFOP code and an active flag from its
 * raw columns.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;

namespace TalriBex.ServicesSic.Objects.Produtos
{
	public class Produto
	{
		public int Pro_seqinterna { get; set; }
		public string Pro_codigo { get; set; }
		public string Pro_descricao { get; set; }
		public string Pro_unidade { get; set; }
		public decimal pro_pvenda { get; set; }
		public decimal Pro_cmedio { get; set; }
		public decimal Pro_creal { get; set; }
		public string Pro_clfiscal { get; set; }
		public string Pro_cest { get; set; }
		public string Pro_cfop { get; set; }
		public int Pro_csosn { get; set; }
		public string Pro_situacaotrib { get; set; }
		public decimal Pro_aliquota { get; set; }
		public string Cas_subgrupo { get; set; }
		public string Cas_descricao { get; set; }
		public decimal Pro_saldo { get; set; }
		public string Pro_marca { get; set; }
		public int Pro_ativ { get; set; }
		public decimal Pro_estoquemin { get; set; }
		public decimal Pro_estoquemax { get; set; }

		public int CodigoCfop
		{
			get
			{
				// The part before the first dot gets a 5 in front, e.g. "102.1" gives "5102", then
				// 5102; a null or empty value, or one with no dot, gives 5102. A non-numeric
				// prefix makes Convert.ToInt32 throw.
				var codigoCfop = !string.IsNullOrEmpty(Pro_cfop) && Pro_cfop.Contains(".")
					? Convert.ToInt32($"5{Pro_cfop.Split('.')[0]}")
					: 5102;

				// Builds a new repository on every get and looks for the code in its Dados.
				var registroNaLista = new CFOPValueObjectRepository()
					.Dados
					.Any(x => x.Codigo == codigoCfop);

				// A code not found in that list also falls back to 5102.
				return registroNaLista
					? codigoCfop
					: 5102;
			}
		}

		public bool Ativo
		{
			// Only the value 1 counts as active; 0 or any other value is inactive.
			get { return Pro_ativ == 1;  }
		}

		public override string ToString()
		{
			return $"{Pro_seqinterna} {Pro_descricao} - Qtd.: {Pro_saldo:n}";
		}
	}
}
