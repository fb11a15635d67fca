/*
 * Shows a read-only identification screen for the PAF-NFC-e: fixed company details alongside the
 * application name and version from IArquivoAuxiliarService. F2 simply goes back, and loading the
 * panel only requests focus.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelIdentificacaoPafNfce : PainelInteracao<PainelIdentificacaoPafNfce>
	{
		#region Construtores

		public PainelIdentificacaoPafNfce()
		{
			
		}

		public PainelIdentificacaoPafNfce(IArquivoAuxiliarService arquivoAuxiliarService, Seletor<IPainel> seletor) : base(seletor)
		{
			_arquivoAuxiliarService = arquivoAuxiliarService;
		}

		#endregion
		#region Propriedades

		/// <summary>
		/// Fixed text returned as is for the screen to display.
		/// </summary>
		public String Cnpj => "00.000.000/0000-00";
		public String RazaoSocial => "EMPRESA EXEMPLO S.A.";
		public String Endereco => "Rua Exemplo, 100 - Centro - Cidade Exemplo - UF";
		public String Telefone => "(00) 0000-0000";
		public String Contato => "Fulano de Tal";
		/// <summary>
		/// Name and version are read from the service on every access rather than stored.
		/// </summary>
		public String NomePaf => _arquivoAuxiliarService.NomeAplicativo;
		public String VersaoPaf => _arquivoAuxiliarService.VersaoAplicativo;

		#endregion
		#region Implementação

		protected override void F2Method()
		{
			// The null-conditional keeps F2 from throwing when no selector was given.
			Seletor?.Voltar();
		}

		#endregion
		#region Overrides

		public override String Titulo => "Identificação do PAF-NFC-e";

		public override void Load()
		{
			// Asks for focus when the panel loads; the returned task is not awaited.
			base.RecuperarFocoAsync();
		}

		public override void UnLoad()
		{
		}

		public override Boolean PodeVoltar()
		{
			return true;
		}

		public override void Dispose()
		{

		}

		#endregion
		#region Variaveis

		private readonly IArquivoAuxiliarService _arquivoAuxiliarService;

		#endregion
	}
}
