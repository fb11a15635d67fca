/*
 * Parses one pipe-separated line of product or service tax data into read-only fields exposed
 * through getters. The private constructor does all the parsing, and Criar is the only public way
 * to build an instance.
 */
using System;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class RegistroRetornoProdutoServicoAdvIntegra
    {
        private readonly string _idProdutoServicoEmpresa;
        private readonly string _descricao;
        private readonly string _codigoBarras;
        private readonly string _cfop;
        private readonly string _ncm;
        private readonly string _cest;
        private readonly string _cstOuCsosn;
        private readonly decimal _percentualIcms;
        private readonly string _cstCofins;
        private readonly decimal _percentualCofins;
        private readonly string _cstPis;
        private readonly decimal _percentualPis;
        private readonly string _cstIpi;
        private readonly decimal _percentualIpi;
        private readonly string _codigoNaturezaReceitaCofins;
        private readonly string _codigoNaturezaReceitaPis;

        public static RegistroRetornoProdutoServicoAdvIntegra Criar(string linha)
        {
            return new RegistroRetornoProdutoServicoAdvIntegra(linha);
        }

        private RegistroRetornoProdutoServicoAdvIntegra(string linha)
        {
            // Indexes 0 to 13 are read unconditionally, so the line needs at least 14 columns or
            // an index error is thrown.
            var colunas = linha.Split('|');

            // When the first column contains a semicolon, CopiarTexto is called with start 0 and
            // the position of the first ';' to take the identifier from it. Without a semicolon,
            // the column is used as it is.
            _idProdutoServicoEmpresa = colunas[0].Contains(";")
                ? colunas[0].CopiarTexto(0, colunas[0].IndexOf(";", StringComparison.Ordinal), true)
                : colunas[0];
            _descricao = colunas[1]; 
            _codigoBarras = colunas[2]; 
            _cfop = colunas[3];
            _ncm = colunas[4]; 
            _cest = colunas[5]; 
            _cstOuCsosn = colunas[6]; 
            // The four percentages at columns 7, 9, 11 and 13 go through the ToDecimal helper with
            // inicio 2. The codes beside them stay raw strings.
            _percentualIcms = colunas[7].ToDecimal(inicio: 2);
            _cstCofins = colunas[8]; 
            _percentualCofins = colunas[9].ToDecimal(inicio: 2);
            _cstPis = colunas[10]; 
            _percentualPis = colunas[11].ToDecimal(inicio: 2);
            _cstIpi = colunas[12];
            _percentualIpi = colunas[13].ToDecimal(inicio: 2);
            // Columns 14 and 15 are optional and fall back to "-". Column 14 fills the PIS code
            // and column 15 the COFINS code, so a 15-column line sets PIS and leaves COFINS as
            // "-".
            _codigoNaturezaReceitaPis = colunas.Length > 14 ? colunas[14] : "-";
            _codigoNaturezaReceitaCofins = colunas.Length > 15 ? colunas[15] : "-";
        }

        public string IdProdutoServicoEmpresa { get{ return _idProdutoServicoEmpresa; } }
        public string Descricao { get{ return _descricao; } }
        public string CodigoBarras { get{ return _codigoBarras; } }
        public string Cfop { get{ return _cfop; } }
        public string Ncm { get{ return _ncm; } }
        public string Cest { get{ return _cest; } }
        public string CstOuCsosn { get{ return _cstOuCsosn; } }
        public decimal PercentualIcms { get{ return _percentualIcms; } }
        public string CstCofins { get{ return _cstCofins; } }
        public decimal PercentualCofins { get{ return _percentualCofins; } }
        public string CstPis { get{ return _cstPis; } }
        public decimal PercentualPis { get{ return _percentualPis; } }
        public string CstIpi { get{ return _cstIpi; } }
        public decimal PercentualIpi { get{ return _percentualIpi; } }
        public string CodigoNaturezaReceitaCofins { get{ return _codigoNaturezaReceitaCofins; } }
        public string CodigoNaturezaReceitaPis { get{ return _codigoNaturezaReceitaPis; } }
    }
}
