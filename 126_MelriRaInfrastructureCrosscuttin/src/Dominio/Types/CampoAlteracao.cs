/*
 * Ten selectable fields, each with an explicit code from 1 to 10, so reordering the members keeps
 * their numbers.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Types
{
    public enum CampoAlteracao
    {
        RazaoSocial = 1,
        Endereco = 2,
        Complemento = 3,
        Numero = 4,
        Bairro = 5,
        Municipio = 6,
        Pais = 7,
        InscricaoEstadual = 8,
        InscricaoSuframa = 9,
        Inscricao = 10
    }
}
