/*
 * Converts an IteServico into this narrower service-line shape and holds the result.
 * TransformarIteservicoParaIteservicoEcf writes the source's values into the current instance one
 * property at a time and returns that same instance, so the call can follow the constructor in one
 * expression. CFOP is the only value that can come from outside the source: the method's cfop
 * argument fills in when the item has none. Descricao, Qtd_Und, Desconto, Acrescimo, Tot_Trib and
 * Codigo_Enquadramento_Ipi from IteServico have no counterpart here.
 */
using TalriBex.Framework.Helpers;
using System;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class IteServico_Ecf
    {
        /// <summary>
        /// Backing field for Codigo; it is null until the setter runs.
        /// </summary>
        private string _codigo;

        public string Nota { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public string Origem { get; set; }
        public int Item { get; set; }

        public string Codigo
        {
            get
            {
                return _codigo;
            }
            set
            {
                // Applies the same digits-only rule as IteServico.Codigo. Because the transform
                // assigns through this setter, a code already normalised by the source passes
                // through the rule a second time.
                _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value;
            }
        }

        public string Cfop { get; set; }
        public string Und { get; set; }
        public double Valor_Unitario { get; set; }
        public double Valor_Iss { get; set; }
        public double Valor_Irrf { get; set; }
        public double Valor_Total { get; set; }
        public bool Cancelada { get; set; }
        public string Tecnico { get; set; }
        public DateTime Data_Saida { get; set; }
        public string Observacoes { get; set; }
        public double Qtd { get; set; }
        public double Aliq_Iss { get; set; }
        public double Aliq_Irrf { get; set; }
        public string TipoIssqn { get; set; }
        public double Issqn_Aliq { get; set; }
        public double Issqn_Base { get; set; }
        public double Tot_Issqn { get; set; }
        public string Pis_St { get; set; }
        public double Pis_Base { get; set; }
        public double Pis_Aliq { get; set; }
        public double Tot_Pis { get; set; }
        public double Pis_Sub_Base { get; set; }
        public double Pis_Sub_Aliq { get; set; }
        public double Tot_Pis_Sub { get; set; }
        public string Cofins_St { get; set; }
        public double Cofins_Base { get; set; }
        public double Cofins_Aliq { get; set; }
        public double Tot_Cofins { get; set; }
        public double Cofins_Sub_Base { get; set; }
        public double Cofins_Sub_Aliq { get; set; }
        public double Tot_Cofins_Sub { get; set; }
        public double Pis_Valor_Bc { get; set; }
        public double Cofins_Valor_Bc { get; set; }
        public double Desconto_Total { get; set; }
        public double Acrescimo_Total { get; set; }
        public int IdMovimentacao { get; set; }

        /// <summary>
        /// Mutates this instance rather than creating a new one, so calling it twice on the same
        /// object overwrites the first copy. A null iteServico throws NullReferenceException on the
        /// first assignment. Valor_Iss, Valor_Irrf and Data_Saida are never assigned here, so they
        /// keep what the instance already held: zero and DateTime.MinValue on a fresh object.
        /// </summary>
        public IteServico_Ecf TransformarIteservicoParaIteservicoEcf(IteServico iteServico, string cfop)
        {
            Nota = iteServico.Nota;
            Modelo = iteServico.Modelo;
            Serie = iteServico.Serie;
            SubSerie = iteServico.SubSerie;
            Origem = iteServico.Origem;
            Item = iteServico.Item;
            // Goes through this class's Codigo setter, so a source whose Codigo was never set
            // hands that setter null.
            Codigo = iteServico.Codigo;
            // For example, a source Cfop of null or "" with a cfop argument of "1234" gives
            // "1234". A source Cfop of "5678" wins over any argument.
            Cfop = iteServico.Cfop.IsNullOrEmpty() ? cfop : iteServico.Cfop;
            Und = iteServico.Und;
            Valor_Unitario = iteServico.Valor_Unitario;
            Valor_Total = iteServico.Valor_Total;
            Cancelada = iteServico.Cancelada;
            Qtd = iteServico.Qtd;
            Tecnico = iteServico.Tecnico;
            Aliq_Iss = iteServico.Aliq_Iss;
            Aliq_Irrf = iteServico.Aliq_Irrf;
            Issqn_Aliq = iteServico.Issqn_Aliq;
            Issqn_Base = iteServico.Issqn_Base;
            TipoIssqn = iteServico.TipoIssqn;
            Tot_Issqn = iteServico.Tot_Issqn;
            Pis_St = iteServico.Pis_St;
            Pis_Base = iteServico.Pis_Base;
            Pis_Aliq = iteServico.Pis_Aliq;
            Pis_Sub_Base = iteServico.Pis_Sub_Base;
            Pis_Sub_Aliq = iteServico.Pis_Sub_Aliq;
            Cofins_St = iteServico.Cofins_St;
            Cofins_Base = iteServico.Cofins_Base;
            Cofins_Aliq = iteServico.Cofins_Aliq;
            Cofins_Sub_Base = iteServico.Cofins_Sub_Base;
            Cofins_Sub_Aliq = iteServico.Cofins_Sub_Aliq;
            Tot_Pis = iteServico.Tot_Pis;
            Tot_Pis_Sub = iteServico.Tot_Pis_Sub;
            Tot_Cofins = iteServico.Tot_Cofins;
            Tot_Cofins_Sub = iteServico.Tot_Cofins_Sub;
            Observacoes = iteServico.Observacoes;
            Cofins_Valor_Bc = iteServico.Cofins_Valor_Bc;
            Pis_Valor_Bc = iteServico.Pis_Valor_Bc;
            Desconto_Total = iteServico.Desconto_Total;
            Acrescimo_Total = iteServico.Acrescimo_Total;
            IdMovimentacao = iteServico.IdMovimentacao;
            // Returns the same object that was filled, not a copy.
            return this;
        }
    }
}
