/*
 * Builds and serializes a DFR record. Most values are stored directly, but the operation is stored
 * as the description of a TipoOperacao value. Especie is not stored at all: it is recomputed from
 * the private model code through HelperEspecies each time it is read, so ObterLinha reflects the
 * model code at the moment of writing. Com methods assign to the receiving instance and return a
 * Build copy that carries the model code along.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Dfr : IRegistro
    {
        /// <summary>
        /// Set only through ComCodigoModelo. It stays null until then, and that null is what
        /// ObterEspecie receives.
        /// </summary>
        private string _codigoModelo;

        public string Operacao { get; protected set; }

        public bool DocumentoProprio { get; protected set; }

        /// <summary>
        /// Computed on every read, never cached. Calling ComCodigoModelo changes Especie on this
        /// instance and on the copy it returns.
        /// </summary>
        public string Especie { get => HelperEspecies.ObterEspecie(_codigoModelo); }

        public string ChaveEletronica { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        public string Numero { get; protected set; }

        public int RemetenteDestinatario { get; protected set; }

        private Dfr(string operacao, bool documentoproprio, string chaveeletronica, DateTime dataemissao, string serie, string subserie, string numero, int remetentedestinatario, string codigoModelo)
        {
            _codigoModelo = codigoModelo;

            Operacao = operacao;
            DocumentoProprio = documentoproprio;
            ChaveEletronica = chaveeletronica;
            DataEmissao = dataemissao;
            Serie = serie;
            Subserie = subserie;
            Numero = numero;
            RemetenteDestinatario = remetentedestinatario;
        }

        private Dfr()
        {
        }

        public string Tipo => "DFR";

        public string ObterLinha()
        {
            // Widths passed are Operacao 1, Especie 5, ChaveEletronica 44, Serie and Subserie 3,
            // and Numero 9. DocumentoProprio goes through FormatarBoleano and
            // RemetenteDestinatario through FormatarInteiro.
            return $@"{Tipo}{Formatos.FormatarAlfanumerico(Operacao, 1)}{Formatos.FormatarBoleano(DocumentoProprio)}{Formatos.FormatarAlfanumerico(Especie, 5)}" +
                $@"{Formatos.FormatarAlfanumerico(ChaveEletronica, 44)}{Formatos.FormatarData(DataEmissao)}{Formatos.FormatarAlfanumerico(Serie, 3)}" +
                $@"{Formatos.FormatarAlfanumerico(Subserie, 3)}{Formatos.FormatarAlfanumerico(Numero, 9)}{Formatos.FormatarInteiro(RemetenteDestinatario)}";
        }

        protected Dfr Build()
        {
            // codigoModelo comes last in the constructor signature although it is the first field
            // in the class, so keep Build and the constructor aligned when adding fields.
            return new Dfr(Operacao, DocumentoProprio, ChaveEletronica, DataEmissao, Serie, Subserie, Numero, RemetenteDestinatario, _codigoModelo);
        }

        public static Dfr Criar()
        {
            return new Dfr();
        }

        /// <summary>
        /// Takes the enum and stores the text from HelperEnum.RetornarDescricao. Operacao therefore
        /// holds that description, not the enum name or number, and it is later written at width 1.
        /// </summary>
        public Dfr ComOperacao(TipoOperacao operacao)
        {
            Operacao = HelperEnum.RetornarDescricao(operacao);
            return Build();
        }

        public Dfr ComDocumentoProprio(bool documentoproprio)
        {
            DocumentoProprio = documentoproprio;
            return Build();
        }

        public Dfr ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Dfr ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public Dfr ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Dfr ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        public Dfr ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }

        public Dfr ComRemetenteDestinatario(int remetentedestinatario)
        {
            RemetenteDestinatario = remetentedestinatario;
            return Build();
        }

        public Dfr ComCodigoModelo(string codigoModelo)
        {
            _codigoModelo = codigoModelo;
            return Build();
        }
    }
}
