/*
 * Store-credit payment entry. SomarValor requires a registered customer on the fiscal document
 * panel, opening the customer search when needed, then compares the requested amount with the
 * customer's remaining credit. Amounts within the credit are added directly. Larger ones go
 * through operator questions and, where the credit is exceeded, a permission check whose
 * authorization is attached to the pre-document. SetarObservacao adds a promotional message
 * showing the credit left.
 */
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class ValeTrocaViewModel : ItemPagamentoViewModel, ICreditoLoja
    {
        #region Propriedades

        public Seletor<IPainel> SeletorDireito { get; protected set; }

        public override string Especie => "[ X ] Crédito loja";

        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo((int)EspeciePagamentoEnum.CreditoLojaCambio);

        public override int EspeciePagamentoPosicionar => 22;

        public override string Descricao => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo((int)EspeciePagamentoEnum.CreditoLojaCambio).Descricao;

        public ISessaoService SessaoService { get; set; }

        #endregion

        #region Construtores

        public static ValeTrocaViewModel Criar() => new ValeTrocaViewModel();

        #endregion

        #region Fluent

        public ValeTrocaViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            SeletorDireito = seletor;

            // Returns a new instance with the selector and value, so callers must keep the
            // returned object; ComSessaoService, by contrast, returns this.
            return new ValeTrocaViewModel { SeletorDireito = seletor, Valor = this.Valor };
        }

        public ValeTrocaViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;

            return this;
        }

        #endregion

        #region Metodos Logicos

        public override void SomarValor(decimal valor)
        {
            // A zero amount changes nothing and skips every customer check.
            if (valor == 0) return;

            // With no customer, or only a generic Consumidor, the customer search panel is opened.
            // The same test runs again on the next statement and throws if it still holds.
            if (SeletorDireito.Get<PainelDocumentoFiscal>().Consumidor.IsNull() || SeletorDireito.Get<PainelDocumentoFiscal>().Consumidor.Pessoa.Is<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Consumidor>())
                SeletorDireito.Selecionar<PainelBuscaConsumidor, PainelTotalizacaoEmissorBase>();

            if (SeletorDireito.Get<PainelDocumentoFiscal>().Consumidor.IsNull() || SeletorDireito.Get<PainelDocumentoFiscal>().Consumidor.Pessoa.Is<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Consumidor>())
                throw new Exception("Para finalizar o documento na espécie 'Crédito loja' o cliente deve estar cadastrado!");

            // Credit left is the customer's TotalCreditoDevolucoes minus what this entry already
            // holds. For example, credit 100 with 30 already used leaves 70.
            var totalAnteriorCliente = SeletorDireito.Get<PainelDocumentoFiscal>().Consumidor.TotalCreditoDevolucoes - this.Valor;

            if (valor > totalAnteriorCliente)
            {
                AutorizacaoDto autorizacao;

                // No credit left, for example credit 50 with 50 already used gives 0. After a yes,
                // the session must grant PermitirUsarValeTrocaAcimaValorCreditoCliente. A null
                // authorization aborts without adding anything; otherwise the authorization is
                // recorded and the full amount is added.
                if (totalAnteriorCliente <= 0)
                {
                    if (DialogoFactory.MostrarDialogoSimNao(string.Format("O total de crédito para troca de mercadorias do cliente é {0:C}. Deseja continuar?", totalAnteriorCliente), false) != System.Windows.MessageBoxResult.Yes)
                        return;

                    autorizacao = SessaoService
                        .VerificarPermissao<PontoDeVenda, PermitirUsarValeTrocaAcimaValorCreditoCliente>();

                    if (autorizacao == null)
                        return;

                    SeletorDireito.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);

                    base.SomarValor(valor);
                    SetarObservacao(valor);

                    return;
                }

                // Some credit left but less than requested, for example 70 left for 100. A yes
                // adds only 70; a no requires the same permission check and then adds the full
                // 100.
                if (DialogoFactory.MostrarDialogoSimNao(string.Format("O total de crédito para troca de mercadorias do cliente é {0:C}. Deseja utilizar apenas o valor disponível de crédito?", totalAnteriorCliente), false) == System.Windows.MessageBoxResult.Yes)
                {
                    base.SomarValor(totalAnteriorCliente);
                    // The observation gets the requested amount, not the capped one. With credit
                    // 100 and a request of 100, the result is 0 and no message is added.
                    SetarObservacao(valor);
                }
                else
                {
                    autorizacao = SessaoService
                        .VerificarPermissao<PontoDeVenda, PermitirUsarValeTrocaAcimaValorCreditoCliente>();

                    if (autorizacao == null)
                        return;

                    SeletorDireito.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);

                    base.SomarValor(valor);
                    SetarObservacao(valor);
                }
            }
            else
            {
                SetarObservacao(valor);
                base.SomarValor(valor);
            }
        }

        public void SetarObservacao(decimal valor)
        {
            // Subtracts only the given amount from the customer's total credit, ignoring what this
            // entry already holds. A message is added only when the result is positive; for
            // example, 100 credit and 40 given shows 60, formatted to two decimals.
            var total = SeletorDireito.Get<PainelDocumentoFiscal>().Consumidor.TotalCreditoDevolucoes - valor;

            if (total > 0)
            {
                SeletorDireito.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(ObservacaoMensagemPromocional.Criar().ComObservacao($"Crédito disponível: R$ {HelperDecimal.FormatarCampoValor(total, 2)}"));
            }
        }

        #endregion
    }
}
