/*
 * Builds the optional type-66 medication complement line: batch code, batch quantity, manufacture
 * and expiry dates, ICMS ST base type, product kind and a listed or maximum price. Callers start
 * with Criar, chain Com* calls and finish with ObterLinha. Each Com* call stores its value on the
 * current object, and Build returns a new Registro66 with all seven values copied. Two setters
 * translate their input rather than storing it as given: the ST base type goes through
 * HelperModalidadeST, and the medication kind becomes 0, 1 or 2.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro Complementar Opcional para informações fiscais do item, em tabela separada,
    /// para Medicamentos
    /// </summary>
    public class Registro66 : IRegistro
    {
        /// <summary>
        /// Reached only through Criar. Dates start at DateTime.MinValue, strings at null and
        /// numbers at zero.
        /// </summary>
        private Registro66()
        {

        }
        /// <summary>
        /// Called only by Build, which passes the values in exactly this order.
        /// </summary>
        private Registro66(string lotefabricacao, decimal quantidadelote, DateTime datafabricacao,
           DateTime datavalidade, string tipobaseicmsst, int tipoproduto, decimal precotabeladomaximo)
        {
            LoteFabricacao = lotefabricacao;
            QuantidadeLote = quantidadelote;
            DataFabricacao = datafabricacao;
            DataValidade = datavalidade;
            TipoBaseIcmsSt = tipobaseicmsst;
            TipoProduto = tipoproduto;
            PrecoTabeladoMaximo = precotabeladomaximo;
        }
        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “66”.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "66";
            }
        }
        /// <summary>
        /// Caracter 02-026 : Lote de fabricação
        /// </summary>
        public string LoteFabricacao { get; set; }

        /// <summary>
        /// Caracter 027-036 : Quantidade no lote
        /// </summary>
        public decimal QuantidadeLote { get; protected set; }

        /// <summary>
        /// Caracter 037-044 : Data de fabricação
        /// </summary>
        public DateTime DataFabricacao { get; protected set; }

        /// <summary>
        /// Caracter 45-052 : Data de validade
        /// </summary>
        public DateTime DataValidade { get; protected set; }

        /// <summary>
        /// Caracter 53 : Tipo de base de calculo do ICMS ST
        ///     Consultar Tabela DE-PARA, disponível no site.
        /// </summary>
        public string TipoBaseIcmsSt { get; protected set; }

        /// <summary>
        /// Caracter 54 : Tipo de código do medicamento : 0-similar; 1-genérico; 2-outros
        /// </summary>
        public int TipoProduto { get; protected set; }

        /// <summary>
        /// Caracter 55-66 : Preço tabelado ou máximo do produto
        /// </summary>
        public decimal PrecoTabeladoMaximo { get; protected set; }

        public static Registro66 Criar()
        {
            return new Registro66();
        }

        protected Registro66 Build()
        {
            // All seven values must be passed here; a field missing from this call would be lost
            // on the next Com* call.
            return new Registro66(LoteFabricacao, QuantidadeLote, DataFabricacao, DataValidade, TipoBaseIcmsSt, TipoProduto, PrecoTabeladoMaximo);
        }

        public Registro66 ComLoteFabricacao(string lotefabricacao)
        {
            LoteFabricacao = lotefabricacao;
            return Build();
        }
        public Registro66 ComQuantidadeLote(decimal quantidadelote)
        {
            QuantidadeLote = quantidadelote;
            return Build();
        }
        public Registro66 ComDataFabricacao(DateTime datafabricacao)
        {
            DataFabricacao = datafabricacao;
            return Build();
        }
        public Registro66 ComDataValidade(DateTime datavalidade)
        {
            DataValidade = datavalidade;
            return Build();
        }
        public Registro66 ComTipoBaseIcmsSt(int tipobaseicmsst)
        {
            // Stores the string that HelperModalidadeST.ObterCodigo returns for the given integer,
            // not the integer itself. ObterLinha then writes that string into a one-character
            // slot.
            TipoBaseIcmsSt = HelperModalidadeST.ObterCodigo(tipobaseicmsst);
            return Build();
        }
        public Registro66 ComTipoProduto(TipoMedicamento tipoproduto)
        {
            // Similar maps to 0 and Generico maps to 1. Any other TipoMedicamento maps to 2, and
            // so does null, because an is test on null is false.
            TipoProduto = tipoproduto is Similar ? 0 : tipoproduto is Generico? 1 : 2;
            return Build();
        }
        public Registro66 ComPrecoTabeladoMaximo(decimal precotabeladomaximo)
        {
            PrecoTabeladoMaximo = precotabeladomaximo;
            return Build();
        }

        public string ObterLinha()
        {
            // QuantidadeLote is passed with 0 and 10, unlike the amounts that use 2 and 12, and
            // both dates go through FormatarDataDDMMAAAA. The widths 25, 10, 1, 1 and 12 follow
            // the documented ranges 02-026, 027-036, 53, 54 and 55-66, and 78 blanks close the
            // line.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarAlfanumerico(LoteFabricacao, 25, true, ' ')
                 + Formatos.FormatarNumerico(QuantidadeLote, 0, 10)
                 + Formatos.FormatarDataDDMMAAAA(DataFabricacao)
                 + Formatos.FormatarDataDDMMAAAA(DataValidade)
                 + Formatos.FormatarAlfanumerico(TipoBaseIcmsSt, 1, true, ' ')
                 + Formatos.FormatarNumerico(TipoProduto, 1, true, ' ')
                 + Formatos.FormatarNumerico(PrecoTabeladoMaximo, 2, 12)
                 + Formatos.FormatarAlfanumerico("", 78)
                 );
        }
    }
}
