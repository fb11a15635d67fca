/*
 * Represents the FES record that an Esi carries in its Fes property and renders it as one line.
 * Criar and the Com* methods work as in Esi: each setter changes the current instance and returns
 * a copy from Build. ObterLinha writes the type, the invoice number, two fixed codes and two
 * amounts; the Tes and Des children are held but not written.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
    public class Fes : IRegistro
    {
        #region Construtores
        private Fes()
        {
        }

        private Fes(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Tes> tes, Des des)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            Tes = tes;
            Des = des;
        }
        #endregion

        #region Propriedades

        public string Tipo
        {
            get { return "FES"; }
        }

        public string NumeroFatura { get; protected set; }

        /// <summary>
        /// Both codes are constants, so every FES line carries 1 in these fields;
        /// TipoDocumentoFatura is still formatted with width 6.
        /// </summary>
        public string TipoOperacao
        {
            get { return "1"; }
        }

        public string TipoDocumentoFatura
        {
            get { return "1"; }
        }

        public decimal ValorFatura { get; protected set; }
        public decimal ValorDesconto { get; protected set; }

        public IEnumerable<Tes> Tes { get; protected set; }
        public Des Des { get; protected set; }

        #endregion

        #region Metodos (publicos)

        public string ObterLinha()
        {
            // The invoice number gets width 60, and both amounts are passed 2 like the decimal
            // fields of Esi.
            var result =  

                Tipo +
                Formatos.FormatarAlfanumerico(NumeroFatura, 60) +
                Formatos.FormatarAlfanumerico(TipoOperacao, 1) +
                Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6) +
                Formatos.FormatarNumerico(ValorFatura, 2) +
                Formatos.FormatarNumerico(ValorDesconto, 2);

            return result;
        }

        /// <summary>
        /// Passes Tes and Des by reference, so the copy and the original share them.
        /// </summary>
        protected Fes Build()
        {
            return new Fes(NumeroFatura, ValorFatura, ValorDesconto, Tes, Des);
        }

        #endregion


        #region Metodos (estaticos)

        public static Fes Criar()
        {
            return new Fes();
        }

        public Fes ComNumeroFatura(string numerofatura)
        {
            NumeroFatura = numerofatura;
            return Build();
        }

        public Fes ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;
            return Build();
        }

        public Fes ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Fes ComTes(IEnumerable<Tes> tes)
        {
            Tes = tes;
            return Build();
        }

        public Fes ComDes(Des des)
        {
            Des = des;
            return Build();
        }

        #endregion
    }
}
