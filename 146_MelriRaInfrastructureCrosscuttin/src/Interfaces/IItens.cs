/*
 * Item list contract with a StateItem state set through SetarEstado, adding DTO sequences,
 * clearing, and positioning on the first record.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.States;

    public interface IItens
    {
        StateItem Estado { get; }
        void SetarEstado(StateItem estado);
        void Adicionar<TDto>(IEnumerable<TDto> dtos);
        void Limpar();
        void PosicionarPrimeiroRegistro();
    }
}
