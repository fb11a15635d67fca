/*
 * Event object that carries a ContaDto; only this class or a subclass can reassign Conta.
 */
namespace Otus.Infraestrutura.Events
{
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    public class AlterouContaSelecionadaEvent
    {
        public AlterouContaSelecionadaEvent(ContaDto conta)
        {
            Conta = conta;
        }

        public ContaDto Conta { get; protected set; }
    }
}
