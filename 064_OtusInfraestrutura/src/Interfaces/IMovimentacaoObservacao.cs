/*
 * Contract for a mutable pair: an integer Id and a text Descricao.
 */
using System;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IMovimentacaoObservacao
    {
        int Id { get; set; }
        String Descricao { get; set; }
    }
}
