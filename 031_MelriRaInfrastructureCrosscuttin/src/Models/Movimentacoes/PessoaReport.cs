/*
 * Builds a person's report data (names, CpfCnpj, IeNumero, contact text and an EnderecoReport) by
 * fluent chaining. Criar gives an instance whose strings are empty and whose EnderecoPrincipal
 * comes from EnderecoReport.Criar. Each Com method sets one property on the instance it is called
 * on. It then returns a new instance built from all eight current values, so values carry forward
 * along a chain.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes
{
	public class PessoaReport
	{
		/// <summary>
		/// The empty-string defaults only apply through Criar; a Com call can still store null.
		/// </summary>
		public string Nome { get; protected set; } = string.Empty;
		public string NomeFantasia { get; protected set; } = string.Empty;
		public string CpfCnpj { get; protected set; } = string.Empty;
		public string IeNumero { get; protected set; } = string.Empty;
		public string EmailPrincipalEndereco { get; protected set; } = string.Empty;
		public string TelefonePrincipalToText { get; protected set; } = string.Empty;
		public string CelularesToText { get; protected set; } = string.Empty;
		public EnderecoReport EnderecoPrincipal { get; protected set; } = EnderecoReport.Criar();

		private PessoaReport() { }
		/// <summary>
		/// Property initializers run before this body, so the values passed here replace the
		/// defaults, even a null.
		/// </summary>
		private PessoaReport(string nome,
							string nomefantasia,
							string cpfcnpj,
							string ienumero,
							string emailprincipalendereco,
							string telefoneprincipaltotext,
							string celularestotext,
							EnderecoReport enderecoprincipal)
		{
			Nome = nome;
			NomeFantasia = nomefantasia;
			CpfCnpj = cpfcnpj;
			IeNumero = ienumero;
			EmailPrincipalEndereco = emailprincipalendereco;
			TelefonePrincipalToText = telefoneprincipaltotext;
			CelularesToText = celularestotext;
			EnderecoPrincipal = enderecoprincipal;
		}
		/// <summary>
		/// Copies all eight properties, including the current EnderecoPrincipal value, into a fresh
		/// instance.
		/// </summary>
		protected PessoaReport Build() =>
			new PessoaReport(Nome, NomeFantasia, CpfCnpj, IeNumero,
							 EmailPrincipalEndereco, TelefonePrincipalToText,
							 CelularesToText, EnderecoPrincipal);
		public static PessoaReport Criar() => new PessoaReport();
		/// <summary>
		/// Example: Criar().ComNome("A").ComCpfCnpj("1") sets Nome on the empty instance and
		/// returns a copy with Nome "A". It then sets CpfCnpj on that copy and returns a third
		/// instance holding both values.
		/// </summary>
		public PessoaReport ComNome(string nome)
		{
			Nome = nome;
			return Build();
		}
		public PessoaReport ComNomeFantasia(string nomefantasia)
		{
			NomeFantasia = nomefantasia;
			return Build();
		}
		public PessoaReport ComCpfCnpj(string cpfcnpj)
		{
			CpfCnpj = cpfcnpj;
			return Build();
		}
		public PessoaReport ComIeNumero(string ienumero)
		{
			IeNumero = ienumero;
			return Build();
		}
		public PessoaReport ComEmailPrincipalEndereco(string emailprincipalendereco)
		{
			EmailPrincipalEndereco = emailprincipalendereco;
			return Build();
		}
		public PessoaReport ComTelefonePrincipalToText(string telefoneprincipaltotext)
		{
			TelefonePrincipalToText = telefoneprincipaltotext;
			return Build();
		}
		public PessoaReport ComCelularesToText(string celularestotext)
		{
			CelularesToText = celularestotext;
			return Build();
		}
		/// <summary>
		/// The argument replaces the default from EnderecoReport.Criar as it stands; nothing here
		/// checks it for null.
		/// </summary>
		public PessoaReport ComEnderecoPrincipal(EnderecoReport enderecoprincipal)
		{
			EnderecoPrincipal = enderecoprincipal;
			return Build();
		}
	}
}
