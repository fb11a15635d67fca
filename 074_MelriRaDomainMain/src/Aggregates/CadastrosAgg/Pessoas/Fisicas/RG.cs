/*
 * Holds Numero, Uf, DataExpedicao and OrgaoEmissor, all set at construction and writable
 * afterwards only by subclasses. Only the number can change later, through Atualizar, which
 * ignores null or empty input and returns the same instance for chaining.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class RG
    {
        #region Properties

        public virtual string Numero { get; protected set; }

        public virtual UF Uf { get; protected set; }

        public virtual DateTime DataExpedicao { get; protected set; }

        public virtual string OrgaoEmissor { get; protected set; }

        #endregion

        #region Construtores

        public RG(string numero, UF uf, DateTime dataExpedicao, string orgaoEmissor) : this()
        {
            // The lower bound of zero lets an empty number pass the length check.
            AssertionConcern.AssertArgumentLength(numero, 0, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Numero), this.GetType().Name));
            Numero = numero;
            Uf = uf;
            DataExpedicao = dataExpedicao;
            OrgaoEmissor = orgaoEmissor.IsEmptyUseNull();
        }

        public RG()
        {
        }

        #endregion

        #region Metodos

        public virtual RG Atualizar(string numero)
        {
            // Null or empty input keeps the current number, so Atualizar("") leaves it unchanged.
            if (string.IsNullOrEmpty(numero))
                return this;

            this.Numero = numero;
            return this;
        }

        #endregion
    }
}
