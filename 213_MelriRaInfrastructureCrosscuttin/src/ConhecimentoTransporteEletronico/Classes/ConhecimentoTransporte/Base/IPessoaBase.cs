/*
 * Declares the contract for a party record: CNPJ, CPF, state registration, name, email, phone and
 * an EnderBase address, all readable and writable.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base
{
    public interface IPessoaBase
    {
        string Cnpj { get; set; }
        string Cpf { get; set; }
        string Email { get; set; }
        string Ie { get; set; }
        string Nome { get; set; }
        string Telefone { get; set; }
        EnderBase Endereco { get; set; }
    }
}
