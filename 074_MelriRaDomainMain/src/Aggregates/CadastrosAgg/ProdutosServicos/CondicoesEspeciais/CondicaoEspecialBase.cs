/*
 * Holds the quantity, price and validity period that every special condition shares. It checks
 * these values when built and reports whether the current date falls inside the period. Subclasses
 * pass the four values up through the protected constructor. The public parameterless constructor
 * sets nothing and runs none of the checks.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais
{
    public abstract class CondicaoEspecialBase : ICondicaoEspecial
    {
        public virtual decimal Quantidade { get; protected set; }

        public virtual decimal Preco { get; protected set; }

        public virtual System.DateTime DataVigenciaInicial { get; protected set; }

        public virtual System.DateTime DataVigenciaFinal { get; protected set; }

        #region Constructor
        
        protected CondicaoEspecialBase(decimal quantidade, decimal preco, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal)
        {
            // Quantity and price must each be at least 0.01, so zero or a negative value fails the
            // range check.
            AssertionConcern.AssertArgumentRange(quantidade, 0.01M, decimal.MaxValue, string.Format(Messages.exception_Invalido, "quantidade", this.GetType().Name));
            Quantidade = quantidade;

            AssertionConcern.AssertArgumentRange(preco, 0.01M, decimal.MaxValue, string.Format(Messages.exception_Invalido, "preco", this.GetType().Name));
            Preco = preco;
            
            // Only the date parts are compared, so a final moment earlier in the day than the
            // start is still accepted when both fall on the same day.
            AssertionConcern.AssertArgumentFalse(dataVigenciaFinal.Date < dataVigenciaInicial.Date, "A Data de vigência final não pode ser menor que a Data da vigência inicial");
            DataVigenciaInicial = dataVigenciaInicial;
            DataVigenciaFinal = dataVigenciaFinal;
        }

        public virtual bool IsVigente
        { 
            // Both ends are inclusive and use the local date, so a period that starts and ends on
            // the same day is current for that whole day.
            get { return (DateTime.Now.Date >= this.DataVigenciaInicial.Date) && (DateTime.Now.Date <= this.DataVigenciaFinal.Date); }
        }

        #endregion

        public CondicaoEspecialBase()
        {
        }
    }
}
