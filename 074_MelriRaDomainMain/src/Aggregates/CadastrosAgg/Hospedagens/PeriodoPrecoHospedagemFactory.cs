/*
 * Builds a PeriodoPrecoHospedagem from a date and a decimal value set through chained Setar calls.
 * Criar passes both to its constructor, using DateTime.MinValue and 0 for any setter that was
 * never called.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    using System;

    public class PeriodoPrecoHospedagemFactory : FactoryEntityBase<PeriodoPrecoHospedagemFactory>
    {
        private DateTime _data;
        private decimal _valor;

        public virtual PeriodoPrecoHospedagemFactory SetarData(DateTime data)
        {
            _data = data;
            return this;
        }

        public virtual PeriodoPrecoHospedagemFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public virtual PeriodoPrecoHospedagem Criar()
        {
            return new PeriodoPrecoHospedagem(_data, _valor);
        }
    }
}
