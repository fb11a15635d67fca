/*
 * Fluent builder that collects the data of a promotion and picks its concrete type when Criar
 * runs. Every setter stores one value and returns the same factory, while AdicionarItens appends,
 * so several calls accumulate items. A non-empty day list yields a PromocaoDiaSemana; otherwise
 * Criar builds a PromocaoPeriodo from the dates and the RespeitarHorario flag. Ativo, Versao and
 * Id come from FactoryEntityBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    public class PromocaoFactory : FactoryEntityBase<PromocaoFactory>
    {
        /// <summary>
        /// Created once in the constructor and only appended to, so items persist across Criar
        /// calls on the same factory.
        /// </summary>
        private readonly List<ItemPromocao> itens;
        private string descricao;
        private DateTime dataVigenciaInicial;
        private DateTime dataVigenciaFinal;
        private IEnumerable<DiaPromocao> diasSemana;
        private bool respeitarHorario;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PromocaoFactory()
        {
            this.itens = new List<ItemPromocao>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PromocaoFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PromocaoFactory SetarDataVigenciaInicial(DateTime dataVigenciaInicial)
        {
            this.dataVigenciaInicial = dataVigenciaInicial;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PromocaoFactory SetarDataVigenciaFinal(DateTime dataVigenciaFinal)
        {
            this.dataVigenciaFinal = dataVigenciaFinal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PromocaoFactory AdicionarItens(IEnumerable<ItemPromocao> itens)
        {
            var itensParaAdicionar =
                MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable.ToListEmptyWhenNull(
                    itens);

            // Appends only when the helper's list has any element; Criar uses the same helper to
            // test the day list.
            if(itensParaAdicionar.Any())
            {
                this.itens.AddRange(itensParaAdicionar);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PromocaoFactory SetarDiasSemana(IEnumerable<DiaPromocao> diasSemana)
        {
            this.diasSemana = diasSemana;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PromocaoFactory SetarRespeitarHorario(bool respeitarHorario)
        {
            this.respeitarHorario = respeitarHorario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Promocao Criar()
        {
            // The dates and RespeitarHorario are ignored on this branch, and the day list is
            // ignored on the other.
            if(
                Infrastructure.Crosscutting.Helper.HelperIEnumerable.ToListEmptyWhenNull(this.diasSemana).Any())
            {
                return new PromocaoDiaSemana(this.descricao, this.diasSemana, this.itens, this.Ativo, this.Versao, this.Id);
            }

            // Unset dates stay at DateTime.MinValue, and two equal dates pass the date-order check
            // in PromocaoPeriodo.
            return new PromocaoPeriodo(this.descricao, this.dataVigenciaInicial, this.dataVigenciaFinal, this.respeitarHorario, this.itens, this.Ativo, this.Versao, this.Id);
        }
    }
}
