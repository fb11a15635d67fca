/*
 * Lists the digital-wallet networks of active card administrators, adding one entry per credit or
 * debit operation. Enter opens the rate panel, handing it the selected entry and a callback into
 * this panel. The callback builds the transaction data and sends it to one of three places: the
 * table/account credit panel, the totalization panel or the receipt panel. Which one depends on
 * the flags set through SetarMesaContaCreditoCliente and SetarIsRecebimento. Those flags and
 * SetarValor must therefore be set before Enter, because Callback reads them when it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

public class PainelBuscaCarteiraDigital : PainelListaBase<PainelBuscaCarteiraDigital, CarteiraDigitalLocal>,
	IAtalhos,
	IPainelBusca
{
	public string Titulo => "Carteira Digital";

	private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

	private decimal _valor;
	private bool _isRecebimento;
	private bool _isMesaContaCreditoCliente;

	public PainelBuscaCarteiraDigital() { }

	public PainelBuscaCarteiraDigital(
		IPessoaRepositoryRead pessoaRepositoryRead,
		Seletor<IPainel> seletor) : base(seletor)
	{
		_pessoaRepositoryRead = pessoaRepositoryRead;
	}

	public override void Load()
	{
		// Emptying first keeps repeated loads from duplicating entries.
		Lista.Limpar();

		var pessoas = _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(PessoaSpecifications.Ativo()));
		// With no administrators the panel shows a message and goes back, and the return skips
		// building the list.
		if (!pessoas.Any())
		{
			DialogoFactory.MostrarDialogoConfirma("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.", false, HorizontalAlignment.Center);
			Seletor.Voltar();

			return;
		}

		// Only legal entities add networks, so the list can still be empty here; the check after
		// the loop handles that case.
		foreach (var juridica in pessoas.OfType<Juridica>())
		{
			foreach (var rede in juridica.AdministradoraCartao.RedesTaxasCarteirasDigitais)
			{
				// A network flagged as both credit and debit yields two entries: credit keeps the
				// taxes where Debito is false, and debit keeps those where it is true.
				if (rede.IsCredito)
				{
					var redeCredito = CarteiraDigitalLocal.Criar()
						.ComPessoa(juridica)
						.ComDescricao(rede.Descricao)
						.ComOperacaoRedePos(OperacaoRedePos.Credito)
						.ComTaxa(rede.Taxas.Where(taxa => !taxa.Debito))
						.Build();

					Lista.Adicionar(redeCredito);
				}

				if (rede.IsDebito)
				{
					var redeDebito = CarteiraDigitalLocal.Criar()
						.ComPessoa(juridica)
						.ComDescricao(rede.Descricao)
						.ComOperacaoRedePos(OperacaoRedePos.Debito)
						.ComTaxa(rede.Taxas.Where(taxa => taxa.Debito))
						.Build();

					Lista.Adicionar(redeDebito);
				}
			}
		}

		Lista.PosicionarNoPrimeiro();

		if (Lista.Numero <= 0)
		{
			DialogoFactory.MostrarDialogoConfirma("Nenhuma Rede encontrada.", false, HorizontalAlignment.Center);
			Seletor.Voltar();
		}
	}

	public override void EnterMethod()
	{
		try
		{
			// This panel is closed before the rate panel is fetched, given the selected entry and
			// the callback, and then selected.
			Seletor.Fechar();

			var taxaCarteiraDigital = Seletor.Get<PainelBuscaTaxasCarteiraDigital>();
			taxaCarteiraDigital.ComRedePosLocal(Lista.ItemSelecionado);
			// The callback runs later from the rate panel and reads Lista.ItemSelecionado at that
			// moment, not the item passed here.
			taxaCarteiraDigital.ComCallback(()=> Callback());
			Seletor.Selecionar<PainelBuscaTaxasCarteiraDigital>();
		}
		catch (Exception ex)
		{
			ex.ShowLastException();
		}
	}

	private void Callback()
	{
		var informacaoTransacaoCarteiraDigital = Lista.ItemSelecionado;

		// Rede and Tipo both take the network description, and a null CodigoAutorizacao becomes an
		// empty string. The end-to-end id comes from CodigoAutorizacaoTransacao.
		var telefoneTransacao = InformacaoTransacaoCarteiraDigital
			.Criar()
			.ComPessoa(informacaoTransacaoCarteiraDigital.Pessoa.ObterPessoaHistorico())
			.ComAdministradoraCartao(informacaoTransacaoCarteiraDigital.Pessoa)
			.ComRede(informacaoTransacaoCarteiraDigital.Descricao)
			.ComTipo(informacaoTransacaoCarteiraDigital.Descricao)
			.ComValor(_valor)
			.ComCodigoAutorizacaoTransacao(informacaoTransacaoCarteiraDigital.CodigoAutorizacao.ToStringEmptyWhenNull())
			.ComEndToEndId(informacaoTransacaoCarteiraDigital.CodigoAutorizacaoTransacao)
			.ComTaxa(informacaoTransacaoCarteiraDigital.Taxa)
			.Build();

		// The table/account flag is checked before the receipt flag and is reset here, so the next
		// callback takes another branch unless the flag is set again.
		if (_isMesaContaCreditoCliente)
		{
			_isMesaContaCreditoCliente = false;

			var painelBase = Seletor.Get<PainelTotalizacaoEmissorBase>();

			if (painelBase.EmissorService.IsExactlyObject<NfceService>()
			    || painelBase.EmissorService.IsExactlyObject<PafNfceService>()
			    || painelBase.EmissorService.IsExactlyObject<MFePontoVendaService>())
			{
				// For these emitters the Pix authorization registration panel is selected first,
				// and the selected entry's authorization code is checked after that.
				Seletor.Selecionar<PainelRegistroAutorizacaoPagamentoPix, PainelAdicionarMesaContaCreditoCliente>();
				if (!Lista.ItemSelecionado.CodigoAutorizacao.IsNotNull())
					return;

				// This replaces the code set when the data was built with
				// CodigoAutorizacaoTransacao.
				telefoneTransacao.ComCodigoAutorizacaoTransacao(informacaoTransacaoCarteiraDigital.CodigoAutorizacaoTransacao);
				Seletor.Get<PainelAdicionarMesaContaCreditoCliente>().FinalizarPagamentoCarteiraDigital(telefoneTransacao);
				return;
			}

			// Other emitters finalize at once, without the registration step.
			Seletor.Get<PainelAdicionarMesaContaCreditoCliente>().FinalizarPagamentoCarteiraDigital(telefoneTransacao);
			return;
		}

		// The sale path hands the transaction to the totalization panel as a digital-wallet card
		// response.
		if (!_isRecebimento)
		{
			var painelBase = Seletor.Get<PainelTotalizacaoEmissorBase>();

			if (painelBase.EmissorService.IsExactlyObject<NfceService>()
			    || painelBase.EmissorService.IsExactlyObject<PafNfceService>()
			    || painelBase.EmissorService.IsExactlyObject<MFePontoVendaService>())
			{
				Seletor.Selecionar<PainelRegistroAutorizacaoPagamentoPix, PainelTotalizacaoBase>();
				if (!Lista.ItemSelecionado.CodigoAutorizacao.IsNotNull())
					return;

				telefoneTransacao.ComCodigoAutorizacaoTransacao(informacaoTransacaoCarteiraDigital.CodigoAutorizacaoTransacao);
				painelBase.AdicionarCartaoResposta(telefoneTransacao, TiposCartaoResposta.CarteiraDigital);
				return;
			}

			painelBase.AdicionarCartaoResposta(telefoneTransacao, TiposCartaoResposta.CarteiraDigital);
			return;
		}

		// The receipt path marks the receipt as finalized by digital wallet before passing the
		// transaction on.
		var painelRecebimento = Seletor.Get<PainelRecebimento>();
		painelRecebimento.SetarFinalizadoEmCarteiraDigital(true);
		painelRecebimento.FinalizarPagamentoCarteiraDigital(telefoneTransacao);
	}

	public override bool PodeVoltar() => true;

	public IReadOnlyCollection<string> Atalhos => [
		"[ Enter ] Confirmar"
	];

	public void SetarValor(decimal valor) => _valor = valor;

	public void SetarIsRecebimento(bool isRecebimento = false) => _isRecebimento = isRecebimento;

	/// <summary>
	/// Callback clears this flag after using it, but it leaves _isRecebimento and _valor as they
	/// are.
	/// </summary>
	public void SetarMesaContaCreditoCliente(bool isMesaContaCreditoCliente = false) => _isMesaContaCreditoCliente = isMesaContaCreditoCliente;
}
