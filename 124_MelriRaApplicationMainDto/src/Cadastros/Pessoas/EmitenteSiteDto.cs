/*
 * A plain carrier for an issuer's public profile: twelve string properties, each a get/set pair
 * over its own private field, with no logic besides storing and returning the value.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class EmitenteSiteDto
    {
		/// <summary>
		/// Every backing field starts as String.Empty, so a new instance reads "" for any property
		/// never set. A setter stores whatever it is given, so null can still replace the empty
		/// default.
		/// </summary>
		private string _id = System.String.Empty;
		private string _nome = System.String.Empty;
		private string _fantasia = System.String.Empty;
		private string _endereco = System.String.Empty;
		private string _telefone = System.String.Empty;
		private string _cnpj = System.String.Empty;
		private string _email = System.String.Empty;
		private string _sobre = System.String.Empty;
		private string _facebook = System.String.Empty;
		private string _site = System.String.Empty;
		private string _twitter = System.String.Empty;
		private string _logo = System.String.Empty;

		/// <summary>
		/// Each property is a direct pass-through to its field. Setting Nome to "X" and then
		/// reading Nome returns "X", and the other eleven properties are left unchanged.
		/// </summary>
		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public string Nome
		{
			get
			{
				return _nome;
			}
			set
			{
				_nome = value;
			}
		}

		public string Fantasia
		{
			get
			{
				return _fantasia;
			}
			set
			{
				_fantasia = value;
			}
		}

		public string Endereco
		{
			get
			{
				return _endereco;
			}
			set
			{
				_endereco = value;
			}
		}

		public string Telefone
		{
			get
			{
				return _telefone;
			}
			set
			{
				_telefone = value;
			}
		}

		public string Cnpj
		{
			get
			{
				return _cnpj;
			}
			set
			{
				_cnpj = value;
			}
		}

		public string Email
		{
			get
			{
				return _email;
			}
			set
			{
				_email = value;
			}
		}

		public string Sobre
		{
			get
			{
				return _sobre;
			}
			set
			{
				_sobre = value;
			}
		}

		public string Facebook
		{
			get
			{
				return _facebook;
			}
			set
			{
				_facebook = value;
			}
		}

		public string Site
		{
			get
			{
				return _site;
			}
			set
			{
				_site = value;
			}
		}

		public string Twitter
		{
			get
			{
				return _twitter;
			}
			set
			{
				_twitter = value;
			}
		}

		public string Logo
		{
			get
			{
				return _logo;
			}
			set
			{
				_logo = value;
			}
		}
	}
}
