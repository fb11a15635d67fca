/*
 * Builds the GRP line: the type code followed by an integer code, a description and three text
 * fields, in that order. An object comes from Criar with every value at its default. Each Com
 * method writes one property on the current object and returns a new copy through Build, so the
 * last object returned carries every value set along the chain. ObterLinha then turns the
 * properties into the line text.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    public class Grp : IRegistro
    {
        /// <summary>
        /// Only Build calls this. It takes every stored value, so the copy matches its source.
        /// </summary>
        private Grp(
            int codigo,
            string descricao,
            string situacaodief,
            string situacaoprodutosped,
            string grupoprodutosdic)
        {
            Codigo = codigo;
            Descricao = descricao;
            SituacaoDief = situacaodief;
            SituacaoProdutoSped = situacaoprodutosped;
            GrupoProdutosDic = grupoprodutosdic;

        }

        private Grp()
        {
           
        }

        public string Tipo
        {
            get { return "GRP"; }
        }

        public int Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        public string SituacaoDief { get; protected set; }

        public string SituacaoProdutoSped { get; protected set; }

        public string GrupoProdutosDic { get; protected set; }

        /// <summary>
        /// The numbers passed with the text fields (40, 1, 2, 7) differ per field. The
        /// concatenation order sets where each field lands in the line.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                +Formatos.FormatarInteiro(Codigo)
                +Formatos.FormatarAlfanumerico(Descricao, 40)
                +Formatos.FormatarAlfanumerico(SituacaoDief, 1)
                +Formatos.FormatarAlfanumerico(SituacaoProdutoSped, 2)
                +Formatos.FormatarAlfanumerico(GrupoProdutosDic, 7);
        }

        /// <summary>
        /// The setters are protected, so this copy is how the Com methods hand a filled object back
        /// to callers.
        /// </summary>
        protected Grp Build()
        {
            return new Grp(
                Codigo,
                Descricao,
                SituacaoDief,
                SituacaoProdutoSped,
                GrupoProdutosDic);

        }

        public static Grp Criar()
        {
            return new Grp();
        }


        public Grp ComCodigo(int codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Grp ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public Grp ComSituacaoDief(string situacaodief)
        {
            SituacaoDief = situacaodief;
            return Build();
        }

        public Grp ComSituacaoProdutoSped(string situacaoprodutosped)
        {
            SituacaoProdutoSped = situacaoprodutosped;
            return Build();
        }

        public Grp ComGrupoProdutosDic(string grupoprodutosdic)
        {
            GrupoProdutosDic = grupoprodutosdic;
            return Build();
        }
    }
}
