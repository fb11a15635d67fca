/*
 * Holds a code and a description. The placeholder subtype always reads 0 and empty, whatever is
 * assigned. KnownType lets a data-contract serializer accept it where the base type is declared.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
    [KnownType(typeof(MeioTransporteDtoNull))]
    public class MeioTransporteDto
    {
        public virtual int Codigo { get; set; }

        private string _descricao = string.Empty;
        public virtual string Descricao
        {
            get => _descricao!;
            // Rejecting null keeps Descricao non-null, since the field starts empty.
            set => _descricao = value ?? throw new ArgumentNullException(nameof(value));
        }
    }

    public class MeioTransporteDtoNull : MeioTransporteDto
    {
        public override int Codigo
        {
            get => 0;
        }

        public override string Descricao
        {
            get => string.Empty!;
        }
    }
}
