/*
 * Building an instance registers one state entry, code 42, with its Recepcao URL and accreditation
 * number, then saves the endpoint list to XML.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class CadastroWebServicePafEcf
    {
        public CadastroWebServicePafEcf()
        {
            var endereco = new EnderecoWebServicePafEcf();

            //Santa Catarina
            var uf = new UfWebServicePafEcf
            {
                Codigo = 42,
                Informacao = new InformacaoServico
                {
                    Descricao = "Recepcao",
                    Url = "http://webservices.sathomologa.sef.sc.gov.br/wsDfeSiv/Recepcao.asmx",
                    NumeroCredenciamento = 1406900012078
                }
            };

            endereco.AdicionarUf(uf);
            // Salvar writes only when the file is absent, so an existing file keeps its content.
            endereco.Salvar();
        }
    }
}
