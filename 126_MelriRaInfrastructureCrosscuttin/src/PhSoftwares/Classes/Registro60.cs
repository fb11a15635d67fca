/*
 * Builds the fixed-width line of record type 60, a fiscal document header with its model,
 * situation, operation counter, issue date, total, buyer CPF/CNPJ and name, electronic key and
 * coupon counter. It also carries a sequence of Registro61 items, but its own line does not
 * include them. Values are set through the same Criar, Com and Build chain as the other records.
 * ObterLinha writes data only for three model codes and otherwise emits the type followed by
 * blanks.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro60 : IRegistro
    {
        /// <summary>
        /// Cancel flag, read only through SituacaoDocumento. It defaults to false until
        /// ComCancelado is called.
        /// </summary>
        private bool _cancelado;

        private Registro60()
        {
        }

        /// <summary>
        /// Called only by Build. Its argument order must match Build's, including the private
        /// cancel flag in second place.
        /// </summary>
        private Registro60(string modelodocumento, bool cancelado, long contadorordemoperacao, DateTime dataemissao, decimal valortotal, string cpfcnpjadquirente, string nomeadquirente, string chaveeletronica, string contadorcupomfiscal, IEnumerable<Registro61> registros61)
        {
            ModeloDocumento = modelodocumento;
            _cancelado = cancelado;
            ContadorOrdemOperacao = contadorordemoperacao;
            DataEmissao = dataemissao;
            ValorTotal = valortotal;
            CpfCnpjAdquirente = cpfcnpjadquirente;
            NomeAdquirente = nomeadquirente;
            ChaveEletronica = chaveeletronica;
            ContadorCupomFiscal = contadorcupomfiscal;
            Registros61 = registros61;
        }

        public string Tipo { get => "60"; }

        public string ModeloDocumento { get; protected set; }

        /// <summary>
        /// "00" when not cancelled and "02" when cancelled. ComCancelado(true) therefore turns the
        /// two-character situation column into "02".
        /// </summary>
        public string SituacaoDocumento { get => _cancelado == false ? "00" : "02"; }

        public long ContadorOrdemOperacao { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public string CpfCnpjAdquirente { get; protected set; }

        public string NomeAdquirente { get; protected set; }

        public string ChaveEletronica { get; protected set; }

        public string ContadorCupomFiscal { get; protected set; }

        /// <summary>
        /// Build passes this same reference on, so every instance in a chain shares one sequence.
        /// Enumerating it happens wherever a caller reads it, not here.
        /// </summary>
        public IEnumerable<Registro61> Registros61 { get; protected set; }

        public static Registro60 Criar()
        {
            return new Registro60();
        }

        protected Registro60 Build()
        {
            // Copies the private cancel flag together with the public properties, so the situation
            // survives each chained Com call.
            return new Registro60(ModeloDocumento, _cancelado, ContadorOrdemOperacao, DataEmissao, ValorTotal, CpfCnpjAdquirente, NomeAdquirente, ChaveEletronica, ContadorCupomFiscal, Registros61);
        }

        public Registro60 ComModeloDocumento(string modelodocumento)
        {
            ModeloDocumento = modelodocumento;
            return Build();
        }

        public Registro60 ComCancelado(bool cancelado)
        {
            _cancelado = cancelado;
            return Build();
        }

        public Registro60 ComContadorOrdemOperacao(long contadorordemoperacao)
        {
            ContadorOrdemOperacao = contadorordemoperacao;
            return Build();
        }

        public Registro60 ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public Registro60 ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Registro60 ComCpfCnpjAdquirente(string cpfcnpjadquirente)
        {
            CpfCnpjAdquirente = cpfcnpjadquirente;
            return Build();
        }

        public Registro60 ComNomeAdquirente(string nomeadquirente)
        {
            NomeAdquirente = nomeadquirente;
            return Build();
        }

        public Registro60 ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Registro60 ComContadorCupomFiscal(string contadorcupomfiscal)
        {
            ContadorCupomFiscal = contadorcupomfiscal;
            return Build();
        }

        public Registro60 ComRegistros61(IEnumerable<Registro61> registros61)
        {
            Registros61 = registros61;
            return Build();
        }

        public string ObterLinha()
        {
            var registro = string.Empty;
            registro += Tipo;

            // ModeloDocumento must be set before this runs, because Equals is called on it. The
            // comparison is exact and case-sensitive, so "2d" falls to the blank branch.
            if (ModeloDocumento.Equals("2D") || ModeloDocumento.Equals("59") || ModeloDocumento.Equals("02"))
            {
                registro += Formatos.FormatarAlfanumerico(ModeloDocumento, 2, true, ' ');
                registro += Formatos.FormatarAlfanumerico(SituacaoDocumento, 2, true, ' ');
                registro += Formatos.FormatarNumerico(ContadorOrdemOperacao, 9, true, ' ');
                registro += Formatos.FormatarDataDDMMAAAA(DataEmissao);
                registro += Formatos.FormatarNumerico(ValorTotal, 2, 12);
                registro += Formatos.FormatarAlfanumerico(CpfCnpjAdquirente, 14, true, ' ');
                registro += Formatos.FormatarAlfanumerico(NomeAdquirente, 70, true, ' ');
                registro += Formatos.FormatarAlfanumerico(ChaveEletronica, 44, true, ' ');
                registro += Formatos.FormatarAlfanumerico(ContadorCupomFiscal, 9, true, ' ');
                // 84 trailing blanks complete the data branch.
                registro += Formatos.FormatarAlfanumerico("", 84, true, ' ');
            }
            else
            {
                // 254 blanks match the data branch: 2 + 2 + 9 + 8 + 12 + 14 + 70 + 44 + 9 + 84 =
                // 254, counting the date as 8 and the value as 12. With the type, either branch
                // gives 256 positions.
                registro += Formatos.FormatarAlfanumerico("", 254, true, ' ');
            }

            return registro;
        }
    }
}
