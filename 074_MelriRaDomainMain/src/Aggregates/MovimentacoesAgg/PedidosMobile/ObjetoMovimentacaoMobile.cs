/*
 * Builds an object describing a mobile movement's item: its reference, description, defect,
 * diagnosis, warranty flag and warranty date. Callers start from Criar and chain Com methods. Each
 * Com method first sets the property on the instance it is called on, then returns a fresh copy
 * from Build. Both that instance and the returned copy therefore carry the new value, and later
 * calls on the copy leave earlier instances unchanged.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class ObjetoMovimentacaoMobile
    {
        public virtual string ObjetoReferencia { get; protected set; }
        public virtual string ObjetoDescricao { get; protected set; }
        public virtual string Defeito { get; protected set; }
        public virtual string Diagnostico { get; protected set; }
        public virtual bool ComGarantia { get; protected set; }
        public virtual DateTime DataGarantia { get; protected set; }

        /// <summary>
        /// Used only by Criar; strings start null, ComGarantia false and DataGarantia at the
        /// DateTime default until set.
        /// </summary>
        private ObjetoMovimentacaoMobile()
        {

        }

        private ObjetoMovimentacaoMobile(string objetoreferencia, string objetodescricao, string defeito, string diagnostico, bool comgarantia, DateTime datagarantia)
        {
            ObjetoReferencia= objetoreferencia;
            ObjetoDescricao= objetodescricao;
            Defeito= defeito;
            Diagnostico= diagnostico;
            ComGarantia= comgarantia;
            DataGarantia= datagarantia;
        }

        /// <summary>
        /// Copies all six current values into a new object, so every Com method returns a different
        /// instance from its receiver.
        /// </summary>
        protected virtual ObjetoMovimentacaoMobile Build()
        {
            return new ObjetoMovimentacaoMobile(ObjetoReferencia, ObjetoDescricao, Defeito, Diagnostico, ComGarantia, DataGarantia);
        }

        public static ObjetoMovimentacaoMobile Criar()
        {
            return new ObjetoMovimentacaoMobile();
        }

        public virtual ObjetoMovimentacaoMobile ComObjetoReferencia(string objetoreferencia)
        {
            ObjetoReferencia= objetoreferencia;
            return Build();
        }

        public virtual ObjetoMovimentacaoMobile ComObjetoDescricao(string objetodescricao)
        {
            ObjetoDescricao= objetodescricao;
            return Build();
        }

        public virtual ObjetoMovimentacaoMobile ComDefeito(string defeito)
        {
            Defeito= defeito;
            return Build();
        }

        public virtual ObjetoMovimentacaoMobile ComDiagnostico(string diagnostico)
        {
            Diagnostico= diagnostico;
            return Build();
        }

        public virtual ObjetoMovimentacaoMobile ComComGarantia(bool comgarantia)
        {
            ComGarantia= comgarantia;
            return Build();
        }

        public virtual ObjetoMovimentacaoMobile ComdataGarantia(string datagarantia)
        {
            // The text date is converted by HelperDate.TryToDateTime before Build copies it.
            DataGarantia= HelperDate.TryToDateTime(datagarantia);
            return Build();
        }

    }
}
