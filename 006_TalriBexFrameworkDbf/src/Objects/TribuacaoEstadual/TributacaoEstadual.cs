/*
 * Holds one state tax rule as a bindable object: the CST or CSOSN code, the base, rate, MVA,
 * deferral and FCP percentages, and a CFOP. Editing follows a snapshot protocol. Editar copies the
 * current values into private fields, Voltar writes them back to undo changes, and Limpar clears
 * that snapshot. Valido checks the code and percentages against the SituacaoTributaria tables,
 * choosing the table from the regime set through SetarRegimeTributarioEmitente. CarregarDescricao
 * builds the summary text kept in Descricao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Enums.Pessoa;
using DevExpress.Mvvm;

namespace TalriBex.FrameworkDbf.Objects.TribuacaoEstadual
{
    public class TributacaoEstadual : BindableBase
    {
        /// <summary>
        /// Chooses which table Valido checks against. It is only set through
        /// SetarRegimeTributarioEmitente and until then holds the enum's default value.
        /// </summary>
        private TipoRegimeTributario _regimeTributarioEmitente;
        /// <summary>
        /// These fields are not the backing store of the properties; they hold the snapshot taken
        /// by Editar and read back by Voltar.
        /// </summary>
        private string _codigoSt;
        private decimal _percentualBc;
        private decimal _percentual;
        private decimal _percentualBcSt;
        private decimal _percentualDiferimento;
        private decimal _percentualMva;
        private decimal _percentualFcp;
        private decimal _percentualFcpSt;
        /// <summary>
        /// Start value of the CFOP snapshot. Voltar called before any Editar or Limpar sets Cfop to
        /// 5102, the decimals to zero and CodigoSt to null.
        /// </summary>
        private int _cfop = 5102;

        public TributacaoEstadual()
        {
            // Both base percentages start at 100, while every other percentage starts at zero.
            PercentualBc = 100;
            PercentualBcSt = 100;
        }

        [Ignore]
        public int Id { get; set; }

        public string Codigo { get; set; }

        [Ignore]
        public string Descricao
        {
            // GetProperty and SetProperty from BindableBase keep the value in the base class and
            // raise PropertyChanged when it changes.
            get => GetProperty(() => Descricao);

            set => SetProperty(() => Descricao, value);
        }

        public string CodigoSt { get; set; }
        
        [Ignore]
        public string DescricaoCodigoCst
        {
            get
            {
                // Codes shorter than three characters are padded to three and longer ones to four:
                // "60" gives "060" and "101" gives "0101". CodigoSt must be non-null here.
                var codigoCst = CodigoSt.Length < 3 ? CodigoSt.PadLeft(3, '0') : CodigoSt.PadLeft(4, '0');

                return $"Codigo Cst: {codigoCst}";
            }
        }

        public decimal PercentualBc
        {
            get => GetProperty(()=> PercentualBc);

            set => SetProperty(() => PercentualBc, value);
        }

        public decimal Percentual
        {
            get => GetProperty(() => Percentual);

            set => SetProperty(() => Percentual, value);
        }

        public decimal PercentualBcSt
        {
            get => GetProperty(()=> PercentualBcSt);

            set => SetProperty(() => PercentualBcSt, value);
        }

        public decimal PercentualMva
        {
            get => GetProperty(() => PercentualMva);

            set => SetProperty(() => PercentualMva, value);
        }

        public decimal PercentualDiferimento
        {
            get => GetProperty(()=> PercentualDiferimento);

            set => SetProperty(() => PercentualDiferimento, value);
        }

        public decimal PercentualFcp
        {
            get => GetProperty(()=> PercentualFcp);

            set => SetProperty(() => PercentualFcp, value);
        }

        public decimal PercentualFcpSt
        {
            get => GetProperty(()=> PercentualFcpSt);

            set => SetProperty(() => PercentualFcpSt, value);
        }

        public int Cfop
        {
            get => GetProperty(() => Cfop);

            set => SetProperty(() => Cfop, value);
        }

        public void SetarRegimeTributarioEmitente(TipoRegimeTributario regimeTributarioEmitente)
        {
            _regimeTributarioEmitente = regimeTributarioEmitente;
        }

        public void SetarCodigo(IEnumerable<string> codigos)
        {
            // Stores several codes as one comma-separated string, so "1" and "2" give "1,2"; an
            // empty sequence gives an empty string.
            Codigo = string.Join(",", codigos);
        }

        public void Editar()
        {
            _codigoSt = CodigoSt;
            _percentualBc = PercentualBc;
            _percentual = Percentual;
            _percentualBcSt = PercentualBcSt;
            _percentualMva = PercentualMva;
            _percentualDiferimento = PercentualDiferimento;
            _percentualFcp = PercentualFcp;
            _percentualFcpSt = PercentualFcpSt;
            _cfop = Cfop;
        }

        public void Voltar()
        {
            // Restores the snapshot through the setters, so bound views are notified of the
            // percentage and CFOP changes.
            CodigoSt = _codigoSt;
            PercentualBc = _percentualBc;
            Percentual = _percentual;
            PercentualBcSt = _percentualBcSt;
            PercentualMva = _percentualMva;
            PercentualDiferimento = _percentualDiferimento;
            PercentualFcp = _percentualFcp;
            PercentualFcpSt = _percentualFcpSt;
            Cfop = _cfop;
        }

        public void Limpar()
        {
            // Clears only the snapshot, not the visible properties. A later Voltar then sets
            // CodigoSt to null and every percentage and Cfop to zero.
            _codigoSt = null;
            _percentualBc = default(decimal);
            _percentual = default(decimal);
            _percentualBcSt = default(decimal);
            _percentualMva = default(decimal);
            _percentualDiferimento = default(decimal);
            _percentualFcp = default(decimal);
            _percentualFcpSt = default(decimal);
            _cfop = default(int);
        }

        public bool Valido()
        {
            // Simples Nacional is checked against the CSOSN table, and any other regime against
            // the CST table.
            return (_regimeTributarioEmitente == TipoRegimeTributario.SimplesNacional) 
                ? ValidoSimplesNacional() 
                : ValidoRegimeNormal();
        }

        public bool ValidoSimplesNacional()
        {
            // The code is converted with ToInt and matched against the CSOSN table; no match makes
            // the rule invalid.
            var tributacaoPadrao = SituacaoTributaria.TiposCsosns
                .FirstOrDefault(t => t.Csosn == CodigoSt.ToInt());

            if (tributacaoPadrao == null)
                return false;

            // A zero rate is rejected when the matched CSOSN needs a Simples credit percentage,
            // and a zero MVA when it needs tax substitution.
            if (Percentual == 0 && tributacaoPadrao.PossuiPercentualCreditoSimples)
            {
                return false;
            }

            if (PercentualMva == 0 && tributacaoPadrao.PossuiPercentualSubstituicaoTributaria)
            {
                return false;
            }

            return true;
        }

        public bool ValidoRegimeNormal()
        {
            // Same lookup against the CST table. The zero checks below reject a missing rate, MVA
            // or deferral that the matched CST requires.
            var tributacaoPadrao = SituacaoTributaria.TiposCsts
                .FirstOrDefault(t => t.Cst == CodigoSt.ToInt());

            if (tributacaoPadrao == null)
                return false;

            if (Percentual == 0 && tributacaoPadrao.PossuiPercentualIcms)
            {
                return false;
            }

            if (PercentualMva == 0 && tributacaoPadrao.PossuiPercentualSubstituicaoTributaria)
            {
                return false;
            }

            if (PercentualBc > 0 && tributacaoPadrao.PossuiPercentualReducao)
            {
                return false;
            }

            if (PercentualDiferimento == 0 && tributacaoPadrao.PossuiPercentualDiferimento)
            {
                return false;
            }

            return true;
        }

        public void CarregarDescricao()
        {
            var codigoCst = CodigoSt.Length < 3 ? CodigoSt.PadLeft(3, '0') : CodigoSt.PadLeft(4, '0');
            
            // Starts with the padded code and a line break, then appends one segment ending in " -
            // " for each positive value.
            Descricao = $"Tributação {codigoCst} \n";

            if (Cfop > 0)
            {
                Descricao += $"Cfop: {Cfop} - ";
            }

            // The base percentage is printed only together with a positive rate, so a base of 100
            // with a zero rate prints nothing.
            if (Percentual > 0)
                Descricao += $"Bc: {PercentualBc}% - Percentual: {Percentual}% - ";

            if (PercentualMva > 0)
                Descricao += $"Bc St: {PercentualBcSt}% - Mva: {PercentualMva}% - ";

            if (PercentualDiferimento > 0)
                Descricao += $"Diferimento: {PercentualDiferimento} - ";

            if (PercentualFcp > 0)
                Descricao += $"Fcp: {PercentualFcp}% - ";

            if (PercentualFcpSt > 0)
                Descricao += $"Fcp St: {PercentualFcpSt} - ";

            // Drops the " - " left by the last segment, so "Tributação 060 \nCfop: 5102 - "
            // becomes "Tributação 060 \nCfop: 5102". With no segments the trimmed text ends in a
            // digit and is left as is.
            if (Descricao.TrimEnd().EndsWith("-"))
                Descricao = Descricao.Remove(Descricao.Length - 3, 3);
        }
    }
}
