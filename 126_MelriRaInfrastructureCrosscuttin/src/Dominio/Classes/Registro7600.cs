/*
 * Models a 7600 record holding an order number stored as a string, a produced-product string, a
 * date, a completion string, a decimal quantity and unit value, and two nested sequences of
 * Registro7610 and Registro7620 items. Creation follows the shared pattern: Criar, then Com
 * methods that set the receiver, with Build making copies that share the nested sequences by
 * reference. ObterLinha writes the scalar fields in a fixed order with the delimiter last, and
 * neither nested sequence is written.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7600 : IRegistro
    {
        private Registro7600() { }

        private Registro7600(
            string numeroordemproducao,
            string produtoproduzido,
            DateTime data,
            string conclusao,
            decimal quantidade,
            decimal valorunitario,
            IEnumerable<Registro7610> registro7610,
            IEnumerable<Registro7620> registro7620
        )
        {
            NumeroOrdemProducao = numeroordemproducao;
            ProdutoProduzido = produtoproduzido;
            Data = data;
            Conclusao = conclusao;
            Quantidade = quantidade;
            ValorUnitario = valorunitario;
            Registro7610 = registro7610;
            Registro7620 = registro7620;
        }

        public string Tipo => "7600";

        public string NumeroOrdemProducao { get; protected set; }

        public string ProdutoProduzido { get; protected set; }

        public DateTime Data { get; protected set; }

        public string Conclusao { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal ValorUnitario { get; protected set; }

        public IEnumerable<Registro7610> Registro7610 { get; protected set; }

        public IEnumerable<Registro7620> Registro7620 { get; protected set; }

        public static Registro7600 Criar() => new Registro7600();

        /// <summary>
        /// The argument order must follow this constructor's parameter list, which differs from
        /// Registro7500's: the order number comes first and the date third.
        /// </summary>
        protected Registro7600 Build() => new Registro7600(
            NumeroOrdemProducao,
            ProdutoProduzido,
            Data,
            Conclusao,
            Quantidade,
            ValorUnitario,
            Registro7610,
            Registro7620
        );

        /// <summary>
        /// Converts the long with ToString, so 987 is stored as the string 987. This field cannot
        /// be set from a string directly.
        /// </summary>
        public Registro7600 ComNumeroOrdemProducao(long numeroordemproducao)
        {
            NumeroOrdemProducao = numeroordemproducao.ToString();
            return Build();
        }

        public Registro7600 ComProdutoProduzido(string produtoproduzido)
        {
            ProdutoProduzido = produtoproduzido;
            return Build();
        }

        public Registro7600 ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        /// <summary>
        /// Conclusao is kept as given, and no check on its content happens here.
        /// </summary>
        public Registro7600 ComConclusao(string conclusao)
        {
            Conclusao = conclusao;
            return Build();
        }

        public Registro7600 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Registro7600 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        /// <summary>
        /// Replaces the whole Registro7610 sequence, and ComRegistro7620 does the same for its own
        /// sequence.
        /// </summary>
        public Registro7600 ComRegistro7610(IEnumerable<Registro7610> registro7610)
        {
            Registro7610 = registro7610;
            return Build();
        }

        public Registro7600 ComRegistro7620(IEnumerable<Registro7620> registro7620)
        {
            Registro7620 = registro7620;
            return Build();
        }

        /// <summary>
        /// Both Quantidade and ValorUnitario use precision argument 6, and Conclusao is written as
        /// a plain string between the date and the quantity.
        /// </summary>
        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(NumeroOrdemProducao, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(ProdutoProduzido, 0)}" +
                   $"{Formatos.FormatarData(Data, "dd/MM/yyyy")}" +
                   $"{Formatos.FormatarAlfanumerico(Conclusao, 0)}" +
                   $"{Formatos.FormatarNumerico(Quantidade, 6)}" +
                   $"{Formatos.FormatarNumerico(ValorUnitario, 6)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
