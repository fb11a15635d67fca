/*
 * Builds a "2082" record with a model, device serial numbers, a register number, a document
 * number, an issue date and an access key, and writes them as one delimited line. The model is
 * held as raw text in _modelo and converted to a numeric code through HelperModelo.ObterCodigo
 * only when Modelo is read. Values are set through Com methods that change the current object and
 * return a fresh copy from Build. ObterLinha then formats the fields in a fixed order and appends
 * Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

    public class Registro2082 : IRegistro
    {
        /// <summary>
        /// Raw model text kept out of the public surface. Modelo reads it each time, so there is no
        /// cached code to keep in sync.
        /// </summary>
        private string _modelo;

        private Registro2082()
        {
        }

        /// <summary>
        /// Receives the raw model text rather than the derived code, so a copy made by Build
        /// converts the same text again when its Modelo is read.
        /// </summary>
        private Registro2082(string modelo, string numeroserieecf, int numerocaixa, long documento, DateTime emissao, string numeroseriesat, string chaveacessocfe)
        {
            _modelo = modelo;
            this.NumeroSerieEcf = numeroserieecf;
            this.NumeroCaixa = numerocaixa;
            this.Documento = documento;
            this.Emissao = emissao;
            this.NumeroSerieSat = numeroseriesat;
            this.ChaveAcessoCfe = chaveacessocfe;
        }


        /// <summary>
        /// Declared ahead of the properties, but it plays the same role as in the sibling records.
        /// Every property and _modelo must be passed here, or the copy returned by a Com call loses
        /// it.
        /// </summary>
        protected Registro2082 Build()
        {
            return new Registro2082(_modelo,
                                              NumeroSerieEcf,
                                              NumeroCaixa,
                                              Documento,
                                              Emissao,
                                              NumeroSerieSat,
                                              ChaveAcessoCfe);
        }

        public string Tipo
        {
            get
            {
                return "2082";
            }
        }

        /// <summary>
        /// Returns whatever HelperModelo.ObterCodigo gives for the stored text, including the case
        /// where ComModelo was never called and _modelo is still null.
        /// </summary>
        public int Modelo
        {
            get
            {
                return HelperModelo.ObterCodigo(_modelo);
            }
        }

        public string NumeroSerieEcf
        {
            get;
            protected set;
        }

        public int NumeroCaixa
        {
            get;
            protected set;
        }

        public long Documento
        {
            get;
            protected set;
        }

        public DateTime Emissao
        {
            get;
            protected set;
        }

        public string NumeroSerieSat
        {
            get;
            protected set;
        }

        public string ChaveAcessoCfe
        {
            get;
            protected set;
        }


        public static Registro2082 Criar()
        {
            return new Registro2082();
        }

        /// <summary>
        /// Stores the text unchanged; no validation happens until Modelo is read during ObterLinha.
        /// </summary>
        public Registro2082 ComModelo(string modelo)
        {
            _modelo = modelo;
            return this.Build();
        }

        public Registro2082 ComNumeroSerieEcf(string numeroserieecf)
        {
            this.NumeroSerieEcf = numeroserieecf;
            return this.Build();
        }

        public Registro2082 ComNumeroCaixa(int numerocaixa)
        {
            this.NumeroCaixa = numerocaixa;
            return this.Build();
        }

        public Registro2082 ComDocumento(long documento)
        {
            this.Documento = documento;
            return this.Build();
        }

        /// <summary>
        /// Unset, Emissao stays at default(DateTime), and that value reaches FormatarData in
        /// ObterLinha.
        /// </summary>
        public Registro2082 ComEmissao(DateTime emissao)
        {
            this.Emissao = emissao;
            return this.Build();
        }

        public Registro2082 ComNumeroSerieSat(string numeroseriesat)
        {
            this.NumeroSerieSat = numeroseriesat;
            return this.Build();
        }

        public Registro2082 ComChaveAcessoCfe(string chaveacessocfe)
        {
            this.ChaveAcessoCfe = chaveacessocfe;
            return this.Build();
        }

        public string ObterLinha()
        {
            // The order is the line layout: type, model code, NumeroSerieEcf, NumeroCaixa,
            // Documento, Emissao as "dd/MM/yyyy", NumeroSerieSat, ChaveAcessoCfe, then the
            // delimiter.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(Modelo, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(NumeroSerieEcf, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(NumeroCaixa, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(Documento, Constantes.NUM_ZERO) +
                    Formatos.FormatarData(Emissao, "dd/MM/yyyy") +
                    Formatos.FormatarAlfanumerico(NumeroSerieSat, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(ChaveAcessoCfe, Constantes.NUM_ZERO) +
                    Formatos.Delimitador;
        }
    }
}
