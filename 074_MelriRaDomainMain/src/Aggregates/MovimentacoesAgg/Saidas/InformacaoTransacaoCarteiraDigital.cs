/*
 * Describes one digital-wallet payment inside an outgoing movement and derives the codes and
 * labels that fiscal documents and reports need. The usual path is a chain: Criar returns an empty
 * instance, the Com* methods each set one value on that same instance and return it, and Build
 * then returns a new instance whose Pessoa and Taxa are resolved from the card-administrator
 * person. Derived members read Tipo, EndToEndId and Rede text. They pick the SAT code, the DANFE
 * description and the NFC-e brand code.
 */
#region using directives

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	public class InformacaoTransacaoCarteiraDigital : IInformacaoTransacao
	{
		#region Fields

		/// <summary>
		/// Set only by ComAdministradoraCartao or the private constructor. Build,
		/// NomeAdministradora and ObterPessoa read it, and all of them tolerate null.
		/// </summary>
		private Pessoa pessoaAdministradoraCartao;

		#endregion

		#region Constructors and Destructors

		private InformacaoTransacaoCarteiraDigital()
		{
		}

		/// <summary>
		/// Used only by Build; this is the only constructor that also carries the administrator
		/// person. Its Tipo and Taxa parameters are in the opposite order from the public
		/// constructor.
		/// </summary>
		private InformacaoTransacaoCarteiraDigital(
			string codigoAutorizacao,
			string rede,
			string nsu,
			decimal valor,
			PessoaHistorico pessoa,
			IEnumerable<string> impresso,
			string tipo,
			Taxa taxa,
			Pessoa pessoaAdministradoraCartao,
			string endToEndId,
			string pspPagador)
		{
			this.pessoaAdministradoraCartao = pessoaAdministradoraCartao;
			this.CodigoAutorizacao = codigoAutorizacao;
			this.Rede = rede;
			this.Nsu = nsu;
			this.Valor = valor;
			this.Pessoa = pessoa;
			this.Impresso = impresso;
			this.Tipo = tipo;
			this.Taxa = taxa;
			this.EndToEndId = endToEndId;
			this.PspPagador = pspPagador;
		}

		/// <summary>
		/// Leaves the administrator person null, so NomeAdministradora returns an empty string and
		/// ObterPessoa falls back to its argument.
		/// </summary>
		public InformacaoTransacaoCarteiraDigital(
			string codigoAutorizacao,
			string rede,
			string nsu,
			decimal valor,
			PessoaHistorico pessoa,
			IEnumerable<string> impresso,
			Taxa taxa,
			string tipo,
			string endToEndId,
			string pspPagador)
		{
			this.CodigoAutorizacao = codigoAutorizacao;
			this.Rede = rede;
			this.Nsu = nsu;
			this.Valor = valor;
			this.Pessoa = pessoa;
			this.Impresso = impresso;
			this.Taxa = taxa;
			this.Tipo = tipo;
			this.EndToEndId = endToEndId;
			this.PspPagador = pspPagador;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Never assigned in this class, so it reads 0 here; ComCodigoAutorizacaoTransacao sets
		/// CodigoAutorizacao instead.
		/// </summary>
		public virtual int CodigoAutorizacaoTransacao { get; }

		public virtual string CodigoAutorizacao { get; protected set; }

		public virtual string EndToEndId { get; protected set; }

		public virtual string PspPagador { get; protected set; }

		public virtual string Rede { get; protected set; }

		public virtual string Nsu { get; protected set; }

		/// <summary>
		/// Needs all three conditions: a 36-character hyphenated NSU passes, while a 12-digit NSU
		/// fails.
		/// </summary>
		public virtual bool IsNsuValidoCancelamentoShipay => this.Nsu.IsNotNull() && this.Nsu.Contains('-') && this.Nsu.Length > 30;

		public virtual bool Debito { get; }

		public virtual decimal Valor { get; protected set; }

		public virtual void SetarValor(decimal valor)
		{
			this.Valor = valor;
		}

		public virtual PessoaHistorico Pessoa { get; protected set; }

		public virtual string NomeAdministradora
		{
			get { return this.pessoaAdministradoraCartao?.Nome ?? string.Empty; }
		}

		public virtual IEnumerable<string> Impresso { get; protected set; }

		public virtual Taxa Taxa { get; protected set; }

		public virtual string Tipo { get; protected set; }

		/// <summary>
		/// A case-insensitive "pix" inside Tipo gives 17, so "Pix Dinamico" gives 17. A null Tipo
		/// or any other text gives 18.
		/// </summary>
		public virtual int CodigoSat => this.Tipo == null || !this.Tipo.ToLower().Contains("pix") ? 18 : 17;

		public virtual decimal ValorTotal => this.Valor;

		/// <summary>
		/// Returns an empty string when Pessoa is null.
		/// </summary>
		public virtual string AdministradoraReferencia => this.Pessoa?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty;

		public virtual string DescricaoDanfe
		{
			get
			{
				// A Pix payment with no EndToEndId is labelled static and one with an EndToEndId
				// is labelled dynamic. Every non-Pix Tipo gets the generic label.
				if (this.Tipo != null && this.Tipo.ToLower().Contains("pix"))
				{
					if (this.EndToEndId.IsNullOrEmpty())
					{
						return "PagInst(PIX)Estático";
					}
					else
					{
						return "PagInst(PIX)Dinâmico";
					}
				}

				return "Carteira digital";
			}
		}

		public virtual string DescricaoRelatorio
		{
			// A null Tipo still formats, producing "Carteira digital ()".
			get { return string.Format("Carteira digital ({0})", this.Tipo); }
		}

		/// <summary>
		/// Exposes the integer as text, so the interface sees "0" while the property is unset.
		/// </summary>
		string IInformacaoTransacao.CodigoAutorizacaoTransacao => this.CodigoAutorizacaoTransacao.ToString();

		#endregion

		#region Public Methods and Operators

		public virtual InformacaoTransacaoCarteiraDigital Build()
		{
			// Overwrites any value given through ComPessoa, and sets Pessoa to null on this
			// builder when no administrator was set.
			this.Pessoa = this.pessoaAdministradoraCartao?.ObterPessoaHistorico();

			// Stays null unless the callback below assigns it. When the callback does not run, the
			// new instance gets a null Taxa even if ComTaxa was called.
			Taxa taxa = null;

			this.pessoaAdministradoraCartao.ToDo<Juridica>(
				juridica =>
				{
					// An explicitly set Taxa wins; otherwise the rate is looked up on the
					// administrator by Rede.
					taxa = this.Taxa ?? juridica.AdministradoraCartao.ObterTaxa(this.Rede);
				});

			// Copies the current values into a fresh instance, but this builder keeps the Pessoa
			// change made above.
			return new InformacaoTransacaoCarteiraDigital(
				this.CodigoAutorizacao,
				this.Rede,
				this.Nsu,
				this.Valor,
				this.Pessoa,
				this.Impresso,
				this.Tipo,
				taxa,
				this.pessoaAdministradoraCartao,
				this.EndToEndId,
				this.PspPagador);
		}

		#endregion

		#region Methods

		public static InformacaoTransacaoCarteiraDigital Criar()
		{
			var informacao = new InformacaoTransacaoCarteiraDigital();

			return informacao;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComAdministradoraCartao(Pessoa pessoa)
		{
			this.pessoaAdministradoraCartao = pessoa;

			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComCodigoAutorizacaoTransacao(string codigoautorizacao)
		{
			this.CodigoAutorizacao = codigoautorizacao;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComEndToEndId(string endToEndId)
		{
			this.EndToEndId = endToEndId;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComPspPagador(string pspPagador)
		{
			this.PspPagador = pspPagador;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComRede(string rede)
		{
			this.Rede = rede;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComNsu(string nsu)
		{
			this.Nsu = nsu;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComValor(decimal valor)
		{
			this.Valor = valor;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComPessoa(PessoaHistorico pessoa)
		{
			this.Pessoa = pessoa;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComImpresso(IEnumerable<string> impresso)
		{
			this.Impresso = impresso;
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComTipo(string tipo)
		{
			// Trimmed so the "pix" checks and the report label ignore surrounding spaces; null
			// stays null.
			this.Tipo = tipo?.Trim();
			return this;
		}

		public virtual InformacaoTransacaoCarteiraDigital ComTaxa(Taxa taxa)
		{
			this.Taxa = taxa;
			return this;
		}

		/// <summary>
		/// Prefers the card administrator and uses the fiscal-document person only when none was
		/// set.
		/// </summary>
		public virtual Pessoa ObterPessoa(Pessoa pessoaDocumentoFiscal)
		{
			return this.pessoaAdministradoraCartao ?? pessoaDocumentoFiscal;
		}

		public virtual int ObterCodigoTipoBandeiraNfce()
		{
			// Spaces are removed before matching, so "Diners Club" becomes "dinersclub" and
			// returns 5. The checks run in order and the first substring match wins.
			var rede = this.Rede.LimparTodosOsEspacos().ToLower();

			if (rede.Contains("visa"))
			{
				return 1;
			}

			if (rede.Contains("master"))
			{
				return 2;
			}

			if (rede.Contains("sorocred"))
			{
				return 4;
			}

			if (rede.Contains("dinersclub"))
			{
				return 5;
			}

			// "alelo" contains "elo", so this exclusion lets Alelo fall through to its own check
			// below.
			if (rede.Contains("elo") && !rede.Contains("alelo"))
			{
				return 6;
			}

			// Must stay ahead of the plain "hiper" check, because "hipercard" also contains
			// "hiper".
			if (rede.Contains("hipercard"))
			{
				return 7;
			}

			if (rede.Contains("aura"))
			{
				return 8;
			}

			if (rede.Contains("cabal"))
			{
				return 9;
			}

			if (rede.Contains("alelo"))
			{
				return 10;
			}

			if (rede.Contains("banescard"))
			{
				return 11;
			}

			if (rede.Contains("calcard"))
			{
				return 12;
			}

			if (rede.Contains("credz"))
			{
				return 13;
			}

			if (rede.Contains("discover"))
			{
				return 14;
			}

			if (rede.Contains("goodcard"))
			{
				return 15;
			}

			if (rede.Contains("greencard"))
			{
				return 16;
			}

			if (rede.Contains("hiper"))
			{
				return 17;
			}

			if (rede.Contains("jcb"))
			{
				return 18;
			}

			if (rede.Contains("mais"))
			{
				return 19;
			}

			if (rede.Contains("maxvan"))
			{
				return 20;
			}

			if (rede.Contains("policard"))
			{
				return 21;
			}

			if (rede.Contains("redecompras"))
			{
				return 22;
			}

			if (rede.Contains("sodexo"))
			{
				return 23;
			}

			if (rede.Contains("valecard"))
			{
				return 24;
			}

			if (rede.Contains("verocheque"))
			{
				return 25;
			}

			// This is a short substring, so any name that gets this far and contains "vr" matches
			// here.
			if (rede.Contains("vr"))
			{
				return 26;
			}

			if (rede.Contains("ticket"))
			{
				return 27;
			}

			// Checked after every other brand, so a name that also matches an earlier substring
			// takes that earlier code.
			if (rede.Contains("american") || rede.Contains("amex"))
			{
				return 3;
			}

			// Returned for any Rede text that matches none of the substrings above.
			return 99;
		}

		#endregion
	}
}
