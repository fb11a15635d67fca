/*
 * Card network selection for POS payments. Load expands the card administrator's networks into
 * credit and debit rows. Enter opens the rate panel for the chosen row, and that panel's callback
 * routes the result into one of three flows. A mesa/conta customer-credit payment goes to
 * PainelAdicionarMesaContaCreditoCliente. A sale adds the row to the card payment of the
 * totalization panel, and a receipt builds a TEF transaction for PainelRecebimento.
 * SetarAdministradoraCartao and SetarValor must run before Load, and the flag setters before the
 * callback fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaRedePos : PainelListaBase<PainelBuscaRedePos, RedePosLocal>, IAtalhos, IPainelBusca
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// These flags select the callback branch; the mesa flag is reset after one use, while the
        /// receipt flag persists until set again.
        /// </summary>
        private bool _isRecebimento, _isMesaContaCreditoCliente;
        /// <summary>
        /// Load reads its networks through a Juridica conversion, so it must be set, and be a legal
        /// entity with card administrator data, before Load.
        /// </summary>
        private Pessoa _administradoraCartao;

        public PainelBuscaRedePos()
        {
        }

        public PainelBuscaRedePos(IPessoaRepositoryRead pessoaRepositoryRead, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public IWService Service { get; protected set; }
        public string Titulo => "Consulta de redes";

        public override void Load()
        {
            Lista.Limpar();
            // Each network can yield two rows. A network that is both credit and debit, with one
            // credit rate and one debit rate, becomes a credit row holding only the credit rate
            // and a debit row holding only the debit rate.
            foreach (var redeTaxaCartao in _administradoraCartao.To<Juridica>().AdministradoraCartao.RedesTaxasCartoes)
            {
                if (redeTaxaCartao.IsCredito)
                {
                    Lista.Adicionar(RedePosLocal.Criar()
                        .ComPessoa(_administradoraCartao)
                        .ComDescricao(redeTaxaCartao.Descricao)
                        .ComOperacaoRedePos(OperacaoRedePos.Credito)
                        .ComTaxas(redeTaxaCartao.Taxas.Where(x => !x.Debito && !x.DebitoParcelado))
                        .Build());
                }
                if (redeTaxaCartao.IsDebito)
                {
                    Lista.Adicionar(RedePosLocal.Criar()
                        .ComPessoa(_administradoraCartao)
                        .ComDescricao(redeTaxaCartao.Descricao)
                        .ComOperacaoRedePos(OperacaoRedePos.Debito)
                        .ComTaxas(redeTaxaCartao.Taxas.Where(x => x.Debito || x.DebitoParcelado))
                        .Build());
                }
            }
            
            Lista.PosicionarNoPrimeiro();
            // The header shows Valor, so SetarValor must come first.
            Lista.SetarCabecalho(Cabecalho<CabecalhoRedePos>.Criar().ComValor(Valor));

            // With no rows the user is told, and the panel steps back instead of showing an empty
            // list.
            if (Lista.Numero > 0) return;
            DialogoFactory.MostrarDialogoConfirma("Nenhuma Rede encontrada.", false);
            Seletor.Voltar();
        }

        public override void EnterMethod()
        {
            // This panel closes itself; then the rate panel gets the selected row and the callback
            // and is selected.
            Seletor.Fechar();
            var redeTaxas = Seletor.Get<PainelBuscaTaxas>();
            redeTaxas.ComRedePosLocal(Lista.ItemSelecionado);
            redeTaxas.ComCallback(Callback);
            Seletor.Selecionar<PainelBuscaTaxas>();
        }

        private void Callback()
        {
            if (_isMesaContaCreditoCliente)
            {
                PainelTotalizacaoBase totalizacaoCartao = Seletor.Get<PainelTotalizacaoEmissorBase>();
                // Reset at once so a later payment falls through to the other branches.
                _isMesaContaCreditoCliente = false;
                // Falls back to the manual-invoice totalization when no emitter totalization panel
                // exists.
                if (HelperObject.IsNull(totalizacaoCartao))
                {
                    totalizacaoCartao = Seletor.Get<PainelTotalizacaoNotaManual>();
                }
                // For NFC-e, PAF-NFC-e and MFe emitters the authorization registration panel is
                // shown first, and the row is used only once it carries an authorization code.
                if (totalizacaoCartao.EmissorService.IsExactlyObject<NfceService>() || totalizacaoCartao.EmissorService.IsExactlyObject<PafNfceService>() || totalizacaoCartao.EmissorService.IsExactlyObject<MFePontoVendaService>())
                {
                    Seletor.Selecionar<PainelRegistroAutorizacaoPagamentoPos, PainelAdicionarMesaContaCreditoCliente>();
                    if (Lista.ItemSelecionado.CodigoAutorizacao.IsNotNull())
                    {
                        Seletor.Get<PainelAdicionarMesaContaCreditoCliente>().FinalizarPagamentoCartaoPos(Lista.ItemSelecionado);
                        Lista.ItemSelecionado.SomarValor(Valor);
                    }
                }
                else
                {
                    Seletor.Get<PainelAdicionarMesaContaCreditoCliente>().FinalizarPagamentoCartaoPos(Lista.ItemSelecionado);
                }
            }
            else if (!_isRecebimento)
            {
                PainelTotalizacaoBase totalizacaoCartao = Seletor.Get<PainelTotalizacaoEmissorBase>();
                if (HelperObject.IsNull(totalizacaoCartao))
                {
                    totalizacaoCartao = Seletor.Get<PainelTotalizacaoNotaManual>();
                }
                // Takes the first payment item with species code 7 that implements ICartaoPos; if
                // there is none, the row is added nowhere.
                var itemAdd = totalizacaoCartao.Lista.Itens.FirstOrDefault(x => x.EspeciePagamento.Codigo == 7) as ICartaoPos;
                if (totalizacaoCartao.EmissorService.IsExactlyObject<NfceService>() || totalizacaoCartao.EmissorService.IsExactlyObject<PafNfceService>() || totalizacaoCartao.EmissorService.IsExactlyObject<MFePontoVendaService>())
                {
                    Seletor.Selecionar<PainelRegistroAutorizacaoPagamentoPos, PainelTotalizacaoBase>();
                    if (Lista.ItemSelecionado.CodigoAutorizacao.IsNotNull() && itemAdd != null)
                    {
                        itemAdd.Adicionar(Lista.ItemSelecionado);
                    }
                }                
                else if (itemAdd != null)
                {
                    itemAdd.Adicionar(Lista.ItemSelecionado);
                }
            }
            else
            {
                // Receipt flow: the administrator is looked up by network name, and the
                // installment count is 0 unless the rate is a Credito.
                var pessoaAdministradora = RetornarAdministradoraCartao(Lista.ItemSelecionado.Rede);
                Seletor.Get<PainelRecebimento>()
                    .FinalizarPagamentoCartao(InformacaoTransacaoTef.Criar()
                        .ComRede(Lista.ItemSelecionado.Rede)
                        .ComDebito(Lista.ItemSelecionado.Debito)
                        .ComCodigoAutorizacaoTransacao(Lista.ItemSelecionado.CodigoAutorizacaoTransacao)
                        .ComAdministradoraCartao(pessoaAdministradora)
                        .ComNumeroParcelas(Lista.ItemSelecionado.Taxa.To<Credito>()?.NumeroParcelas ?? 0)
                        .ComTaxa(Lista.ItemSelecionado.Taxa)
                        .ComIsCartaoPos(true)
                        .Build());
            }
        }

        /// <summary>
        /// Searches active card administrators. With several, it picks the first whose networks
        /// contain the upper-cased name; otherwise it takes the last in query order. Example: with
        /// A holding network X and B holding Y, rede "y" gives B and an unknown network also gives
        /// B. A single administrator is returned without checking, and none gives null. rede must
        /// not be null.
        /// </summary>
        private Pessoa RetornarAdministradoraCartao(string rede)
        {
            var administradoras = _pessoaRepositoryRead
                .Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));
            Pessoa administradora = null;
            if (administradoras.Count() > 1)
            {
                administradora = administradoras.FirstOrDefault(x => ((Juridica)x).AdministradoraCartao.Redes.Contains(rede.ToUpper()));
            }
            return administradora ?? administradoras.LastOrDefault();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
            "[ Enter ] Selecionar a rede"
        };

        /// <summary>
        /// Feeds the header built in Load and the SomarValor call in the mesa flow.
        /// </summary>
        public void SetarValor(decimal valor)
        {
            Valor = valor;
        }

        /// <summary>
        /// Calling without an argument resets to the sale flow.
        /// </summary>
        public void SetarIsRecebimento(bool isRecebimento = false)
        {
            _isRecebimento = isRecebimento;
        }

        public void SetarMesaContaCreditoCliente(bool isMesaContaCreditoCliente = false)
        {
            _isMesaContaCreditoCliente = isMesaContaCreditoCliente;
        }

        public decimal Valor { get; set; }

        public void SetarAdministradoraCartao(Pessoa administradoraCartao)
        {
            _administradoraCartao = administradoraCartao;
        }
    }
}
