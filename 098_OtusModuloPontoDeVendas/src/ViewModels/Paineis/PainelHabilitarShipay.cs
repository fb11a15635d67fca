/*
 * Registers this checkout with Shipay and saves the returned client id locally. The constructor
 * loads any saved ConfiguracaoShipay to prefill the checkout number and client id. Pressing Enter
 * on the client id field runs CriarPdv, which authenticates with the configured keys, creates the
 * checkout remotely and writes the client_id back into the field. F2 saves both values and closes.
 * Load sends the user back when DePagar mode is on or the keys are missing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Registrations;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelHabilitarShipay : PainelInteracao<PainelHabilitarShipay>
	{
		private readonly ItemInteracaoInteiroFocusable _identificacaoCaixa;
		private readonly ItemInteracaoTextoComando _clientId;
		private readonly InteracaoComando<String> _clientIdComando;

		#region Construtores

		public PainelHabilitarShipay()
		{

		}

		public PainelHabilitarShipay(Seletor<IPainel> seletor) : base(seletor)
		{
			// Can be null, in which case the number starts at 0 and the client id empty.
			var configuracaoShipayAtual = ConfiguracaoShipay.Carregar();

			_identificacaoCaixa = ItemInteracaoBase<ItemInteracaoInteiroFocusable, Int32>.Criar()
					.ComDescricao("Número PDV")
					.ComValor(configuracaoShipayAtual?.NumeroCaixa ?? 0)
					.Build();

			// Enabled only for a number above 0, so the default 0 blocks generation until one is
			// typed.
			_clientIdComando = InteracaoComando<String>.Criar()
				.ComComando(new AsyncCommand(CriarPdv, () => _identificacaoCaixa.IsNotNull() && _identificacaoCaixa.Valor > 0))
				.ComTooltip("Pressione 'Enter' para gerar o Client Id")
				.ComDado(configuracaoShipayAtual?.ClientId)
				.Build();


			_clientId = ItemInteracaoBase<ItemInteracaoTextoComando, InteracaoComando<String>>.Criar()
					.ComDescricao("Client ID")
					.ComValor(_clientIdComando)
					.Build();

			Campos.Insert(0, _identificacaoCaixa);
			Campos.Insert(1, _clientId);
		}

		#endregion

		#region Metodos

		private async Task CriarPdv()
        {
			try
			{
				var api = new ShipayApiService(
					DadosSistema.ConfiguracaoDto.Geral.AccessKeyShipay.Valor,
					DadosSistema.ConfiguracaoDto.Geral.SecretKeyShipay.Valor,
					DadosSistema.ObterProxy());

				// Authentication has to finish on this instance before the post below.
				await api.AutenticarPdv();

				// The checkout name comes from the typed number, e.g. 3 gives "PDV3"; the company
				// document passes through RemoveCaracteresAlfanumerico before sending.
				var respostaPdv = await api.PostAsync<CriarPdvResponse>(
					MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Registrations.CriarPdv.Criar()
					.Comstore_cnpj_cpf(HelperString.RemoveCaracteresAlfanumerico(DadosSistema.EmpresaLogada.CpfCnpj))
					.Comstore_pos_name($"PDV{_identificacaoCaixa.Valor}"));

				// Replaces any prefilled client id on screen; nothing is saved until F2.
				_clientIdComando.Dado = respostaPdv.client_id;
			}
			catch (Exception ex)
			{
				// The innermost exception's message is checked case-insensitively for "conflict"
				// to show a duplicate-checkout message; otherwise the outer exception's message is
				// shown.
				var dialogoMessage = MelriRa.Infrastructure.Crosscutting.Helper.HelperException.GetLastException(ex).Message.ToLower().Contains("conflict") ?
					"Já existe um PDV cadastrado com este identificador" : ex.Message;

				DialogoFactory.MostrarDialogoConfirma(dialogoMessage, true);
			}
			finally
			{
				// Runs on success and failure alike, so focus always returns to the client id
				// field.
				_clientIdComando.SetarFocoNoDado();
			}
        }

		#endregion

		#region Overrides

		public override void Load()
		{
			// In DePagar mode the panel shows a notice and goes back, and return skips the key
			// check.
			if (DadosSistema.UtilizarShipayDePagar)
			{
				DialogoFactory.MostrarDialogoConfirma("A Shipay está configurada para funcionar pela plataforma DePagar. Não é necessário habilitar este caixa.");
				Seletor.Voltar();
				return;
			}

			var accessKeyShipay = DadosSistema.ConfiguracaoDto.Geral.AccessKeyShipay.Valor;
			var secretKeyShipay = DadosSistema.ConfiguracaoDto.Geral.SecretKeyShipay.Valor;

			// Without both keys CriarPdv cannot build its ShipayApiService, so the panel goes
			// back.
			if (String.IsNullOrEmpty(accessKeyShipay) || String.IsNullOrEmpty(secretKeyShipay))
			{
				DialogoFactory.MostrarDialogoConfirma("Informe o Access Key e Secret Key em Configurações > Geral > Shipay");
				Seletor.Voltar();
			}
		}

		public override void UnLoad()
		{

		}

		public override bool PodeVoltar()
		{
			return true;
		}

		public override void Dispose()
		{

		}

		#endregion

		#region Overrides

		/// <summary>
		/// F2 needs a positive number and a non-empty client id.
		/// </summary>
		protected override bool CanF2Method()
			=> _identificacaoCaixa.IsNotNull() &&
				_identificacaoCaixa.Valor > 0 &&
				_clientId.IsNotNull() &
				!String.IsNullOrEmpty(_clientId.Valor.Dado);

		protected override void F2Method()
		{
			try
			{
				// Saves the pair; on error the message is shown and the panel stays open instead
				// of closing.
				ConfiguracaoShipay.Criar()
					.ComClientId(_clientId.Valor.Dado)
					.ComIdentificadorPdv(_identificacaoCaixa.Valor)
					.Salvar();

				Seletor.Fechar();
			}
			catch (Exception ex)
			{
				MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
			}
		}

		#endregion

		public override string Titulo => "Identificação do caixa";
	}
}
