/*
 * DeliveryDto carries two MovimentacaoDto values, UltimaMovimentacao and NovaMovimentacao, and
 * rejects null both when they are written and when they are read. Both backing fields start as
 * fresh MovimentacaoDtoNull instances, so a new object already has usable values before any setter
 * runs. DeliveryDtoNull overrides the getters to return a new MovimentacaoDtoNull on every read.
 * The KnownType attribute lets data-contract serialization accept a DeliveryDtoNull wherever a
 * DeliveryDto is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(DeliveryDtoNull))]
    public class DeliveryDto
    {
        private MovimentacaoDto _ultimaMovimentacao = new MovimentacaoDtoNull();
        private MovimentacaoDto _novaMovimentacao = new MovimentacaoDtoNull();

        public virtual MovimentacaoDto UltimaMovimentacao
        {
            get { return this._ultimaMovimentacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto MelriRa.Application.Main.Dto.Movimentacoes.DeliveryDto::UltimaMovimentacao()' is null."); }
            set { this._ultimaMovimentacao = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto MelriRa.Application.Main.Dto.Movimentacoes.DeliveryDto::UltimaMovimentacao()' to null."); }
        }

        public virtual MovimentacaoDto NovaMovimentacao
        {
            get { return this._novaMovimentacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto MelriRa.Application.Main.Dto.Movimentacoes.DeliveryDto::NovaMovimentacao()' is null."); }
            set { this._novaMovimentacao = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto MelriRa.Application.Main.Dto.Movimentacoes.DeliveryDto::NovaMovimentacao()' to null."); }
        }
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still check for null and store
    /// into the base fields, but those values are never returned by this class.
    /// </summary>
    public class DeliveryDtoNull : DeliveryDto
    {
        public override MovimentacaoDto UltimaMovimentacao
        {
            get { return new MovimentacaoDtoNull(); }
        }

        public override MovimentacaoDto NovaMovimentacao
        {
            get { return new MovimentacaoDtoNull(); }
        }
    }
}
