/*
 * Collects a person's document numbers in one shared static instance through chained setters. Call
 * Init first, because Get returns the stored instance and that is null until Init runs; calling
 * Init again drops earlier values. Every setter is first-write-wins: once its field holds a
 * non-empty value, later calls leave it alone and just return the instance.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class DocumentoBase : IDocumentoBase
	{
		private static DocumentoBase _documentoBase;

		public static void Init()
		{
			_documentoBase = new DocumentoBase();
		}

		public static DocumentoBase Get()
		{
			return _documentoBase;
		}

		/// <summary>
		/// For example, SetarCpf("123") followed by SetarCpf("456") keeps the first value after
		/// RemoverLetras; a null or empty first value can still be replaced.
		/// </summary>
		public DocumentoBase SetarCpf(string cpf)
		{
			if (Cpf.IsNotNullOrEmpty())
			{
				return this;
			}
			Cpf = cpf.RemoverLetras();
			return this;
		}

		public DocumentoBase SetarCnpj(string cnpj)
		{
			if (Cnpj.IsNotNullOrEmpty())
			{
				return this;
			}
			Cnpj = cnpj.RemoverLetras();
			return this;
		}

		public DocumentoBase SetarIe(string ie)
		{
			if (Ie.IsNotNullOrEmpty())
			{
				return this;
			}
			Ie = ie.RemoverLetras();
			return this;
		}

		/// <summary>
		/// UF, issuing-body and Suframa values are stored as given, without the letter stripping
		/// applied to the numeric documents.
		/// </summary>
		public DocumentoBase SetarUfIe(string ufIe)
		{
			if (UfIe.IsNotNullOrEmpty())
			{
				return this;
			}
			UfIe = ufIe;
			return this;
		}

		public DocumentoBase SetarRg(string rg)
		{
			if (Rg.IsNotNullOrEmpty())
			{
				return this;
			}
			Rg = rg.RemoverLetras();
			return this;
		}

		public DocumentoBase SetarDocUf(string docUf)
		{
			if (Doc_Uf.IsNotNullOrEmpty())
			{
				return this;
			}
			Doc_Uf = docUf;
			return this;
		}

		public DocumentoBase SetarDocExpedidor(string docExpedidor)
		{
			if (Doc_Expedidor.IsNotNullOrEmpty())
			{
				return this;
			}
			Doc_Expedidor = docExpedidor;
			return this;
		}

		public DocumentoBase SetarSuframa(string suframa)
		{
			if (Suframa.IsNotNullOrEmpty())
			{
				return this;
			}
			Suframa = suframa;
			return this;
		}

		public string Cpf { get; private set; }
		public string Cnpj { get; private set; }
		public string Ie { get; private set; }
		public string UfIe { get; private set; }
		public string Rg { get; private set; }
		public string Doc_Uf { get; private set; }
		public string Doc_Expedidor { get; private set; }
		public string Suframa { get; private set; }
	}
}
