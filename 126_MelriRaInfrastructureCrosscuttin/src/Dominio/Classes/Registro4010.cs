/*
 * Models a record of type 4010 holding a tax situation code, an operation value, a rate and a tax
 * value. It is built like the other records: Criar, then Com methods that set a field on the
 * receiver and return a fresh copy from Build. The raw amounts sit in private fields, and the
 * public getters mask them according to the situation code, so ObterLinha writes the masked
 * values.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro4010 : IRegistro
    {
        #region Campos e Propriedades Privados

        /// <summary>
        /// Raw amounts as set. Build copies these fields, not the masked getters, so an AT or AS
        /// record keeps its operation value across copies.
        /// </summary>
        private decimal _valorOperacao;
        private decimal _valorImposto;

        #endregion

        #region Construtores

        private Registro4010() { }

        private Registro4010(string situacaotributaria, decimal valoroperacao, decimal aliquota, decimal valorimposto)
        {
            SituacaoTributaria = situacaotributaria;
            _valorOperacao = valoroperacao;
            Aliquota = aliquota;
            _valorImposto = valorimposto;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "4010"; } }
        public string SituacaoTributaria { get; protected set; }
        /// <summary>
        /// These getters read SituacaoTributaria, so it must be set before any of them or
        /// ObterLinha is used. The comparisons are ordinal and case-sensitive. Examples: T with
        /// rate 18 gives the stored operation and tax values; AT gives operation 0 and the stored
        /// tax; T with rate 0 gives tax 0.
        /// </summary>
        public decimal ValorOperacao { get { return IsAcrescimo == false ? _valorOperacao : 0; } }
        public decimal Aliquota { get; protected set; }
        public decimal ValorImposto { get { return IsTributado == false && IsAcrescimo == false ? 0 : _valorImposto; } }
        public bool IsAcrescimo { get { return SituacaoTributaria.Equals("AT") || SituacaoTributaria.Equals("AS"); } }
        public bool IsTributado { get { return (SituacaoTributaria.Equals("T") || SituacaoTributaria.Equals("S")) && Aliquota > 0; } }

        #endregion

        #region Métodos

        public static Registro4010 Criar()
        {
            return new Registro4010();
        }

        protected Registro4010 Build()
        {
            return new Registro4010(SituacaoTributaria, _valorOperacao, Aliquota, _valorImposto);
        }

        public Registro4010 ComSituacaoTributaria(string situacaotributaria)
        {
            SituacaoTributaria = situacaotributaria;

            return Build();
        }

        public Registro4010 ComValorOperacao(decimal valoroperacao)
        {
            _valorOperacao = valoroperacao;

            return Build();
        }

        public Registro4010 ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;

            return Build();
        }

        public Registro4010 ComValorImposto(decimal valorimposto)
        {
            _valorImposto = valorimposto;

            return Build();
        }

        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) 
                + Formatos.FormatarAlfanumerico(SituacaoTributaria, 0) 
                + Formatos.FormatarNumerico(ValorOperacao, 2) 
                + Formatos.FormatarNumerico(Aliquota, 2) 
                + Formatos.FormatarNumerico(ValorImposto, 2) 
                + Formatos.Delimitador;
        }

        #endregion
    }
}
