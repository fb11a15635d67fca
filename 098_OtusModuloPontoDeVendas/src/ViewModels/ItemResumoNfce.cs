/*
 * Holds one NFC-e summary row for display: source movement reference, number, series, issue time,
 * status, amount and history, with a bindable Selecionado flag. Rows start from Criar and pass
 * through the Com methods. Each Com method returns a new object that copies the other fields and
 * replaces one. Only Selecionar changes an existing row, and it returns that same row so calls can
 * chain.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Views.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemResumoNfce : BindableBase
    {
        /// <summary>
        /// Leaves Selecionado false, so a row taken straight from Criar starts unselected.
        /// </summary>
        private ItemResumoNfce()
        {
        }

        private ItemResumoNfce(
                string movimentacaoReferencia,
                long numero,
                string serie,
                DateTime dataHoraEmissao,
                string situacao,
                decimal valor,
                string historico
            )
        {
            // Every row built by a Com method starts selected, whatever the previous row's flag
            // was. For example, Criar() is unselected but Criar().ComNumero(10) is selected.
            Selecionado = true;
            MovimentacaoReferencia = movimentacaoReferencia;
            Numero = numero;
            Serie = serie;
            DataHoraEmissao = dataHoraEmissao;
            Situacao = situacao;
            Valor = valor;
            Historico = historico;
        }

        /// <summary>
        /// Changes this row in place and raises the change notification, unlike the Com methods,
        /// which create new rows.
        /// </summary>
        public ItemResumoNfce Selecionar(bool valor)
        {
            Selecionado = valor;
            return this;
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// The public API sets these only through the constructor; derived types can also write
        /// them through the protected setters.
        /// </summary>
        public string MovimentacaoReferencia { get; protected set; }
        public long Numero { get; protected set; }
        public string Serie { get; protected set; }
        public DateTime DataHoraEmissao { get; protected set; }
        public string Situacao { get; protected set; }
        public decimal Valor { get; protected set; }
        public string Historico { get; protected set; }

        public static ItemResumoNfce Criar()
        {
            return new ItemResumoNfce();
        }

        /// <summary>
        /// Keep the returned row; this one is not modified.
        /// </summary>
        public ItemResumoNfce ComMovimentacaoReferencia(string movimentacaoReferencia)
        {
            return new ItemResumoNfce(
                movimentacaoReferencia,
                Numero,
                Serie,
                DataHoraEmissao,
                Situacao,
                Valor,
                Historico
                );
        }

        public ItemResumoNfce ComNumero(long numero)
        {
            return new ItemResumoNfce(
                MovimentacaoReferencia,
                numero,
                Serie,
                DataHoraEmissao,
                Situacao,
                Valor,
                Historico
            );
        }

        public ItemResumoNfce ComSerie(string serie)
        {
            return new ItemResumoNfce(
                MovimentacaoReferencia,
                Numero,
                serie,
                DataHoraEmissao,
                Situacao,
                Valor,
                Historico
            );
        }

        public ItemResumoNfce ComDataHoraEmissao(DateTime dataHoraEmissao)
        {
            return new ItemResumoNfce(
                MovimentacaoReferencia,
                Numero,
                Serie,
                dataHoraEmissao,
                Situacao,
                Valor,
                Historico
            );
        }

        public ItemResumoNfce ComSituacao(string situacao)
        {
            return new ItemResumoNfce(
                MovimentacaoReferencia,
                Numero,
                Serie,
                DataHoraEmissao,
                situacao,
                Valor,
                Historico
            );
        }

        public ItemResumoNfce ComValor(decimal valor)
        {
            return new ItemResumoNfce(
                MovimentacaoReferencia,
                Numero,
                Serie,
                DataHoraEmissao,
                Situacao,
                valor,
                Historico
            );
        }

        public ItemResumoNfce ComHistorico(string historico)
        {
            // RemoverQuebraDeLinha strips line breaks from the history before it is stored.
            return new ItemResumoNfce(
                MovimentacaoReferencia,
                Numero,
                Serie,
                DataHoraEmissao,
                Situacao,
                Valor,
                historico.RemoverQuebraDeLinha()
            );
        }
    }
}
