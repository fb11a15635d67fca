/*
 * Builds a "2095" record describing a note and its export data, and renders its scalar fields as
 * one delimited text line. It also holds a sequence of Registro2096 objects that are carried along
 * but do not appear in ObterLinha's output. Values are set through Com methods, each of which
 * writes onto the current instance and returns a new copy from Build. The copy receives the same
 * Registro2096 sequence reference, so all copies share one collection. ObterLinha formats the
 * fields in declaration order and ends with Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
    using System.Collections.Generic;

    public class Registro2095 : IRegistro
    {
        private Registro2095()
        {
        }

        /// <summary>
        /// Only Build calls this. The ten parameters must stay in the same order as Build's
        /// arguments, since most of them are strings that would swap silently.
        /// </summary>
        private Registro2095(string fornecedor, long nota, string especie, DateTime emissao, string serie, string subserie, string notaexportadaintegralmente, string chavenfe, string memorando, IEnumerable<Registro2096> registro2096)
        {
            this.Fornecedor = fornecedor;
            this.Nota = nota;
            this.Especie = especie;
            this.Emissao = emissao;
            this.Serie = serie;
            this.Subserie = subserie;
            this.NotaExportadaIntegralmente = notaexportadaintegralmente;
            this.ChaveNfe = chavenfe;
            this.Memorando = memorando;
            this.Registro2096 = registro2096;
        }


        public string Tipo
        {
            get
            {
                return "2095";
            }
        }

        public string Fornecedor
        {
            get;
            protected set;
        }

        /// <summary>
        /// The only numeric field besides the type; it is formatted with FormatarNumerico and
        /// Constantes.NUM_ZERO.
        /// </summary>
        public long Nota
        {
            get;
            protected set;
        }

        public string Especie
        {
            get;
            protected set;
        }

        /// <summary>
        /// Written as "dd/MM/yyyy". An unset value stays default(DateTime) and is still passed to
        /// FormatarData.
        /// </summary>
        public DateTime Emissao
        {
            get;
            protected set;
        }

        public string Serie
        {
            get;
            protected set;
        }

        public string Subserie
        {
            get;
            protected set;
        }

        /// <summary>
        /// Unlike the other properties, the setter is public, so it can be assigned directly. That
        /// changes only the object it is assigned on; nothing is copied until a Com call invokes
        /// Build.
        /// </summary>
        public string NotaExportadaIntegralmente
        {
            get;
            set;
        }

        public string ChaveNfe
        {
            get;
            protected set;
        }

        public string Memorando
        {
            get;
            protected set;
        }

        /// <summary>
        /// Holds the caller's sequence by reference. Build passes the same reference on, so every
        /// copy reads the same collection, and any deferred query behind it is evaluated only when
        /// someone enumerates it. ObterLinha does not read it.
        /// </summary>
        public IEnumerable<Registro2096> Registro2096
        {
            get;
            protected set;
        }


        public static Registro2095 Criar()
        {
            return new Registro2095();
        }

        /// <summary>
        /// Copies all ten members. For Registro2096 this copies only the reference, not the
        /// elements, so changes to a shared collection show up in every copy.
        /// </summary>
        protected Registro2095 Build()
        {
            return new Registro2095(Fornecedor,
                                          Nota,
                                          Especie,
                                          Emissao,
                                          Serie,
                                          Subserie,
                                          NotaExportadaIntegralmente,
                                          ChaveNfe,
                                          Memorando,
                                          Registro2096);
        }

        public Registro2095 ComFornecedor(string fornecedor)
        {
            this.Fornecedor = fornecedor;
            return this.Build();
        }

        public Registro2095 ComNota(long nota)
        {
            this.Nota = nota;
            return this.Build();
        }

        public Registro2095 ComEspecie(string especie)
        {
            this.Especie = especie;
            return this.Build();
        }

        public Registro2095 ComEmissao(DateTime emissao)
        {
            this.Emissao = emissao;
            return this.Build();
        }

        public Registro2095 ComSerie(string serie)
        {
            this.Serie = serie;
            return this.Build();
        }

        public Registro2095 ComSubserie(string subserie)
        {
            this.Subserie = subserie;
            return this.Build();
        }

        public Registro2095 ComNotaExportadaIntegralmente(string notaexportadaintegralmente)
        {
            this.NotaExportadaIntegralmente = notaexportadaintegralmente;
            return this.Build();
        }

        public Registro2095 ComChaveNfe(string chavenfe)
        {
            this.ChaveNfe = chavenfe;
            return this.Build();
        }
        public Registro2095 ComMemorando(string memorando)
        {
            this.Memorando = memorando;
            return this.Build();
        }

        /// <summary>
        /// Stores the sequence without enumerating, copying or checking it for null.
        /// </summary>
        public Registro2095 ComRegistro2096(IEnumerable<Registro2096> registro2096)
        {
            this.Registro2096 = registro2096;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Serialises the ten scalar fields after the type. The Registro2096 children are not
            // included in this line, so they only reach the output if they are rendered
            // separately.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(Fornecedor, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(Nota, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(Especie, Constantes.NUM_ZERO) +
                    Formatos.FormatarData(Emissao, "dd/MM/yyyy") +
                    Formatos.FormatarAlfanumerico(Serie, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(Subserie, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(NotaExportadaIntegralmente, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(ChaveNfe, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(Memorando, Constantes.NUM_ZERO) +
                    Formatos.Delimitador;
        }
    }
}
