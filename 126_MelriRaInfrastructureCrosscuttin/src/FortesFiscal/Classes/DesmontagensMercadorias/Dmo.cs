using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.DesmontagensMercadorias
{
    /// <summary>
    /// Registro “DMO” – Identificação da Desmontagem da Mercadoria
    /// </summary>
    public class Dmo : Interfaces.IRegistro
    {
        /// <summary>
        /// Parameterless constructor used only by Criar; Dmd stays null until ComDmd is called.
        /// </summary>
        private Dmo() { }

        /// <summary>
        /// Copy constructor used by Build. The Dmd sequence is shared by reference between the
        /// original and the copy.
        /// </summary>
        private Dmo(string estabelecimento, DateTime datainicial, DateTime datafinal, string ordemservico, int produto, decimal quantidade, IEnumerable<Dmd> dmd)
        {
            Estabelecimento = estabelecimento;
            DataInicial = datainicial;
            DataFinal = datafinal;
            OrdemServico = ordemservico;
            Produto = produto;
            Quantidade = quantidade;
            Dmd = dmd;
        }

        public string Tipo => "DMO";
        /// <summary>
        /// N(04)	CNPJ - CAMPOS 2 E 3 (primeiros 4 dígitos do C.N.P.J. COMPLETO 
        /// [excluir os números que estão entre “.”, “-” e “/”.] 
        /// Uma mudança de C.N.P.J. implica em uma mudança para o novo “ESTABELECIMENTO”).
        /// </summary>
        public string Estabelecimento { get; protected set; }
        /// <summary>
        /// N(06)	Período do DMO e DMD - MMaaaa
        /// </summary>
        public string Periodo => DataInicial.ToString("MMyyyy");
        /// <summary>
        /// D	Data de Início da Ordem de Desmontagem da Mercadoria Realizada
        /// </summary>
        public DateTime DataInicial { get; protected set; }
        /// <summary>
        /// D	Data do Término da Ordem de Desmontagem da Mercadoria Realizada
        /// </summary>
        public DateTime DataFinal { get; protected set; }
        /// <summary>
        /// N(30)	Número da Ordem de Desmontagem da Mercadoria
        /// </summary>
        public string OrdemServico { get; protected set; }
        /// <summary>
        /// N(9,0)	Código do Produto que foi “Desmontagem da Mercadoria”.  Será a
        /// ser utilizado o código do campo VDC-CODIGOPRODUTO.
        /// </summary>
        public int Produto { get; protected set; }
        /// <summary>
        /// N(11,3) Quantidade desmontada da Mercadoria
        /// </summary>
        public decimal Quantidade { get; protected set; }
        /// <summary>
        /// Disassembled-item records; ObterLinha does not write them, so the caller emits each Dmd
        /// line after the DMO line.
        /// </summary>
        public IEnumerable<Dmd> Dmd { get; protected set; }


        /// <summary>
        /// Para “MCF” → Gerar pelo Registro tipo “DMO” e “DMD”. 
        /// </summary>
        public string ObterLinha()
        {
            // Field order fixes positions. Periodo is written right after the establishment, so
            // DataInicial is effectively written twice, once as month and year and once as a full
            // date.
            return
                $"{Tipo}" +
                $"{Formatos.FormatarAlfanumerico(Estabelecimento, 4)}" +
                $"{Formatos.FormatarAlfanumerico(Periodo, 6)}" +
                $"{Formatos.FormatarData(DataInicial)}" +
                $"{Formatos.FormatarData(DataFinal)}" +
                $"{Formatos.FormatarAlfanumerico(OrdemServico, 30)}" +
                $"{Formatos.FormatarInteiro(Produto)}" +
                $"{Formatos.FormatarNumerico(Quantidade, 3)}";
        }

        /// <summary>
        /// Copies the current state, including the shared Dmd reference.
        /// </summary>
        protected Dmo Build() => new Dmo(Estabelecimento, DataInicial, DataFinal, OrdemServico, Produto, Quantidade, Dmd);

        /// <summary>
        /// Entry point for the chained Com calls; an unset DataInicial makes Periodo come from
        /// DateTime.MinValue.
        /// </summary>
        public static Dmo Criar() => new Dmo();

        /// <summary>
        /// N(04)	CNPJ - CAMPOS 2 E 3 (primeiros 4 dígitos do C.N.P.J. COMPLETO 
        /// [excluir os números que estão entre “.”, “-” e “/”.] 
        /// Uma mudança de C.N.P.J. implica em uma mudança para o novo “ESTABELECIMENTO”).
        /// </summary>
        public Dmo ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;

            return Build();
        }
        /// <summary>
        /// D	Data de Início da Ordem de Desmontagem da Mercadoria Realizada
        /// </summary>
        public Dmo ComDataInicial(DateTime datainicial)
        {
            // This also sets Periodo, which has no setter of its own.
            DataInicial = datainicial;

            return Build();
        }
        /// <summary>
        /// D	Data do Término da Ordem de Desmontagem da Mercadoria Realizada
        /// </summary>
        public Dmo ComDataFinal(DateTime datafinal)
        {
            DataFinal = datafinal;

            return Build();
        }
        /// <summary>
        /// N(30)	Número da Ordem de Desmontagem da Mercadoria
        /// </summary>
        public Dmo ComOrdemServico(long ordemservico)
        {
            // long.ToString gives plain digits; the 30-position width is applied on output.
            OrdemServico = ordemservico.ToString();

            return Build();
        }
        /// <summary>
        /// N(9,0)	Código do Produto que foi “Desmontagem da Mercadoria”.  Será a
        /// ser utilizado o código do campo VDC-CODIGOPRODUTO.
        /// </summary>
        public Dmo ComProduto(int produto)
        {
            Produto = produto;

            return Build();
        }
        /// <summary>
        /// N(11,3) Quantidade desmontada da Mercadoria
        /// </summary>
        public Dmo ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;

            return Build();
        }
        /// <summary>
        /// Keeps the given sequence as is; a lazy query is enumerated again on each read.
        /// </summary>
        public Dmo ComDmd(IEnumerable<Dmd> dmd)
        {
            Dmd = dmd;

            return Build();
        }
    }
}
