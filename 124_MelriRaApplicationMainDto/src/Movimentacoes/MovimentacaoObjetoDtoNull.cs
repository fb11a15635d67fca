/*
 * Empties MovimentacaoObjetoDto for the case of no object. Defeito and Diagnostico read empty and
 * DataGarantia reads MinValue, so the inherited DadosCompletosToText emits no defect, diagnosis or
 * date line, only what ObjetoDtoNull and PersonalizadoDtoNull contribute. PossuiGarantia and the
 * attachment lists are not overridden and stay settable.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MovimentacaoObjetoDtoNull : MovimentacaoObjetoDto
    {
        /// <summary>
        /// A new ObjetoDtoNull is returned on each read, so edits to the returned object are lost
        /// on the next read; Personalizado below works the same way.
        /// </summary>
        public override ObjetoDto Objeto => new ObjetoDtoNull() ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDtoNull::Objeto()' is null.");

        public override string Defeito => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDtoNull::Defeito()' is null.");

        public override string Diagnostico => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDtoNull::Diagnostico()' is null.");

        public override DateTime DataGarantia => DateTime.MinValue;

        public override PersonalizadoDto Personalizado => new PersonalizadoDtoNull() ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado.PersonalizadoDto MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDtoNull::Personalizado()' is null.");
    }
}
