/*
 * Names one PIS/COFINS rule set and holds four PISCOFINSDto slots, for PIS and for COFINS on both
 * entry and exit. PIS and COFINS share one type and differ only by the property that holds them.
 * Each slot starts as its own PISCOFINSDtoNull.
 */
using MelriRa.Infrastructure.Crosscutting;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    /// <summary>
    /// Lets DataContractSerializer accept a TributacaoPisCofinsDtoNull wherever this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(TributacaoPisCofinsDtoNull))]
    public class TributacaoPisCofinsDto : EntityDto
    {
        private string descricao = string.Empty;

        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        /// <summary>
        /// Kept apart from the same-named text on each PISCOFINSDto, and nothing here copies one
        /// into the other.
        /// </summary>
        private string observacaoInteresseFisco = string.Empty;

        public virtual string ObservacaoInteresseFisco
        {
            get => observacaoInteresseFisco;
            set => observacaoInteresseFisco = value;
        }

        private PISCOFINSDto pISEntrada = new PISCOFINSDtoNull();

        public virtual PISCOFINSDto PISEntrada
        {
            get => pISEntrada;
            set => pISEntrada = value;
        }

        private PISCOFINSDto cOFINSEntrada = new PISCOFINSDtoNull();

        public virtual PISCOFINSDto COFINSEntrada
        {
            get => cOFINSEntrada;
            set => cOFINSEntrada = value;
        }

        private PISCOFINSDto pISSaida = new PISCOFINSDtoNull();

        public virtual PISCOFINSDto PISSaida
        {
            get => pISSaida;
            set => pISSaida = value;
        }

        private PISCOFINSDto cOFINSSaida = new PISCOFINSDtoNull();

        public virtual PISCOFINSDto COFINSSaida
        {
            get => cOFINSSaida;
            set => cOFINSSaida = value;
        }
    }
}
