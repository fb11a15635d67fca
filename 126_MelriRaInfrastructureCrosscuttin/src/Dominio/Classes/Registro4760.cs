using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Estando ativa a opção de Venda de Combustível no sistema “Serviço Nota” o mesmo deve gerar mais alguns registros extras contendo a composição das atividades (em geral o da prestação de serviço e do combustível em caso de posto de gasolina) que são geradas a partir da soma do Produto &lt;=&gt; Serviço.
    /// </summary>
    public class Registro4760 : IRegistro
    {
        /// <summary>
        /// The type code begins each line; the activity fields follow in declaration order.
        /// </summary>
        public string Tipo => "4760";
        public string CodigoAtividade { get; protected set; }
        public decimal ReceitaBruta { get; protected set; }
        public decimal ReceitaBrutaTotal { get; protected set; }
        public decimal Desconto { get; protected set; }

        /// <summary>
        /// Private so records start through Criar, with the code null and the amounts zero.
        /// </summary>
        private Registro4760() { }

        /// <summary>
        /// Three positional decimals. ReceitaBruta and ReceitaBrutaTotal sit next to each other, so
        /// keep the order the same as in Build.
        /// </summary>
        private Registro4760(string codigoatividade, decimal receitabruta, decimal receitabrutatotal, decimal desconto)
        {
            CodigoAtividade = codigoatividade;
            ReceitaBruta = receitabruta;
            ReceitaBrutaTotal = receitabrutatotal;
            Desconto = desconto;
        }

        public static Registro4760 Criar()
        {
            return new Registro4760();
        }

        protected Registro4760 Build()
        {
            return new Registro4760(CodigoAtividade, ReceitaBruta, ReceitaBrutaTotal, Desconto);
        }

        /// <summary>
        /// Writes onto this instance, then returns a copy, like the other Com methods.
        /// </summary>
        public Registro4760 ComCodigoAtividade(string codigoatividade)
        {
            CodigoAtividade = codigoatividade;
            return Build();
        }

        public Registro4760 ComReceitaBruta(decimal receitabruta)
        {
            ReceitaBruta = receitabruta;
            return Build();
        }

        public Registro4760 ComReceitaBrutaTotal(decimal receitabrutatotal)
        {
            ReceitaBrutaTotal = receitabrutatotal;
            return Build();
        }

        public Registro4760 ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return Build();
        }

        public string ObterLinha()
        {
            // Activity code, then gross revenue, total gross revenue and discount, each amount
            // written with two decimals. No relation between the two revenues, such as one being a
            // sum of the other, is checked here.
            return
                Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(CodigoAtividade, 0) +
                Formatos.FormatarNumerico(ReceitaBruta, 2) +
                Formatos.FormatarNumerico(ReceitaBrutaTotal, 2) +
                Formatos.FormatarNumerico(Desconto, 2) +
                Formatos.Delimitador;
        }
    }
}
