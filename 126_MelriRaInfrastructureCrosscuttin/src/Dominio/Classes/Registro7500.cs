/*
 * Models a 7500 record holding a date, an order number kept as a string, a product string, a
 * decimal quantity, a forecast date and a sequence of Registro7510 components. Criar gives
 * defaults, and each Com method sets the receiver's property before Build returns a new copy that
 * shares the same Registro7510 sequence. ObterLinha writes only the scalar fields, with both dates
 * in the dd/MM/yyyy pattern and the quantity at precision argument 6.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7500 : IRegistro
    {
        private Registro7500() { }

        private Registro7500(
            DateTime data,
            string numeroOrdemProducao,
            string produtoProduzir,
            decimal quantidade,
            DateTime previsaoConclusao,
            IEnumerable<Registro7510> registro7510
        )
        {
            Data = data;
            NumeroOrdemProducao = numeroOrdemProducao;
            ProdutoProduzir = produtoProduzir;
            Quantidade = quantidade;
            PrevisaoConclusao = previsaoConclusao;
            Registro7510 = registro7510;
        }
        public string Tipo => "7500";

        public DateTime Data { get; protected set; }

        public string NumeroOrdemProducao { get; protected set; }

        public string ProdutoProduzir { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public DateTime PrevisaoConclusao { get; protected set; }

        public IEnumerable<Registro7510> Registro7510 { get; protected set; }

        /// <summary>
        /// Starting point of the chain. Data and PrevisaoConclusao stay DateTime.MinValue unless
        /// they are set.
        /// </summary>
        public static Registro7500 Criar()
        {
            return new Registro7500();
        }

        protected Registro7500 Build()
        {
            return new Registro7500(
                Data,
                NumeroOrdemProducao,
                ProdutoProduzir,
                Quantidade,
                PrevisaoConclusao,
                Registro7510
            );
        }

        public Registro7500 ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        /// <summary>
        /// Accepts a long and stores its ToString form, so 1234 is stored as the string 1234, which
        /// ObterLinha then passes to FormatarAlfanumerico.
        /// </summary>
        public Registro7500 ComNumeroOrdemProducao(long numeroordemproducao)
        {
            NumeroOrdemProducao = numeroordemproducao.ToString();
            return Build();
        }

        public Registro7500 ComProdutoProduzir(string produtoproduzir)
        {
            ProdutoProduzir = produtoproduzir;
            return Build();
        }

        public Registro7500 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Registro7500 ComPrevisaoConclusao(DateTime previsaoconclusao)
        {
            PrevisaoConclusao = previsaoconclusao;
            return Build();
        }

        /// <summary>
        /// Replaces the component sequence. There is no single-item append here, so the full
        /// collection must be passed.
        /// </summary>
        public Registro7500 ComRegistro7510(IEnumerable<Registro7510> registro7510)
        {
            Registro7510 = registro7510;
            return Build();
        }

        /// <summary>
        /// Quantidade uses precision argument 6 rather than the 2 used for money amounts in other
        /// records.
        /// </summary>
        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                $"{Formatos.FormatarData(Data, "dd/MM/yyyy")}" +
                $"{Formatos.FormatarAlfanumerico(NumeroOrdemProducao, 0)}" +
                $"{Formatos.FormatarAlfanumerico(ProdutoProduzir, 0)}" +
                $"{Formatos.FormatarNumerico(Quantidade, 6)}" +
                $"{Formatos.FormatarData(PrevisaoConclusao, "dd/MM/yyyy")}" +
                $"{Formatos.Delimitador}";
        }
    }
}
