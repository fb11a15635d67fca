/*
 * Holds the values of a record whose type code is "1060", an activity code plus five decimal
 * amounts, and renders them as one text line. Callers start from Criar, chain the Com* methods and
 * finish with ObterLinha. Each Com* step returns a fresh copy made by Build from the current
 * values.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes { 
    public class Registro1060 : IRegistro {
        public string Tipo { get { return "1060"; } }
        public int CodigoAtividade { get; protected set; }
        public decimal ReceitaBruta { get; protected set; }
        public decimal ReceitaBrutaTotal { get; protected set; }
        public decimal Desconto        { get; protected set; }
        public decimal   Ipi        { get; protected set; }
        public decimal IcmsST { get; protected set; }

        /// <summary>
        /// Starting point for Criar. The activity code and all amounts are zero until the matching
        /// Com* method runs.
        /// </summary>
        private Registro1060() { }

        private Registro1060(int codigoatividade, decimal receitabruta, decimal receitabrutatotal, decimal desconto, decimal ipi, decimal icmsst)
        {
            this.CodigoAtividade = codigoatividade;
            this.ReceitaBruta = receitabruta;
            this.ReceitaBrutaTotal = receitabrutatotal;
            this.Desconto = desconto;
            this.Ipi = ipi;
            this.IcmsST = icmsst;
        }

        public static Registro1060 Criar() { return new Registro1060(); }

        /// <summary>
        /// Copies every property into a new instance. A property added to the class must also be
        /// passed here and in the constructor, or every Com* call will drop it.
        /// </summary>
        protected Registro1060 Build() { return new Registro1060(this.CodigoAtividade, this.ReceitaBruta, this.ReceitaBrutaTotal, this.Desconto, this.Ipi, this.IcmsST); }

        /// <summary>
        /// Writes the value onto the current instance before copying, so the object the call was
        /// made on also keeps the new code. The returned object is a separate copy.
        /// </summary>
        public Registro1060 ComCodigoAtividade(int codigoatividade) { this.CodigoAtividade = codigoatividade; return this.Build();}
        public Registro1060 ComReceitaBruta(decimal receitabruta) { this.ReceitaBruta = receitabruta; return this.Build();}
        public Registro1060 ComReceitaBrutaTotal(decimal receitabrutatotal) { this.ReceitaBrutaTotal = receitabrutatotal; return this.Build();}
        public Registro1060 ComDesconto(decimal desconto) { this.Desconto = desconto; return this.Build();}
        public Registro1060 ComIpi(decimal ipi) { this.Ipi = ipi; return this.Build();}
        public Registro1060 ComIcmsST(decimal icmsst) { this.IcmsST = icmsst; return this.Build();}
        /// <summary>
        /// Concatenates the fields in a fixed order, with the tipo first and the delimiter last.
        /// The five amounts pass 2 as the second argument to FormatarNumerico, while the tipo and
        /// the activity code pass 0.
        /// </summary>
        public string ObterLinha() { return 
            Formatos.FormatarAlfanumerico(this.Tipo, 0) +
            Formatos.FormatarNumerico(this.CodigoAtividade, 0) + 
            Formatos.FormatarNumerico(this.ReceitaBruta, 2) +
            Formatos.FormatarNumerico(this.ReceitaBrutaTotal, 2) +
            Formatos.FormatarNumerico(this.Desconto, 2) +
            Formatos.FormatarNumerico(this.Ipi, 2) +
            Formatos.FormatarNumerico(this.IcmsST, 2) +
            Formatos.Delimitador;
        }
    }
}
