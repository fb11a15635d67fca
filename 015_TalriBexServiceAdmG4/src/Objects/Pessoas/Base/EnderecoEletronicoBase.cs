/*
 * Holds e-mail, billing e-mail and website in one shared static instance created by Init and
 * returned by Get, which gives null before Init. The setters chain and are first-write-wins: a
 * field that already has a non-empty value ignores later calls, so running Init again is the way
 * to start over.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class EnderecoEletronicoBase : IEnderecoEletronicoBase
	{
		private static EnderecoEletronicoBase _enderecoEletronicoBase;

		public static void Init()
		{
			_enderecoEletronicoBase = new EnderecoEletronicoBase();
		}

		public static EnderecoEletronicoBase Get()
		{
			return _enderecoEletronicoBase;
		}

		public EnderecoEletronicoBase SetarEmail(string email)
		{
			if (Email.IsNotNullOrEmpty())
			{
				return this;
			}
			Email = email;
			return this;
		}

		public EnderecoEletronicoBase SetarEmailBoleto(string emailBoleto)
		{
			if (Email_Boleto.IsNotNullOrEmpty())
			{
				return this;
			}
			Email_Boleto = emailBoleto;
			return this;
		}

		public EnderecoEletronicoBase SetarHttp(string http)
		{
			if (Http.IsNotNullOrEmpty())
			{
				return this;
			}
			Http = http;
			return this;
		}

		public string Email { get; private set; }
		public string Email_Boleto { get; private set; }
		public string Http { get; private set; }
	}
}
