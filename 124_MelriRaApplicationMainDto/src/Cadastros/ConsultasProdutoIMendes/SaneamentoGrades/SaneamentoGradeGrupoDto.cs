/*
 * Holds one group from a product tax classification result: codes such as NCM, CEST and ANP, the
 * import tax, nested PIS/COFINS, IPI and other tax data, rules, three lists of product codes, and
 * a message. Every property has a non-null default. SaneamentoGradeGrupoDtoNull overrides most
 * getters with fixed empty or zero values. Only the getters are overridden, so a write still
 * reaches the base setter, but reading that property on the null subtype returns the fixed value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    /// <summary>
    /// Lets a DataContractSerializer accept the null subtype wherever this type is declared.
    /// </summary>
    [KnownType(typeof(SaneamentoGradeGrupoDtoNull))]
    public class SaneamentoGradeGrupoDto
    {
        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual string Ncm { get; set; } = string.Empty;

        public virtual string Cest { get; set; } = string.Empty;

        public virtual string Lista { get; set; } = string.Empty;

        public virtual string Tipo { get; set; } = string.Empty;

        public virtual string CodigoAnp { get; set; } = string.Empty;

        public virtual string PassivelPrecoMaximoConsumidor { get; set; } = string.Empty;

        public virtual decimal ImpostoImportacao { get; set; }

        public virtual SaneamentoGradePisCofinsDto SaneamentoGradePisCofins { get; set; } = new SaneamentoGradePisCofinsDto();

        public virtual SaneamentoGradeIpiDto SaneamentoGradeIpi { get; set; } = new SaneamentoGradeIpiDto();

        public virtual IList<SaneamentoGradeRegraDto> Regras { get; set; } = new List<SaneamentoGradeRegraDto>();
        
        public virtual IList<string> prodEan { get; set; } = new List<string>();
        
        public virtual IList<string> prodCodImendes { get; set; } = new List<string>();
        
        public virtual IList<string> prodCodInterno { get; set; } = new List<string>();
        
        public virtual string Mensagem { get; set; } = string.Empty;

        public virtual SaneamentoGradeDadosRtDto SaneamentoGradeDadosRt { get; set; } = new SaneamentoGradeDadosRtDto();
    }

    /// <summary>
    /// The prodCodImendes, prodCodInterno and SaneamentoGradeDadosRt members are not overridden
    /// here, so they keep the base getters and return whatever was set.
    /// </summary>
    public class SaneamentoGradeGrupoDtoNull : SaneamentoGradeGrupoDto
    {
        public override int Codigo => 0;
        public override string Descricao => string.Empty;
        public override string Ncm => string.Empty;
        public override string Cest => string.Empty;
        public override string Lista => string.Empty;
        public override string Tipo => string.Empty;
        public override string CodigoAnp => string.Empty;
        public override string PassivelPrecoMaximoConsumidor => string.Empty;
        public override decimal ImpostoImportacao => decimal.Zero;
        /// <summary>
        /// Each read builds a fresh object, so changes made to a returned instance are lost on the
        /// next read.
        /// </summary>
        public override SaneamentoGradePisCofinsDto SaneamentoGradePisCofins => new SaneamentoGradePisCofinsDto();
        public override SaneamentoGradeIpiDto SaneamentoGradeIpi => new SaneamentoGradeIpiDto();
        public override IList<SaneamentoGradeRegraDto> Regras => new List<SaneamentoGradeRegraDto>();
        public override IList<string> prodEan => new List<string>();
        public override string Mensagem => string.Empty;
    }
}
