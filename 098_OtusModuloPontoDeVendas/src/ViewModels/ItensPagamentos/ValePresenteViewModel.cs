/*
 * Gift-voucher payment entry. SomarValor checks the requested amount against what remains of the
 * document's subtotal, stores it, and opens the gift-voucher search panel with Callback as its
 * result handler. Callback compares the chosen voucher's value with that amount and asks the
 * operator how to proceed. It then records the voucher in a private list and adds the applicable
 * amount through the base SomarValor. The chosen vouchers are read back through GetValePresente.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using Otus.Infraestrutura.Models;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using HelperObject = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using System.Linq;
using System.Collections.Generic;
using DataFormatter = MelriRa.Infrastructure.Crosscutting.Extension.DataFormatter;
using MelriRa.Infrastructure.Crosscutting.Report.Impl;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Echo;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using EspeciePagamento = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamento;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class ValePresenteViewModel : ItemPagamentoViewModel, IValePresente
    {
        #region Propriedades

        public Seletor<IPainel> Seletor { get; protected set; }

        public override string Especie => "[ Y ] Vale presente";

        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo((int)EspeciePagamentoEnum.ValePresente);

        public override int EspeciePagamentoPosicionar => 23;

        public override string Descricao => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo((int)EspeciePagamentoEnum.ValePresente).Descricao;

        #endregion

        #region Campos

        /// <summary>
        /// Vouchers chosen for this entry; Callback uses it to refuse a repeated Id.
        /// </summary>
        private readonly Lista<ValePresenteDto> _valePresente = new Lista<ValePresenteDto>();

        #endregion

        #region Construtores

        public static ValePresenteViewModel Criar() => new ValePresenteViewModel();

        #endregion

        #region Fluent

        public ValePresenteViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;

            return new ValePresenteViewModel { Seletor = seletor, Valor = this.Valor };
        }

        #endregion

        #region Metodos Logicos

        private decimal _valor;

        public override void SomarValor(decimal valor)
        {
            // Remaining is the subtotal minus the sum of payment entries already in the
            // totalization panel's list. For example, subtotal 100 with 60 already entered leaves
            // 40, so a request of 50 throws.
            var subtotal = Seletor.Get<PainelTotalizacaoEmissorBase>().Subtotal;
            var somaItensPagamento = Seletor.Get<PainelTotalizacaoEmissorBase>().Lista.Itens.Sum(x => x.Valor);

            var valorRestanteAReceber = subtotal - somaItensPagamento;

            if (valor > valorRestanteAReceber)
                throw new Exception("Recebimento em 'Vale presente' deve ser limitado ao valor restante a pagar.");

            this._valor = valor;

            Seletor.Selecionar<PainelBuscaValePresente>();
            // SomarValor itself adds nothing to the entry; the amount is added later, when the
            // panel hands a voucher to Callback.
            Seletor.Get<PainelBuscaValePresente>().SetarCallback(Callback);
        }

        private void Callback(ValePresenteDto valePresente)
        {
            if (_valePresente.Itens.Any(x => x.Id.Equals(valePresente.Id)))
                throw new Exception("Este vale presente já foi selecionado.");

            // Voucher larger than the amount. Declining the first question records the voucher but
            // adds no value. Accepting leads to a second question; a yes sends the voucher with
            // its Valor reduced by the amount to AdicionarContraVale and stores the returned
            // voucher on the totalization panel. After accepting, flow falls through to record the
            // voucher and add the stored amount. For example, an 80 voucher for 50 asks for a 30
            // voucher and adds 50.
            if(valePresente.Valor > _valor)
            {
                var msg = "O valor do vale presente é maior que o valor a receber.\nVale Presente: {0:c2}\nReceber: {1:c2}\nDeseja continuar?";
                var result = DialogoFactory.MostrarDialogoSimNao(string.Format(msg, valePresente.Valor, _valor), false);

                if (result != System.Windows.MessageBoxResult.Yes)
                {
                    _valePresente.Adicionar(valePresente);
                    return;
                }

                result = DialogoFactory.MostrarDialogoSimNao(string.Format("Deseja criar um novo vale presente com o valor restante?"), false);

                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    ValePresenteDto novoVale = valePresente;
                    novoVale.Valor = valePresente.Valor - _valor;

                    var valePresenteNovo = Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IValePresenteModuleService, ValePresenteDto>(service => service.AdicionarContraVale(novoVale));


                    Seletor.Get<PainelTotalizacaoEmissorBase>().ContraValePresente = valePresenteNovo;

                }
            }
            else if(valePresente.Valor < _valor)
            {
                // Voucher smaller than the amount: after a yes, only the voucher's own value is
                // added. For example, a 30 voucher for 50 adds 30.
                var result = DialogoFactory.MostrarDialogoSimNao(string.Format("O valor do vale presente é menor que o valor a receber.\nVale Presente: {0:c2}\nReceber: {1:c2}\nDeseja continuar?", valePresente.Valor, _valor), false);

                if (result != System.Windows.MessageBoxResult.Yes)
                    return;

                base.SomarValor(valePresente.Valor);
                _valePresente.Adicionar(valePresente);
                return;
            }

            // Reached when the values are equal, or after an accepted larger voucher; either way
            // the full stored amount is added.
            _valePresente.Adicionar(valePresente);
            base.SomarValor(_valor);
        }

        public IEnumerable<ValePresenteDto> GetValePresente()
        {
            return _valePresente.Itens;
        }

        public override int CodigoSat => 12;

        #endregion

    }
}
