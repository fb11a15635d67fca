/*
 * Holds a description, a movement text and an Image for one report item, filled by chaining Com
 * methods after Criar(). Each Com method writes its value on the instance it is called on and then
 * returns a new instance copied by Build. Both the receiver and the returned object therefore
 * carry the value.
 */
using System.Drawing;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class DadosImagensItensReport
    {
        public string Descricao { get; protected set; } = string.Empty;

        public string DadosMovimentacao { get; protected set; } = string.Empty;

        private DadosImagensItensReport()
        {
            
        }

        private DadosImagensItensReport(string descricao, string dadosMovimentacao, Image imagem)
        {
            Descricao = descricao;
            DadosMovimentacao = dadosMovimentacao;
            Imagem = imagem;
        }


        /// <summary>
        /// Null after Criar() until ComImagem is called, and Build hands the same Image object to
        /// the copy.
        /// </summary>
        public Image Imagem { get; protected set; }


        protected DadosImagensItensReport Build()
            => new DadosImagensItensReport(Descricao, DadosMovimentacao, Imagem);

        public static DadosImagensItensReport Criar()
            => new DadosImagensItensReport();

        public DadosImagensItensReport ComDadosMovimentacao(string dadosMovimentacao)
        {
            DadosMovimentacao = dadosMovimentacao;
            return Build();
        }

        public DadosImagensItensReport ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }
        public DadosImagensItensReport ComImagem(Image imagem)
        {
            Imagem = imagem;
            return Build();
        }

    }
}
