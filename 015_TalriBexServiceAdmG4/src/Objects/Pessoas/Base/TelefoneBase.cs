/*
 * Holds phone, mobile, fax and contact name in one shared static instance created by Init and
 * returned by Get, which gives null before Init.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class TelefoneBase : ITelefoneBase
	{
		private static TelefoneBase _telefoneBase;

		public static void Init()
		{
			_telefoneBase = new TelefoneBase();
		}

		public static TelefoneBase Get()
		{
			return _telefoneBase;
		}

		/// <summary>
		/// Each setter is first-write-wins: a field that already holds a non-empty value keeps it,
		/// and the call just returns the instance for chaining. For example, SetarTelefone("A")
		/// followed by SetarTelefone("B") leaves "A".
		/// </summary>
		public TelefoneBase SetarTelefone(string telefone)
		{
			if (Telefone.IsNotNullOrEmpty())
			{
				return this;
			}
			Telefone = telefone;
			return this;
		}

		public TelefoneBase SetarCelular(string celular)
		{
			if (Celular.IsNotNullOrEmpty())
			{
				return this;
			}
			Celular = celular;
			return this;
		}

		public TelefoneBase SetarFax(string fax)
		{
			if (Fax.IsNotNullOrEmpty())
			{
				return this;
			}
			Fax = fax;
			return this;
		}

		public TelefoneBase SetarContato(string contato)
		{
			if (Contato.IsNotNullOrEmpty())
			{
				return this;
			}
			Contato = contato;
			return this;
		}

		public string Telefone { get; private set; }
		public string Celular { get; private set; }
		public string Fax { get; private set; }
		public string Contato { get; private set; }
	}
}
