/*
 * Service data whose activity code is a CodigoFiscalTributario, held both as an object and as
 * CodigoAtividadeId.
 */
using TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class Servico
    {
        public int Id { get; set; }

        public CodigoFiscalTributario CodigoAtividade { get; set; }

        public int CodigoAtividadeId { get; set; }
    }
}
