/*
 * Holds PIS or COFINS settings for one tax case on top of TributacaoBaseDto: a CST, a
 * NaturezaReceita record, an ObservacaoInteresseFisco text, three flags about what is deducted,
 * and the retention type. The object-valued members start as null objects.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    [KnownType(typeof(PISCOFINSDtoNull))]
    public class PISCOFINSDto : TributacaoBaseDto
    {
        private CSTPISCOFINSDto cstPisCofins = new CSTPISCOFINSDtoNull();

        public virtual CSTPISCOFINSDto CstPISCOFINS
        {
            get => cstPisCofins;
            set => cstPisCofins = value;
        }

        private string observacaoInteresseFisco = string.Empty;

        public virtual string ObservacaoInteresseFisco
        {
            get => observacaoInteresseFisco;
            set => observacaoInteresseFisco = value;
        }

        /// <summary>
        /// Starts true, while the two Abater...BaseCalculo flags below start false as plain bool
        /// defaults.
        /// </summary>
        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; set; } = true;

        private NaturezaReceitaDto naturezaReceita = new NaturezaReceitaDtoNull();

        public virtual NaturezaReceitaDto NaturezaReceita
        {
            get => naturezaReceita;
            set => naturezaReceita = value;
        }

        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; set; }
 
        public virtual bool AbaterFreteBaseCalculoPisCofins { get; set; }

        /// <summary>
        /// When unset, this holds the enum's zero-valued member, while PISCOFINSDtoNull reports
        /// NaoRetido explicitly.
        /// </summary>
        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; set; }

    }
}
