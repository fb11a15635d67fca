/*
 * Represents a type 2098 record with thirteen values, from Modelo and Serie through Suframa, and
 * renders them as one delimited line. Registro2097 holds these records as a sequence, but nothing
 * here refers back to it. The usual chain applies: Criar gives an empty record, each Com method
 * sets a field and returns a new copy of all fields, and ObterLinha writes them.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2098 : Interfaces.IRegistro
    {
        /// <summary>
        /// Private, so Criar is the entry point. A new record has Numero at 0, DataEmissao at
        /// DateTime.MinValue, the decimals at 0 and the strings at null.
        /// </summary>
        private Registro2098()
        { }

        /// <summary>
        /// Build depends on this parameter order. Modelo, Serie and Subserie are three adjacent
        /// strings, as are CondicaoParticipante, RazaoSocial and Suframa, so a swapped argument
        /// there compiles without error.
        /// </summary>
        private Registro2098(string modelo, string serie, string subserie, long numero, DateTime dataemissao,
            decimal valor, string chavenfe, decimal valormercadorias, decimal quantidadevolumes, decimal pesoliquidovolumes,
            string condicaoparticipante, string razaosocial, string suframa)
        {
            Modelo = modelo;
            Serie = serie;
            Subserie = subserie;
            Numero = numero;
            DataEmissao = dataemissao;
            Valor = valor;
            ChaveNfe = chavenfe;
            ValorMercadorias = valormercadorias;
            QuantidadeVolumes = quantidadevolumes;
            PesoLiquidoVolumes = pesoliquidovolumes;
            CondicaoParticipante = condicaoparticipante;
            RazaoSocial = razaosocial;
            Suframa = suframa;
        }

        public string Tipo { get { return "2098"; } }
        public string Modelo { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        public long Numero { get; protected set; }
        public DateTime DataEmissao { get; protected set; }
        public decimal Valor { get; protected set; }
        public string ChaveNfe { get; protected set; }
        public decimal ValorMercadorias { get; protected set; }
        public decimal QuantidadeVolumes { get; protected set; }
        public decimal PesoLiquidoVolumes { get; protected set; }
        public string CondicaoParticipante { get; protected set; }
        public string RazaoSocial { get; protected set; }
        public string Suframa { get; protected set; }

        public static Registro2098 Criar()
        {
            return new Registro2098();
        }

        /// <summary>
        /// Produces a new instance holding the thirteen current values. The instance it runs on
        /// keeps them too, because each Com method has already written its value onto it.
        /// </summary>
        protected Registro2098 Build()
        {
            return new Registro2098(Modelo, Serie, Subserie, Numero, DataEmissao, Valor, ChaveNfe, ValorMercadorias, QuantidadeVolumes,
                PesoLiquidoVolumes, CondicaoParticipante, RazaoSocial, Suframa);
        }

        public Registro2098 ComModelo(string modelo)
        {
            Modelo = modelo;
            return Build();
        }

        public Registro2098 ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Registro2098 ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        /// <summary>
        /// Numero is a long, so it can hold values beyond the int range. It goes to
        /// FormatarNumerico without the 2 that the decimal fields receive.
        /// </summary>
        public Registro2098 ComNumero(long numero)
        {
            Numero = numero;
            return Build();
        }

        public Registro2098 ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public Registro2098 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public Registro2098 ComChaveNfe(string chavenfe)
        {
            ChaveNfe = chavenfe;
            return Build();
        }

        public Registro2098 ComValorMercadorias(decimal valormercadorias)
        {
            ValorMercadorias = valormercadorias;
            return Build();
        }

        public Registro2098 ComQuantidadeVolumes(decimal quantidadevolumes)
        {
            QuantidadeVolumes = quantidadevolumes;
            return Build();
        }

        public Registro2098 ComPesoLiquidoVolumes(decimal pesoliquidovolumes)
        {
            PesoLiquidoVolumes = pesoliquidovolumes;
            return Build();
        }

        public Registro2098 ComCondicaoParticipante(string condicaoparticipante)
        {
            CondicaoParticipante = condicaoparticipante;
            return Build();
        }

        public Registro2098 ComRazaoSocial(string razaosocial)
        {
            RazaoSocial = razaosocial;
            return Build();
        }

        public Registro2098 ComSuframa(string suframa)
        {
            Suframa = suframa;
            return Build();
        }

        /// <summary>
        /// Emits Tipo and then the fields in declared order, ending with Formatos.Delimitador.
        /// DataEmissao uses the dd/MM/yyyy pattern and the four decimals are passed with 2. The
        /// position of each call fixes the column its value lands in.
        /// </summary>
        public string ObterLinha()
        {
            string Linha = string.Empty;
            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(Modelo);
            Linha += Formatos.FormatarAlfanumerico(Serie);
            Linha += Formatos.FormatarAlfanumerico(Subserie);
            Linha += Formatos.FormatarNumerico(Numero);
            Linha += Formatos.FormatarData(DataEmissao, "dd/MM/yyyy");
            Linha += Formatos.FormatarNumerico(Valor, 2);
            Linha += Formatos.FormatarAlfanumerico(ChaveNfe);
            Linha += Formatos.FormatarNumerico(ValorMercadorias, 2);
            Linha += Formatos.FormatarNumerico(QuantidadeVolumes, 2);
            Linha += Formatos.FormatarNumerico(PesoLiquidoVolumes, 2);
            Linha += Formatos.FormatarAlfanumerico(CondicaoParticipante);
            Linha += Formatos.FormatarAlfanumerico(RazaoSocial);
            Linha += Formatos.FormatarAlfanumerico(Suframa);
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
