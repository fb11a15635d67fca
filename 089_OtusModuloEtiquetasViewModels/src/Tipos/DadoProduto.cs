/*
 * Holds one product's data for a label: codes, descriptions, prices, weights, grid, lot and serial
 * values, dates and a set of price tables keyed by id. The constructor fills every value, and only
 * four setter methods change anything afterwards: the selected price-table id, the gross weight,
 * the net weight and the tare. Derived properties build text and numbers from the stored values
 * when they are read. The product text combines the description with the lot and serial. The price
 * for the selected table is looked up in the dictionary. The quantity sums fall back to 1 when a
 * weight is not positive. The print times come from the clock on each read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    /// <summary>
    /// The properties can be set only from inside the class or a subclass, so outside callers can
    /// change state only through the Setar methods.
    /// </summary>
    public class DadoProduto : DadoBase
    {
        public string CodigoInterno { get; protected set; }
        /// <summary>
        /// Receives the internal code's value in the constructor and is never changed separately
        /// afterwards.
        /// </summary>
        public string CodigoInternoFormatoCodigoBarra { get; protected set; }
        public string CodigoBarra { get; protected set; }
        public string Descricao { get; protected set; }
        public string DescricaoGradeLinhaColuna { get; protected set; }
        public string ProdutoServicoEmpresaReferencia { get; protected set; }
        public decimal PrecoCusto { get; protected set; }
        public decimal PrecoVenda { get; protected set; }
        public string UnidadeMedida { get; protected set; }
        public string Caracteristica { get; protected set; }
        public string Marca { get; protected set; }
        public string Observacao { get; protected set; }
        public decimal PesoLiquido { get; protected set; }
        public decimal PesoBruto { get; protected set; }
        public string Localizacao { get; protected set; }
        public string GradeLinha { get; protected set; }
        public string GradeColuna { get; protected set; }
        public decimal QuantidadeEstoque { get; protected set; }
        public string Personalizado { get; protected set; }
        public decimal PrecoReferencia { get; protected set; }
        public string DescricaoPrecoReferencia { get; protected set; }
        public DateTime DataUltimaCompra { get; protected set; }
        public string Lote { get; protected set; }
        public string Serial { get; protected set; }
        public DateTime DataFabricacaoLote { get; protected set; }
        public DateTime DataValidadeLote { get; protected set; }
        public DateTime DataConclusaoOrdemProducao { get; protected set; }

        // Data e hora
        public DateTime DataImpressao { get { return DateTime.Now; } }
        public DateTime HoraImpressao { get { return DateTime.Now; } }
        /// <summary>
        /// Maps a price-table id to a price. PrecoVendaTabelaPreco reads it using IdTabelaPreco,
        /// and a null dictionary gives a price of 0.
        /// </summary>
        public Dictionary<string, decimal> TabelasPreco{ get; protected set; }
        public string IdTabelaPreco { get; protected set; }
        public string CondicaoEspecial { get; protected set; }
        public string Link { get; protected set; }
        public DateTime DataUltimaAlteracaoPrecoVenda { get; protected set; }
        public string CodigoBarrasTributavel { get; protected set; }
        public string CondicaoEspecialX { get; protected set; }
        public decimal CondicaoEspecialN { get; protected set; }
        public bool IsPesavel { get; protected set; }
        public decimal Tara { get; protected set; }
        /// <summary>
        /// Today's date gives the fixed "HOJE" text, checked first. Any other date except
        /// DateTime.MinValue gives the prefix plus the date formatted by HelperDate.FormatarData.
        /// MinValue, used as "no date", gives null.
        /// </summary>
        public string DataUltimaAlteracaoPrecoVendaToText {get { return DataUltimaAlteracaoPrecoVenda.Date == DateTime.Now.Date ? "Última alteração de preço HOJE" : (DataUltimaAlteracaoPrecoVenda != DateTime.MinValue ? "Última alteração de preço em " + HelperDate.FormatarData(DataUltimaAlteracaoPrecoVenda, FormatoData.CompletoHoraRelogio) : null); } }
        public decimal PrecoVendaTabelaPreco { get
        {
            // With no dictionary there is nothing to search, so the property returns 0 without
            // checking IdTabelaPreco.
            if (TabelasPreco == null)
                return 0;
            // Scans the pairs for the key equal to IdTabelaPreco; keys are unique, so at most one
            // pair matches. If there is no match, or IdTabelaPreco is null, FirstOrDefault returns
            // the default pair, whose Value is 0.
            return this.TabelasPreco.FirstOrDefault(x => x.Key.Equals(this.IdTabelaPreco)).Value;
        } }

        public string ToText
        {
            get
            {
                // Uses the grid description when it is not empty and falls back to Descricao
                // otherwise, then appends the lot and the serial, each after a space and only when
                // present. For example, grid "" with Descricao "Camisa", Lote "L1" and Serial null
                // gives "Camisa L1".
                return (!string.IsNullOrEmpty(DescricaoGradeLinhaColuna) ? DescricaoGradeLinhaColuna : Descricao) + (!string.IsNullOrEmpty(Lote) ? " " + Lote : string.Empty) + (!string.IsNullOrEmpty(Serial) ? " " + Serial : string.Empty);
            }
        }

        public string ToTextSegundaLinha
        {
            get
            {
                // Returns the same text as DataUltimaAlteracaoPrecoVendaToText, so it is null when
                // no price-change date was given.
                return DataUltimaAlteracaoPrecoVendaToText;
            }
        }
        public decimal PrecoVendaCadastro { get; protected set; }
        public decimal PrecoVendaPromocional { get; protected set; }
        /// <summary>
        /// Changing the id changes which entry PrecoVendaTabelaPreco returns on its next read; the
        /// id is not checked against the dictionary.
        /// </summary>
        public void SetarIdTabelaPreco(string idTabelaPreco)
        {
            IdTabelaPreco = idTabelaPreco;
        }

        /// <summary>
        /// Also changes SomaQuantidadeBrutaDav, which reads PesoBruto each time it is evaluated.
        /// </summary>
        public void SetarPesoBruto(decimal pesoBruto)
        {
            PesoBruto = pesoBruto;
        }
        public void SetarPesoLiquido(decimal pesoLiquido)
        {
            PesoLiquido = pesoLiquido;
        }
        public void SetarTara(decimal tara)
        {
            Tara = tara;
        }

        /// <summary>
        /// Arguments are positional. nCondicaoEspecial comes before xCondicaoEspecial, and both map
        /// to CondicaoEspecialN and CondicaoEspecialX, so callers must keep this order. A swapped
        /// pair of strings or decimals compiles and fills the wrong property.
        /// </summary>
        public DadoProduto(string codigoInterno, string codigoBarra, string descricao, string descricaoGradeLinhaColuna, decimal precoCusto, decimal precoVenda, string unidadeMedida,
            string caracteristica, string marca, string observacao, decimal pesoLiquido, decimal pesoBruto, string localizacao, string gradeLinha, string gradeColuna, string personalizado,
            decimal quantidadeEstoque, long quantidadeEtiquetas, decimal precoReferencia, string descricaoPrecoReferencia,
            DateTime dataUltimaCompra, string lote, string serial, DateTime dataFabricacaoLote, DateTime dataValidadeLote, DateTime dataConclusaoOrdemProducao,
            Dictionary<string, decimal> tabelasPreco, string idTabelaPreco, string condicaoEspecial, string link, DateTime dataUltimaAlteracaoPrecoVenda, string codigoBarrasTributavel,
            decimal nCondicaoEspecial, string xCondicaoEspecial, decimal precoVendaCadastro, decimal precoVendaPromocional, bool isPesavel, string produtoServicoEmpresaReferencia, decimal tara) : base(quantidadeEtiquetas)
        {
            CodigoInterno = codigoInterno;
            CodigoInternoFormatoCodigoBarra = CodigoInterno;
            CodigoBarra = codigoBarra;
            Descricao = descricao;
            DescricaoGradeLinhaColuna = descricaoGradeLinhaColuna;
            PrecoCusto = precoCusto;
            PrecoVenda = precoVenda;
            UnidadeMedida = unidadeMedida;
            Caracteristica = caracteristica;
            Marca = marca;
            Observacao = observacao;
            PesoLiquido = pesoLiquido;
            PesoBruto = pesoBruto;
            Localizacao = localizacao;
            GradeLinha = gradeLinha;
            GradeColuna = gradeColuna;
            QuantidadeEstoque = quantidadeEstoque;
            Personalizado = personalizado;
            PrecoReferencia = precoReferencia;
            DescricaoPrecoReferencia = descricaoPrecoReferencia;
            DataUltimaCompra = dataUltimaCompra;
            Lote = lote;
            Serial = serial;
            DataFabricacaoLote = dataFabricacaoLote;
            DataValidadeLote = dataValidadeLote;
            DataConclusaoOrdemProducao = dataConclusaoOrdemProducao;
            TabelasPreco = tabelasPreco;
            IdTabelaPreco = idTabelaPreco;
            CondicaoEspecial = condicaoEspecial;
            Link = link;
            DataUltimaAlteracaoPrecoVenda = dataUltimaAlteracaoPrecoVenda;
            CodigoBarrasTributavel = codigoBarrasTributavel;
            CondicaoEspecialN = nCondicaoEspecial;
            CondicaoEspecialX = xCondicaoEspecial;
            PrecoVendaCadastro = precoVendaCadastro;
            PrecoVendaPromocional = precoVendaPromocional;
            IsPesavel = isPesavel;
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            Tara = tara;
        }
	
        /// <summary>
        /// Uses the net weight as the quantity when it is positive and uses 1 otherwise. For
        /// example, 2.5 gives 2.5, while 0 or -1 gives 1.
        /// </summary>
        public decimal SomaQuantidadeDav => PesoLiquido > 0 ? PesoLiquido : 1;

        /// <summary>
        /// The same rule applied to the gross weight: a positive PesoBruto is returned as is, and
        /// zero or a negative value gives 1.
        /// </summary>
        public decimal SomaQuantidadeBrutaDav => PesoBruto > 0 ? PesoBruto : 1;

    }

}
