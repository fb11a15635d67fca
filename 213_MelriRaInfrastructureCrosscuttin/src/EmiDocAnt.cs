/*
 * Fluent builder for the issuer of a previous document. Criar starts an empty instance, and each
 * Com method sets one serialized property and returns the same object, so calls can be chained in
 * any order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.DocAnteriores
{
	public class EmiDocAnt
	{
		[XmlElement(ElementName = "CNPJ")]
		public string Cnpj { get; set; }

		[XmlElement(ElementName = "CPF")]
		public string Cpf { get; set; }

		[XmlElement(ElementName = "IE")]
		public string Ie { get; set; }

		[XmlElement(ElementName = "UF")]
		public string Uf { get; set; }

		[XmlElement(ElementName = "xNome")]
		public string Nome { get; set; }

		[XmlElement(ElementName = "idDocAnt")]
		public List<IdDocAnt> IdentificacaoDocumentoAnterior { get; set; }

		public static EmiDocAnt Criar()
		{
			return new EmiDocAnt();
		}

		public EmiDocAnt ComDocumento(string documento)
		{
			// An 11-character document goes to Cpf and any other length goes to Cnpj. A later call
			// with the other length leaves the earlier field as it was. documento must not be null
			// because its Length is read.
			if (documento.Length == 11)
			{
				Cpf = documento;
			}
			else
			{
				Cnpj = documento;
			}

			return this;
		}

		public EmiDocAnt ComIe(string ie)
		{
			Ie = ie.LimparEspacos();

			return this;
		}

		public EmiDocAnt ComUf(string uf)
		{
			Uf = uf;

			return this;
		}

		public EmiDocAnt ComNome(string nome)
		{
			Nome = nome.LimparEspacos();

			return this;
		}

		public EmiDocAnt ComIdentificacaoDocumentoAnterior(IdDocAnt identificacaoDocumentoAnterior)
		{
			// A null argument returns early and leaves any list already set untouched.
			if (identificacaoDocumentoAnterior.IsNull())
			{
				return this;
			}

			// Replaces rather than appends, so repeated calls keep only the last identification.
			IdentificacaoDocumentoAnterior = new List<IdDocAnt>
			{
				identificacaoDocumentoAnterior
			};

			return this;
		}
	}
}
