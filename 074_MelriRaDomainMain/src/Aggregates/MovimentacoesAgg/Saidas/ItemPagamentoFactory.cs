/*
 * Collects payment data through chained setters, each of which stores one value and returns the
 * same factory. Criar then picks the concrete ItemPagamento subclass for that data. The vale-troca
 * flag is checked before the payment species and overrides it. Otherwise the species code chooses
 * the subclass, and only the collection or value that subclass needs is passed along. The species
 * must be set before Criar unless the vale-troca flag is true, because the switch reads its
 * Codigo. Any code the switch does not list throws NotImplementedException.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Helper;

#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoFactory
    {
        /// <summary>
        /// Every item built receives both valor and valorDigitado unchanged. The factory never
        /// compares or checks them.
        /// </summary>
        private decimal valor;
        private decimal valorDigitado;
        private EspeciePagamento especiePagamento;
        /// <summary>
        /// This and the other collection fields stay null until their setter is called, and Criar
        /// passes them on as they are. The same parcelasPrazo field feeds both the Prazo and the
        /// PagamentoPosterior items.
        /// </summary>
        private IEnumerable<ParcelaPrazo> parcelasPrazo;
        private IEnumerable<InformacaoTransacaoTef> informacoesTransacoesTef;
        private IEnumerable<InformacaoTransacaoPos> informacoesTransacoesPos;
        private IEnumerable<InformacaoTransacaoCarteiraDigital> informacoesTransacoesCarteiraDigital;
        private IEnumerable<PagamentoTransacao> pagamentosTransacoes;
        private IEnumerable<string> valePresenteId;
        private IEnumerable<InformacaoVale> informacoesVales;
        private bool isValeTroca;
        private TipoConvenio tipoConvenio;

        public virtual ItemPagamentoFactory SetarEspeciePagamento(EspeciePagamento especiePagamento)
        {
            this.especiePagamento = especiePagamento;
            return this;
        }
        /// <summary>
        /// Looks up the full species value object from its integer code through
        /// EspeciePagamentoValueObjectService rather than storing the bare number.
        /// </summary>
        public virtual ItemPagamentoFactory SetarEspeciePagamento(int especiePagamento)
        {
            this.especiePagamento = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(especiePagamento);
            return this;
        }
        public virtual ItemPagamentoFactory SetarValor(decimal valor)
        {
            this.valor = valor;
            return this;
        }
        public virtual ItemPagamentoFactory SetarValorDigitado(decimal valorDigitado)
        {
            this.valorDigitado = valorDigitado;
            return this;
        }
        public virtual ItemPagamentoFactory SetarInformacoesTransacoesTef(IEnumerable<InformacaoTransacaoTef> informacoesTransacoesTef)
        {
            this.informacoesTransacoesTef = informacoesTransacoesTef;
            return this;
        }
        public virtual ItemPagamentoFactory SetarInformacoesTransacoesPos(IEnumerable<InformacaoTransacaoPos> informacoesTransacoesPos)
        {
            this.informacoesTransacoesPos = informacoesTransacoesPos;
            return this;
        }
        public virtual ItemPagamentoFactory SetarInformacoesTransacoesCarteiraDigital(IEnumerable<InformacaoTransacaoCarteiraDigital> informacoesTransacoesCarteiraDigital)
        {
            this.informacoesTransacoesCarteiraDigital = informacoesTransacoesCarteiraDigital;
            return this;
        }

        public virtual ItemPagamentoFactory SetarPagamentosTransacoes(IEnumerable<PagamentoTransacao> pagamentosTransacoes)
        {
            this.pagamentosTransacoes = pagamentosTransacoes;
            return this;
        }
        public virtual ItemPagamentoFactory SetarInformacoesVales(IEnumerable<InformacaoVale> informacoesVales)
        {
            this.informacoesVales = informacoesVales;
            return this;
        }
        /// <summary>
        /// The value set here is used by two species, Prazo and PagamentoPosterior.
        /// </summary>
        public virtual ItemPagamentoFactory SetarInformacoesPrazo(IEnumerable<ParcelaPrazo> parcelasPrazo)
        {
            this.parcelasPrazo = parcelasPrazo;
            return this;
        }
        public virtual ItemPagamentoFactory SetarTipoConvenio(TipoConvenio tipoConvenio)
        {
            this.tipoConvenio = tipoConvenio;
            return this;
        }
        public virtual ItemPagamentoFactory SetarIsValeTroca(bool isValeTroca)
        {
            this.isValeTroca = isValeTroca;
            return this;
        }
        public virtual ItemPagamentoFactory SetarValePresenteId(IEnumerable<string> valePresenteId)
        {
            this.valePresenteId = valePresenteId;
            return this;
        }

        /// <summary>
        /// The factory's state is not reset, so calling Criar again builds a new item from the same
        /// values.
        /// </summary>
        public virtual ItemPagamento Criar()
        {
            // When this flag is true, the species is never read, so it may still be null.
            if (isValeTroca)
                return new ItemPagamentoValeTroca(valor, valorDigitado);

            // For example, species code Doc with valor 100 returns new ItemPagamentoDoc(100,
            // valorDigitado), and every collection field is ignored.
            switch (especiePagamento.Codigo)
            {

                case (int)EnumEspeciePagamento.Cartao:
                    return new ItemPagamentoCartao(valor, valorDigitado, informacoesTransacoesTef);

                case (int)EnumEspeciePagamento.CartaoPos:
                    return new ItemPagamentoCartaoPos(valor, valorDigitado, informacoesTransacoesPos);

                case (int)EnumEspeciePagamento.Cheque:
                    // The cheque item needs the species as EspeciePagamentoCheque, so the stored
                    // species is converted with HelperObject.To first.
                    return new ItemPagamentoCheque(valor, valorDigitado, HelperObject.To<EspeciePagamentoCheque>(especiePagamento));

                case (int)EnumEspeciePagamento.Dinheiro:
                    return new ItemPagamentoDinheiro(valor, valorDigitado);

                case (int)EnumEspeciePagamento.Convenio:
                    // Only this item uses tipoConvenio. It holds its default enum value if
                    // SetarTipoConvenio was never called.
                    return new ItemPagamentoConvenio(valor, valorDigitado, tipoConvenio);

                case (int)EnumEspeciePagamento.Prazo:
                    return new ItemPagamentoPrazo(valor, valorDigitado, parcelasPrazo);

                case (int)EnumEspeciePagamento.Vale:
                    return new ItemPagamentoVale(valor, valorDigitado, informacoesVales);

                case (int)EnumEspeciePagamento.DepositoBancario:
                    return new ItemPagamentoDepositoBancario(valor, valorDigitado);

                case (int)EnumEspeciePagamento.Ted:
                    return new ItemPagamentoTed(valor, valorDigitado);

                case (int)EnumEspeciePagamento.Doc:
                    return new ItemPagamentoDoc(valor, valorDigitado);
                case (int)EnumEspeciePagamento.ValePresente:
                    // Unlike the other constructors here, this one takes its specific data, the
                    // valePresenteId list, before the two amounts.
                    return new ItemPagamentoValePresente(valePresenteId, valor, valorDigitado);
                case (int)EnumEspeciePagamento.CarteiraDigital:
                    return new ItemPagamentoCarteiraDigital(valor, valorDigitado, informacoesTransacoesCarteiraDigital);
                case (int)EnumEspeciePagamento.ChequeEletronico:
                    // The ChequeEletronico code produces an ItemPagamentoTerminalPos built from
                    // pagamentosTransacoes.
                    return new ItemPagamentoTerminalPos(valor, valorDigitado, pagamentosTransacoes);
                case (int)EnumEspeciePagamento.PagamentoPosterior:
                    // Reuses the installments that were set through SetarInformacoesPrazo.
                    return new ItemPagamentoPagamentoPosterior(valor, valorDigitado, parcelasPrazo);
            }

            // Reached by any species code that no case above matches.
            throw new NotImplementedException();
        }
    }
}
