/*
 * Builds an import declaration entry from raw strings and dates. The constructor stores the plain
 * fields as given and runs the two setters that turn the transport-route and intermediation texts
 * into enum values. The optional addition is attached afterwards through SetarAdicao.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Types;
using System;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
	public class ItemDeclaracaoImportacao
	{
		public ItemDeclaracaoImportacao(
			string numero, 
			DateTime data, 
			string localDesembaraco, 
			string siglaUf, 
			DateTime dataDesembaraco, 
			string cnpjEncomendante, 
			string ufEncomendante, 
			string tipoViaTransporte, 
			string tipoViaIntermedio, 
			string codigoExportador)
		{
			Numero = numero;
			Data = data;
			LocalDesembaraco = localDesembaraco;
			SiglaUf = siglaUf;
			DataDesembaraco = dataDesembaraco;
			CnpjEncomendante = cnpjEncomendante;
			SiglaUfEncomendante = ufEncomendante;
			SetarTipoViaTransporte(tipoViaTransporte);
			SetarTipoIntermedio(tipoViaIntermedio);
			CodigoExportador = codigoExportador;
		}

		private void SetarTipoViaTransporte(string tipoViaTransporte)
		{
			// Null or empty input, or text that normalises to nothing, yields
			// TipoViaTransporteNaoDefinido. Otherwise whitespace, special characters and accents
			// are removed before the enum lookup, so spacing and accent variants of a member name
			// resolve the same way.
			var tipoEncontrado = string.Empty;
			if (tipoViaTransporte.IsNotNullOrEmpty())
			{
				tipoEncontrado = tipoViaTransporte.RemoverEspacosEmBranco().RetirarCaracterEspecial().RemoverAcentos();
			}
			TipoViaTransporte = (TipoViaTransporte)(tipoEncontrado.IsNotNullOrEmpty()
				? tipoEncontrado.StringToEnum<TipoViaTransporte>()
				: TipoViaTransporte.TipoViaTransporteNaoDefinido);
		}

		private void SetarTipoIntermedio(string tipoIntermedio)
		{
			// Unlike the transport text, this input is compared exactly to each enum's
			// description, with no normalisation; anything else, null included, becomes
			// ImportacaoPorContaPropria.
			if (tipoIntermedio == TipoIntermedio.ImportacaoPorContaEOrdem.GetDescriptionEnum())
			{
				TipoIntermedio = TipoIntermedio.ImportacaoPorContaEOrdem;
				return;
			}

			if (tipoIntermedio == TipoIntermedio.ImportacaoPorEncomenda.GetDescriptionEnum())
			{
				TipoIntermedio = TipoIntermedio.ImportacaoPorEncomenda;
				return;
			}

			TipoIntermedio = TipoIntermedio.ImportacaoPorContaPropria;
		}

		public void SetarAdicao(int numero, int sequencia, string codigoFabricante, decimal valorDesconto)
		{
			// Adicao stays null until this is called, and each call replaces the previous
			// addition.
			Adicao = new ItemAdicao(numero, sequencia, codigoFabricante, valorDesconto);
		}

		public string Numero { get; }
		public DateTime Data { get; }
		public string LocalDesembaraco { get; }
		public string SiglaUf { get; }
		public string CnpjEncomendante { get; }
		public string SiglaUfEncomendante { get; }
		public DateTime DataDesembaraco { get; }
		public TipoViaTransporte TipoViaTransporte { get; private set; }
		public TipoIntermedio TipoIntermedio { get; private set; }
		public string CodigoExportador { get; }
		public ItemAdicao Adicao { get; private set; }
	}
}
