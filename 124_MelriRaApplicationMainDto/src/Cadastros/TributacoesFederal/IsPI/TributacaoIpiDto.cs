/*
 * Names one IPI rule set and holds four IPIDto slots: IPIEntrada, IPISaida for normal exits,
 * IPIRemessaEntrada and IPIRemessaSaida. Each slot starts as its own IPIDtoNull, so nested fields
 * can be read before anything is assigned.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI
{
    /// <summary>
    /// Lets DataContractSerializer accept a TributacaoIpiDtoNull wherever this type is declared.
    /// </summary>
    [KnownType(typeof(TributacaoIpiDtoNull))]
    public class TributacaoIpiDto : EntityDto
    {
        private string descricao = string.Empty;

        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        /// <summary>
        /// Each slot gets a separate null instance, so setting a member through one slot cannot
        /// change what another slot holds.
        /// </summary>
        private IPIDto ipiEntrada = new IPIDtoNull();

        public virtual IPIDto IPIEntrada
        {
            get => ipiEntrada;
            set => ipiEntrada = value;
        }

        private IPIDto ipiSaida = new IPIDtoNull();

        //saida normal
        public virtual IPIDto IPISaida
        {
            get => ipiSaida;
            set => ipiSaida = value;
        }

        private IPIDto ipiRemessaEntrada = new IPIDtoNull();

        public virtual IPIDto IPIRemessaEntrada
        {
            get => ipiRemessaEntrada;
            set => ipiRemessaEntrada = value;
        }

        private IPIDto ipiRemessaSaida = new IPIDtoNull();

        public virtual IPIDto IPIRemessaSaida
        {
            get => ipiRemessaSaida;
            set => ipiRemessaSaida = value;
        }
    }
}
