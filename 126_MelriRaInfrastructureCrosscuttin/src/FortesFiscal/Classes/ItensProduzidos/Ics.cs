using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ItensProduzidos
{
    /// <summary>
    /// Registro “ICS” – Identificação dos Itens consumidos no Serviço  
    /// a cada OS,  poderá existir várias linhas do registro “ICS”.
    /// </summary>
    public class Ics : Interfaces.IRegistro
    {
        /// <summary>
        /// Parameterless constructor used only by Criar; the date stays at DateTime.MinValue and
        /// the codes at 0 until set.
        /// </summary>
        private Ics() { }

        /// <summary>
        /// Copy constructor used by Build so every Com call returns an instance with all current
        /// fields.
        /// </summary>
        private Ics(DateTime data, int produtoinsumo, int produtosubstituido, string unidademedida, decimal quantidade)
        {
            Data = data;
            ProdutoInsumo = produtoinsumo;
            ProdutoSubstituido = produtosubstituido;
            UnidadeMedida = unidademedida;
            Quantidade = quantidade;
        }

        public string Tipo => "ICS";
        /// <summary>
        /// D	Data de produção. Na descrição de 0 a 8 inclusive
        /// </summary>
        public DateTime Data { get; protected set; }
        /// <summary>
        /// N(09,0)	Código do item ou matéria prima utilizado na produção.
        /// </summary>
        public int ProdutoInsumo { get; protected set; }
        /// <summary>
        /// N(09,0)	Código do item ou matéria prima que foi substituído ou "deslocado"  
        /// por um outro produto(Ex. na abertura de garrafa de vinho o rolhão).   
        /// Na descrição de 9 a 17 inclusive.
        /// </summary>
        public int ProdutoSubstituido { get; protected set; }
        /// <summary>
        /// A(6)	Unidade de Medida do Produto utilizado ou consumido na produção.
        /// </summary>
        public string UnidadeMedida { get; protected set; }
        /// <summary>
        /// N(11,3) Quantidade consumida na produção do Item.
        /// </summary>
        public decimal Quantidade { get; protected set; }


        /// <summary>
        /// Field order here fixes the positions on the line. The product codes go through
        /// FormatarInteiro with no width, and the quantity is written with 3 decimals to match
        /// N(11,3).
        /// </summary>
        public string ObterLinha()
        {
            return
                $"{Tipo}" +
                $"{Formatos.FormatarData(Data)}" +
                $"{Formatos.FormatarInteiro(ProdutoInsumo)}" +
                $"{Formatos.FormatarInteiro(ProdutoSubstituido)}" +
                $"{Formatos.FormatarAlfanumerico(UnidadeMedida, 6)}" +
                $"{Formatos.FormatarNumerico(Quantidade, 3)}";
        }

        /// <summary>
        /// Entry point for the chained Com calls; Data left unset is written as DateTime.MinValue.
        /// </summary>
        public static Ics Criar() => new Ics();

        /// <summary>
        /// Copies the state into a new instance; the Com method has already changed the instance it
        /// was called on.
        /// </summary>
        protected Ics Build() => new Ics(Data, ProdutoInsumo, ProdutoSubstituido, UnidadeMedida, Quantidade);

        /// <summary>
        /// D	Data de produção. Na descrição de 0 a 8 inclusive
        /// </summary>
        public Ics ComData(DateTime data)
        {
            Data = data;

            return Build();
        }
        /// <summary>
        /// N(09,0)	Código do item ou matéria prima utilizado na produção.
        /// </summary>
        public Ics ComProdutoInsumo(int produtoinsumo)
        {
            ProdutoInsumo = produtoinsumo;

            return Build();
        }
        /// <summary>
        /// N(09,0)	Código do item ou matéria prima que foi substituído ou "deslocado"  
        /// por um outro produto(Ex. na abertura de garrafa de vinho o rolhão).   
        /// Na descrição de 9 a 17 inclusive.
        /// </summary>
        public Ics ComProdutoSubstituido(int produtosubstituido)
        {
            ProdutoSubstituido = produtosubstituido;

            return Build();
        }
        /// <summary>
        /// A(6)	Unidade de Medida do Produto utilizado ou consumido na produção.
        /// </summary>
        public Ics ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;

            return Build();
        }
        /// <summary>
        /// N(11,3) Quantidade consumida na produção do Item.
        /// </summary>
        public Ics ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;

            return Build();
        }
    }
}
