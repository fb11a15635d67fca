/*
 * Holds five federal tax amounts and builds them step by step. Criar gives an instance with all
 * amounts zero, and each Com method writes one amount on the current instance and then returns a
 * new instance copying all five. For example, Criar().ComValorPis(1).ComValorCofins(2) returns an
 * object with Pis 1, Cofins 2 and the rest 0.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoFederal
    {
        private ImpostoFederal()
        {
            //Nada deve ser implementado aqui
        }

        private ImpostoFederal(decimal valorpis, decimal valorcofins, decimal valorir, decimal valorinss, decimal valorcsll)
        {
            ValorPis = valorpis;
            ValorCofins = valorcofins;
            ValorIr = valorir;
            ValorInss = valorinss;
            ValorCsll = valorcsll;
        }

        public virtual decimal ValorPis { get; protected set; }
        public virtual decimal ValorCofins { get; protected set; }
        public virtual decimal ValorIr { get; protected set; }
        public virtual decimal ValorInss { get; protected set; }
        public virtual decimal ValorCsll { get; protected set; }

        /// <summary>
        /// Copies the current five values into a fresh instance through the private constructor;
        /// every Com method returns this copy rather than the receiver.
        /// </summary>
        protected virtual ImpostoFederal Build()
        {
            return new ImpostoFederal(ValorPis, ValorCofins, ValorIr, ValorInss, ValorCsll);
        }

        public static ImpostoFederal Criar()
        {
            return new ImpostoFederal();
        }

        /// <summary>
        /// The receiver keeps the new value as well, since the property is set before the copy is
        /// made.
        /// </summary>
        public virtual ImpostoFederal ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return (ImpostoFederal) Build();
        }

        public virtual ImpostoFederal ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return (ImpostoFederal)Build();
        }

        public virtual ImpostoFederal ComValorIr(decimal valorir)
        {
            ValorIr = valorir;
            return (ImpostoFederal)Build();
        }

        public virtual ImpostoFederal ComValorInss(decimal valorinss)
        {
            ValorInss = valorinss;
            return (ImpostoFederal)Build();
        }

        public virtual ImpostoFederal ComValorCsll(decimal valorcsll)
        {
            ValorCsll = valorcsll;
            return (ImpostoFederal)Build();
        }
    }
}
