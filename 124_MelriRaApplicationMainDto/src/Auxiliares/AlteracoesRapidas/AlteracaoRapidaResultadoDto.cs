/*
 * Reports one quick-change result: the fields searched and changed, the records affected, any
 * error and whether it finished; the Null subclass stands in with fixed empty values.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    [KnownType(typeof(AlteracaoRapidaResultadoDtoNull))]
    public class AlteracaoRapidaResultadoDto
    {
        public virtual string Id { get; set; } = string.Empty;
        public virtual string Origem { get; set; } = string.Empty;
        public virtual CampoDto PesquisarPor { get; set; } = new CampoDto();
        public virtual CampoDto AlterarPara { get; set; } = new CampoDto();
        public virtual long RegistrosAfetados { get; set; }
        public virtual string Erro { get; set; } = string.Empty;
        public virtual bool Concluido { get; set; }
    }

    /// <summary>
    /// Only the getters are overridden, so values set here are stored but never read back; each
    /// read of PesquisarPor or AlterarPara builds a new CampoDto.
    /// </summary>
    public class AlteracaoRapidaResultadoDtoNull : AlteracaoRapidaResultadoDto
    {
        public override string Id => string.Empty;
        public override string Origem => string.Empty;
        public override CampoDto PesquisarPor => new CampoDto();
        public override CampoDto AlterarPara => new CampoDto();
        public override string Erro => string.Empty;
        public override long RegistrosAfetados => 0;
        public override bool Concluido => false;
    }
}
