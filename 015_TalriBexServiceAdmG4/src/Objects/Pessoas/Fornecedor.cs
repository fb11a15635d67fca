/*
 * Supplier record on PessoaBase that adds the last purchase date and a string-keyed dictionary of
 * custom field values.
 */
using System;
using System.Collections.Generic;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
	public class Fornecedor : PessoaBase, IFornecedorBase
	{
		public DateTime Ultima_Compra { get; set; }

		public IDictionary<string, object> InformacoesCamposPersonalizados { get; set; }
	}
}
