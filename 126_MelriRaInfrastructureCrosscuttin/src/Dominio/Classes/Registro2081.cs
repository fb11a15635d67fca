/*
 * Describes a "2081" document record and renders it as one text line. Three inputs are kept as
 * private fields rather than properties: the entry flag, the own-issue flag and the model text.
 * They are exposed only as computed codes (Operacao, Emitente, Modelo) that ObterLinha reads at
 * output time. The same builder flow applies as in the sibling records. Criar gives an empty
 * object, each Com call sets a value on it and returns a new copy from Build, and ObterLinha
 * concatenates the formatted fields with Formatos.Delimitador last.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

    public class Registro2081 : IRegistro
    {
        /// <summary>
        /// Stored as a flag and turned into a number only when Operacao is read. Its default false
        /// therefore yields Constantes.NUM_UM unless ComEntrada(true) is called.
        /// </summary>
        private bool _entrada;
        private bool _emissaoPropria;
        /// <summary>
        /// Raw model text. It is never written directly; Modelo converts it through
        /// HelperModelo.ObterCodigo on every read.
        /// </summary>
        private string _modelo;

        private Registro2081()
        {
        }

        private Registro2081(bool entrada, long documento, string clientefornecedor, string modelo, DateTime dataemissao, string serie, string subserie, bool emissaoPropria, string chaveacesso)
        {
            _entrada = entrada;
            this.Documento = documento;
            this.ClienteFornecedor = clientefornecedor;
            _modelo = modelo;
            this.DataEmissao = dataemissao;
            this.Serie = serie;
            this.SubSerie = subserie;
            _emissaoPropria = emissaoPropria;
            this.ChaveAcesso = chaveacesso;
        }


        public string Tipo
        {
            get
            {
                return "2081";
            }
        }

        /// <summary>
        /// Maps the entry flag to a code: true gives Constantes.NUM_ZERO, and false, including the
        /// unset default, gives Constantes.NUM_UM.
        /// </summary>
        public int Operacao
        {
            get
            {
                return _entrada ? Constantes.NUM_ZERO : Constantes.NUM_UM;
            }
        }

        public long Documento
        {
            get;
            protected set;
        }

        public string ClienteFornecedor
        {
            get;
            protected set;
        }

        /// <summary>
        /// Computed on each access from _modelo, so ObterLinha always reflects the latest ComModelo
        /// value. Whatever ObterCodigo does with a null or unknown model text applies here when the
        /// model was never set.
        /// </summary>
        public int Modelo
        {
            get
            {
                return HelperModelo.ObterCodigo(_modelo);
            }
        }

        public DateTime DataEmissao
        {
            get;
            protected set;
        }

        public string Serie
        {
            get;
            protected set;
        }

        public string SubSerie
        {
            get;
            protected set;
        }

        /// <summary>
        /// Same mapping as Operacao but driven by _emissaoPropria: own issue gives
        /// Constantes.NUM_ZERO, otherwise Constantes.NUM_UM.
        /// </summary>
        public int Emitente
        {
            get
            {
                return _emissaoPropria ? Constantes.NUM_ZERO : Constantes.NUM_UM;
            }
        }

        public string ChaveAcesso
        {
            get;
            protected set;
        }


        public static Registro2081 Criar()
        {
            return new Registro2081();
        }

        /// <summary>
        /// Passes the private fields rather than the derived properties. The copy thus keeps the
        /// original flag and model text instead of their numeric codes, and ObterCodigo is not
        /// called here.
        /// </summary>
        protected Registro2081 Build()
        {
            return new Registro2081(_entrada,
                                              Documento,
                                              ClienteFornecedor,
                                              _modelo,
                                              DataEmissao,
                                              Serie,
                                              SubSerie,
                                              _emissaoPropria,
                                              ChaveAcesso);
        }

        /// <summary>
        /// Changes the flag that Operacao reads. Because this instance is mutated too, Operacao on
        /// the object this was called on changes along with the returned copy.
        /// </summary>
        public Registro2081 ComEntrada(bool entrada)
        {
            _entrada = entrada;
            return this.Build();
        }

        public Registro2081 ComDocumento(long documento)
        {
            this.Documento = documento;
            return this.Build();
        }

        public Registro2081 ComClienteFornecedor(string clientefornecedor)
        {
            this.ClienteFornecedor = clientefornecedor;
            return this.Build();
        }

        public Registro2081 ComModelo(string modelo)
        {
            _modelo = modelo;
            return this.Build();
        }

        public Registro2081 ComDataEmissao(DateTime dataemissao)
        {
            this.DataEmissao = dataemissao;
            return this.Build();
        }

        public Registro2081 ComSerie(string serie)
        {
            this.Serie = serie;
            return this.Build();
        }

        public Registro2081 ComSubSerie(string subserie)
        {
            this.SubSerie = subserie;
            return this.Build();
        }

        public Registro2081 ComEmissaoPropria(bool emissaoPropria)
        {
            _emissaoPropria = emissaoPropria;
            return this.Build();
        }

        public Registro2081 ComChaveAcesso(string chaveacesso)
        {
            this.ChaveAcesso = chaveacesso;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Operacao, Modelo and Emitente are evaluated here, after all Com calls, so the codes
            // written depend on the final flag and model values. DataEmissao uses the fixed
            // "dd/MM/yyyy" pattern.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(Operacao, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(Documento, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(ClienteFornecedor, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(Modelo, Constantes.NUM_ZERO) +
                    Formatos.FormatarData(DataEmissao, "dd/MM/yyyy") +
                    Formatos.FormatarAlfanumerico(Serie, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(SubSerie, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(Emitente, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(ChaveAcesso, Constantes.NUM_ZERO) +
                    Formatos.Delimitador;
        }
    }
}
