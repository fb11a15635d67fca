/*
 * Builds the type 55 record. It describes a collection place and a delivery place, each by CNPJ,
 * state registration, CPF and municipality code, plus a single transport type value. Criar gives a
 * blank instance, and each Com method assigns to the receiver and then returns a new instance
 * copied from every current value through Build, so the instance a Com method is called on is
 * changed as well. ObterLinha writes the type code and then the nine values in constructor order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro55 : IRegistro
    {
        public string Tipo => "55";
        /// <summary>
        /// Formatted with a count of 1; no range check is made when the value is set.
        /// </summary>
        public int TipoTransporteSped { get; protected set; }
        public string CnpjContribuinteLocalColeta { get; protected set; }
        /// <summary>
        /// Name kept as spelled; its Com method and its constructor parameter share the same
        /// spelling.
        /// </summary>
        public string InscricaEstadualColeta { get; protected set; }
        /// <summary>
        /// Each place has separate CNPJ and CPF fields, and both are written, with counts 14 and
        /// 11; nothing here requires one of them to be empty.
        /// </summary>
        public string CpfContribuinteLocalColeta { get; protected set; }
        /// <summary>
        /// The collection municipality is named CodigoMunicipioLocalColeta while the delivery one
        /// is CodigoIbgeMunicipioEntrega. Both are int and are written with a count of 7.
        /// </summary>
        public int CodigoMunicipioLocalColeta { get; protected set; }
        public string CnpjContribuinteLocalEntrega { get; protected set; }
        public string InscricaoEstadualEntrega { get; protected set; }
        public string CpfContribuinteLocalEntrega { get; protected set; }
        public int CodigoIbgeMunicipioEntrega { get; protected set; }
        /// <summary>
        /// Used only by Criar. Strings start null, and the two municipality codes and the transport
        /// type start at 0.
        /// </summary>
        private Registro55() { }
        private Registro55(int tipotransportesped, string cnpjcontribuintelocalcoleta, string inscricaestadualcoleta, string cpfcontribuintelocalcoleta, int codigomunicipiolocalcoleta, string cnpjcontribuintelocalentrega, string inscricaoestadualentrega, string cpfcontribuintelocalentrega, int codigoibgemunicipioentrega)
        {
            this.TipoTransporteSped = tipotransportesped;
            this.CnpjContribuinteLocalColeta = cnpjcontribuintelocalcoleta;
            this.InscricaEstadualColeta = inscricaestadualcoleta;
            this.CpfContribuinteLocalColeta = cpfcontribuintelocalcoleta;
            this.CodigoMunicipioLocalColeta = codigomunicipiolocalcoleta;
            this.CnpjContribuinteLocalEntrega = cnpjcontribuintelocalentrega;
            this.InscricaoEstadualEntrega = inscricaoestadualentrega;
            this.CpfContribuinteLocalEntrega = cpfcontribuintelocalentrega;
            this.CodigoIbgeMunicipioEntrega = codigoibgemunicipioentrega;
        }
        public static Registro55 Criar() => new Registro55();
        /// <summary>
        /// Argument order must match the private constructor exactly. Six of the nine values are
        /// strings in two runs of three, so a swap within a run compiles and only misplaces text.
        /// </summary>
        protected Registro55 Build() => new Registro55(this.TipoTransporteSped, this.CnpjContribuinteLocalColeta, this.InscricaEstadualColeta, this.CpfContribuinteLocalColeta, this.CodigoMunicipioLocalColeta, this.CnpjContribuinteLocalEntrega, this.InscricaoEstadualEntrega, this.CpfContribuinteLocalEntrega, this.CodigoIbgeMunicipioEntrega);
        public Registro55 ComTipoTransporteSped(int tipotransportesped)
        {
            this.TipoTransporteSped = tipotransportesped;
            return this.Build();
        }
        public Registro55 ComCnpjContribuinteLocalColeta(string cnpjcontribuintelocalcoleta)
        {
            this.CnpjContribuinteLocalColeta = cnpjcontribuintelocalcoleta;
            return this.Build();
        }
        public Registro55 ComInscricaEstadualColeta(string inscricaestadualcoleta)
        {
            this.InscricaEstadualColeta = inscricaestadualcoleta;
            return this.Build();
        }
        public Registro55 ComCpfContribuinteLocalColeta(string cpfcontribuintelocalcoleta)
        {
            this.CpfContribuinteLocalColeta = cpfcontribuintelocalcoleta;
            return this.Build();
        }
        public Registro55 ComCodigoMunicipioLocalColeta(int codigomunicipiolocalcoleta)
        {
            this.CodigoMunicipioLocalColeta = codigomunicipiolocalcoleta;
            return this.Build();
        }
        public Registro55 ComCnpjContribuinteLocalEntrega(string cnpjcontribuintelocalentrega)
        {
            this.CnpjContribuinteLocalEntrega = cnpjcontribuintelocalentrega;
            return this.Build();
        }
        public Registro55 ComInscricaoEstadualEntrega(string inscricaoestadualentrega)
        {
            this.InscricaoEstadualEntrega = inscricaoestadualentrega;
            return this.Build();
        }
        public Registro55 ComCpfContribuinteLocalEntrega(string cpfcontribuintelocalentrega)
        {
            this.CpfContribuinteLocalEntrega = cpfcontribuintelocalentrega;
            return this.Build();
        }
        public Registro55 ComCodigoIbgeMunicipioEntrega(int codigoibgemunicipioentrega)
        {
            this.CodigoIbgeMunicipioEntrega = codigoibgemunicipioentrega;
            return this.Build();
        }

        /// <summary>
        /// Counting Tipo's two characters, the counts add up to 256. The closing 161 is formatted
        /// from an empty string and carries no data.
        /// </summary>
        public string ObterLinha() => string.Empty
            + Tipo
            + TipoTransporteSped.FormatarNumerico(1)
            + CnpjContribuinteLocalColeta.FormatarAlfanumerico(14)
            + InscricaEstadualColeta.FormatarAlfanumerico(14)
            + CpfContribuinteLocalColeta.FormatarAlfanumerico(11)
            + CodigoMunicipioLocalColeta.FormatarNumerico(7)
            + CnpjContribuinteLocalEntrega.FormatarAlfanumerico(14)
            + InscricaoEstadualEntrega.FormatarAlfanumerico(14)
            + CpfContribuinteLocalEntrega.FormatarAlfanumerico(11)
            + CodigoIbgeMunicipioEntrega.FormatarNumerico(7)
            + "".FormatarAlfanumerico(161);

    }
}
