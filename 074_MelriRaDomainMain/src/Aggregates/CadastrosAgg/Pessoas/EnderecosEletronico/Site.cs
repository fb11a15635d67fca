/*
 * Site address that only forwards its address and contact to the EnderecoEletronico base
 * constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico
{
    public class Site : EnderecoEletronico
    {
        public Site(string endereco, string contato)
            : base(endereco, contato)
        { }

        public Site()
        { }
    }
}
