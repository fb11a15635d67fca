/*
 * Selects all issuers (0) or only those whose CNPJ differs from the recipient's (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorEmissorNfe
    {
        TodosEmitentesRemetentes = 0,
        SomenteNfeComCnpjDiferenteDoDestinatario = 1
    }
}
