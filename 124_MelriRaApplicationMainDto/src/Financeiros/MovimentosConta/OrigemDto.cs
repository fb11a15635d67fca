/*
 * Defines a small data transfer object with a numeric code and two strings that default to empty;
 * KnownType lets a data contract serializer accept OrigemDtoNull where OrigemDto is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    [KnownType(typeof(OrigemDtoNull))]
    public class OrigemDto
    {
        public virtual int Codigo { get; set; }
        private string _descricao = string.Empty;

        public virtual string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }

        private string _historico = string.Empty;

        public virtual string Historico
        {
            get => _historico;
            set => _historico = value;
        }
    }
}
