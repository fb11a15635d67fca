/*
 * Renews the reseller demonstration-environment validation file for a serial and then checks it.
 * ProcessarArquivoDemonstracaoRevendaAsync asks the API for the serial's data and builds an XML
 * record with the CNPJ the API returned. It signs that record with the shared hash wrapper and
 * saves it. Whatever happens there, the finally step reloads the saved file and validates it
 * against the serial and the caller's CNPJ, so the loaded file decides the outcome.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Crosscutting.Wrapper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
	public class ValidacaoDemonstracaoRevendaService : IValidacaoDemonstracaoRevendaService
	{
		private readonly IHashWrapper _hashWrapper;
		private readonly ApiZenrizoService _api;
		/// <summary>
		/// Holds the last file loaded by ValidarArquivo.
		/// </summary>
		private XmlValidacaoAmbienteDemontracaoRevenda _arquivo;

		public ValidacaoDemonstracaoRevendaService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
		{
			this._hashWrapper = new HashWrapper();
			this._api = new ApiZenrizoService(configuracaoServidorRepositoryRead.GetProxyMatriz());
		}

		public async Task ProcessarArquivoDemonstracaoRevendaAsync(string serial, string cnpj)
		{
			try
			{
				ValidacaoAmbienteDemonstracaoRevenda returnObj = await this._api.GetAsync<ValidacaoAmbienteDemonstracaoRevenda>(ValidacaoAmbienteDemonstracaoRevenda.Criar().ComSerial(serial).EndPoint);

				// The validity is set 15 days ahead, so a renewal on the 1st yields a
				// last-validation date of the 16th.
				var arquivo = XmlValidacaoAmbienteDemontracaoRevenda.Criar()
					.ComDataUltimaValidacao(DateTime.Now.AddDays(15))
					.ComSerial(serial)
					.ComCnpj(returnObj.cnpj)
					.Assinar(this._hashWrapper);

				XmlValidacaoAmbienteDemontracaoRevenda.Salvar(arquivo);
			}
			catch (Exception)
			{
			}
			finally
			{
				// Runs even when the download or save failed, so an earlier saved file can still
				// pass, while a missing file throws.
				this.ValidarArquivo(serial, cnpj);
			}
		}

		private void ValidarArquivo(string serial, string cnpj)
		{
			this._arquivo = XmlValidacaoAmbienteDemontracaoRevenda.Carregar();

			if (this._arquivo.IsNotNull())
			{
				this._arquivo.Validar(serial, this._hashWrapper, cnpj);
			}
			else
			{
				throw new Exception("DEMONSTRAÇÃO - Falha na renovação do ambiente de demonstração da revenda");
			}
		}
	}
}
