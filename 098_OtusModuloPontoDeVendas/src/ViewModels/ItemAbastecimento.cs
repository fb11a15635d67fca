/*
 * Holds one dispensing entry for display: date and time, product description, nozzle, amount and
 * identifier, plus a bindable Selecionado flag. Instances start from Criar and pass through the
 * Com methods. Each Com method returns a new object that copies the other fields and replaces one,
 * so the receiver is unchanged and calls chain, for example Criar().ComBico(3).ComValor(50m).
 */
using System;
using System.Linq.Expressions;
using DevExpress.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemAbastecimento : BindableBase
    {
        /// <summary>
        /// Used by Criar; every field keeps its default: null strings, zero and DateTime.MinValue.
        /// </summary>
        private ItemAbastecimento()
        {
        }

        private ItemAbastecimento(
            DateTime dataHora,
            string descricaoProduto,
            int bico,
            decimal valor,
            string idAbastecimento
            )
        {
            DataHora = dataHora;
            DescricaoProduto = descricaoProduto;
            Bico = bico;
            Valor = valor;
            IdAbastecimento = idAbastecimento;
        }

        public DateTime DataHora { get; protected set; }
        public string DescricaoProduto { get; protected set; }
        public int Bico { get; protected set; }
        public decimal Valor { get; protected set; }
        public string IdAbastecimento { get; protected set; }

        /// <summary>
        /// The Com methods do not copy this flag, so every new instance starts unselected.
        /// </summary>
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public static ItemAbastecimento Criar()
        {
            return new ItemAbastecimento();
        }

        /// <summary>
        /// Keep the returned instance; this one is not modified.
        /// </summary>
        public ItemAbastecimento ComDataHora(DateTime dataHora)
        {
            return new ItemAbastecimento(
                    dataHora,
                    DescricaoProduto,
                    Bico,
                    Valor,
                    IdAbastecimento
                );
        }

        public ItemAbastecimento ComDescricaoProduto(string descricaoProduto)
        {
            return new ItemAbastecimento(
                    DataHora,
                    descricaoProduto,
                    Bico,
                    Valor,
                    IdAbastecimento
                );
        }

        public ItemAbastecimento ComBico(int bico)
        {
            return new ItemAbastecimento(
                    DataHora,
                    DescricaoProduto,
                    bico,
                    Valor,
                    IdAbastecimento
                );
        }

        public ItemAbastecimento ComValor(decimal valor)
        {
            return new ItemAbastecimento(
                    DataHora,
                    DescricaoProduto,
                    Bico,
                    valor,
                    IdAbastecimento
                );
        }

        public ItemAbastecimento ComIdAbastecimento(string idAbastecimento)
        {
            return new ItemAbastecimento(
                    DataHora,
                    DescricaoProduto,
                    Bico,
                    Valor,
                    idAbastecimento
                );
        }
    }
}
