using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ItensProduzidos
{
    /// <summary>
    /// Registro “IPR” – Identificação dos itens produzidos no Serviço
    /// </summary>
    public class Ipr : Interfaces.IRegistro
    {
        /// <summary>
        /// Parameterless constructor used only by Criar; Ics starts null until ComIcs is called.
        /// </summary>
        private Ipr() { }

        /// <summary>
        /// Copy constructor used by Build. The Ics sequence is passed by reference, so the original
        /// and the copy share the same child records.
        /// </summary>
        private Ipr(string estabelecimento, string codigocontroleinterno, string ordemproducao, DateTime datainicial, DateTime datafinal, int produto, string unidademedida, decimal quantidade, IEnumerable<Ics> ics)
        {
            Estabelecimento = estabelecimento;
            CodigoControleInterno = codigocontroleinterno;
            OrdemProducao = ordemproducao;
            DataInicial = datainicial;
            DataFinal = datafinal;
            Produto = produto;
            UnidadeMedida = unidademedida;
            Quantidade = quantidade;
            Ics = ics;
        }

        public string Tipo => "IPR";
        /// <summary>
        /// N(04)	CNPJ - CAMPOS 2 E 3 (primeiros 4 dígitos do C.N.P.J. COMPLETO 
        /// [excluir os números que estão entre “.”, “-” e “/”.] 
        /// Uma mudança de C.N.P.J. implica em uma mudança para o novo “ESTABELECIMENTO”).
        /// </summary>
        public string Estabelecimento { get; protected set; }
        /// <summary>
        /// N(30)	CAMPO 9. CÓDIGO DE CONTROLE INTERNO. Campo 9.
        /// </summary>
        public string CodigoControleInterno { get; protected set; }
        /// <summary>
        /// N(30)	Número da Ordem de Serviço
        /// </summary>
        public string OrdemProducao { get; protected set; }
        /// <summary>
        /// D	Data de Início da Ordem de Serviço Realizada
        /// </summary>
        public DateTime DataInicial { get; protected set; }
        /// <summary>
        /// D	Data do Término da Ordem de Serviço Realizada
        /// </summary>
        public DateTime DataFinal { get; protected set; }
        /// <summary>
        /// N(9,0)	Código do Item que foi produzido pela Ordem de Serviço.
        /// </summary>
        public int Produto { get; protected set; }
        /// <summary>
        /// A(6)	Unidade de Medida do Produto produzido na Emissão da Ordem de Serviço.
        /// </summary>
        public string UnidadeMedida { get; protected set; }
        /// <summary>
        /// N(11,3) Quantidade produzida do Item.
        /// </summary>
        public decimal Quantidade { get; protected set; }
        /// <summary>
        /// Consumed-item records of this order; ObterLinha does not write them, so the caller must
        /// emit each Ics line after this one.
        /// </summary>
        public IEnumerable<Ics> Ics { get; protected set; }


        /// <summary>
        /// The concatenation order fixes field positions. Tipo plus the three text fields take
        /// 3+4+30+30 = 67 positions before the dates. The Ics children are not included here.
        /// </summary>
        public string ObterLinha()
        {
            return
                $"{Tipo}" +
                $"{Formatos.FormatarAlfanumerico(Estabelecimento, 4)}" +
                $"{Formatos.FormatarAlfanumerico(CodigoControleInterno, 30)}" +
                $"{Formatos.FormatarAlfanumerico(OrdemProducao, 30)}" +
                $"{Formatos.FormatarData(DataInicial)}" +
                $"{Formatos.FormatarData(DataFinal)}" +
                $"{Formatos.FormatarInteiro(Produto)}" +
                $"{Formatos.FormatarAlfanumerico(UnidadeMedida, 6)}" +
                $"{Formatos.FormatarNumerico(Quantidade, 3)}";
        }

        /// <summary>
        /// Entry point for the chained Com calls; any field left unset is written with its default
        /// value.
        /// </summary>
        public static Ipr Criar() => new Ipr();

        /// <summary>
        /// Copies the current state, including the shared Ics reference, into a new instance.
        /// </summary>
        protected Ipr Build() => new Ipr(Estabelecimento, CodigoControleInterno, OrdemProducao, DataInicial, DataFinal, Produto, UnidadeMedida, Quantidade, Ics);

        /// <summary>
        /// N(04)	CNPJ - CAMPOS 2 E 3 (primeiros 4 dígitos do C.N.P.J. COMPLETO 
        /// [excluir os números que estão entre “.”, “-” e “/”.] 
        /// Uma mudança de C.N.P.J. implica em uma mudança para o novo “ESTABELECIMENTO”).
        /// </summary>
        public Ipr ComEstabelecimento(string estabelecimento)
        {
            // Stored as given. Only the first 4-position width is applied on output, so the caller
            // must pass the establishment digits already taken from the CNPJ.
            Estabelecimento = estabelecimento;

            return Build();
        }
        /// <summary>
        /// N(30)	CAMPO 9. CÓDIGO DE CONTROLE INTERNO. Campo 9.
        /// </summary>
        public Ipr ComCodigoControleInterno(long codigocontroleinterno)
        {
            // long.ToString gives plain digits, with a minus sign when negative; the 30-position
            // width is applied in ObterLinha.
            CodigoControleInterno = codigocontroleinterno.ToString();

            return Build();
        }
        /// <summary>
        /// N(30)	Número da Ordem de Serviço
        /// </summary>
        public Ipr ComOrdemProducao(long ordemproducao)
        {
            // Same conversion as the internal control code: digits only, width 30 applied on
            // output.
            OrdemProducao = ordemproducao.ToString();

            return Build();
        }
        /// <summary>
        /// D	Data de Início da Ordem de Serviço Realizada
        /// </summary>
        public Ipr ComDataInicial(DateTime datainicial)
        {
            DataInicial = datainicial;

            return Build();
        }
        /// <summary>
        /// D	Data do Término da Ordem de Serviço Realizada
        /// </summary>
        public Ipr ComDataFinal(DateTime datafinal)
        {
            DataFinal = datafinal;

            return Build();
        }
        /// <summary>
        /// N(9,0)	Código do Item que foi produzido pela Ordem de Serviço.
        /// </summary>
        public Ipr ComProduto(int produto)
        {
            Produto = produto;

            return Build();
        }
        /// <summary>
        /// A(6)	Unidade de Medida do Produto produzido na Emissão da Ordem de Serviço.
        /// </summary>
        public Ipr ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;

            return Build();
        }
        /// <summary>
        /// N(11,3) Quantidade produzida do Item.
        /// </summary>
        public Ipr ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;

            return Build();
        }
        /// <summary>
        /// Keeps the given sequence without copying it; a lazy query is enumerated again each time
        /// it is read.
        /// </summary>
        public Ipr ComIcs(IEnumerable<Ics> ics)
        {
            Ics = ics;

            return Build();
        }
    }
}
