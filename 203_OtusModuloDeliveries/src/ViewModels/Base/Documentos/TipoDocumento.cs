/*
 * Defines the document types a person can use, each with an input mask, a display description and
 * a numeric code: CPF is 1 and CNPJ is 2.
 */
namespace Otus.Modulo.Deliveries.ViewModels.Base.Documentos
{
    public abstract class TipoDocumento
    {
        public abstract string Mascara { get; }
        public abstract string Descricao { get;}
        public abstract int Codigo { get; }
    }
    public class CPF : TipoDocumento
    {
        public override string Mascara => "000.000.000-00";

        public override string Descricao => "C.P.F";

        public override int Codigo => 1;
    }
    public class CNPJ : TipoDocumento
    {
        public override string Mascara => "AA.AAA.AAA/AAAA-AA";

        public override string Descricao => "C.N.P.J";

        public override int Codigo => 2;
    }
}
