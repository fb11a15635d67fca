/*
 * Holds a registration number and its UF. Each starts as an empty value, and each setter rejects
 * null, so readers never see null. IEDtoNull is the read-only empty variant known to data-contract
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using UFDto = MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDto;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Lets DataContractSerializer accept an IEDtoNull wherever an IEDto is declared.
    /// </summary>
    [KnownType(typeof (IEDtoNull))]
    public class IEDto
    {
        private string _numero = string.Empty;

        public virtual string Numero
        {
            get { return _numero; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _numero = value;
            }
        }

        private UFDto _uf =new UFDtoNull();

        public virtual UFDto Uf
        {
            get { return _uf; }
            set
            {
                if (ReferenceEquals(value, null)) throw new ArgumentNullException("value");
                _uf = value;
            }
        }
    }

    /// <summary>
    /// The getters return string.Empty or a fresh UFDtoNull. Values set through the inherited
    /// setters are stored in the base fields but never read back.
    /// </summary>
    public class IEDtoNull : IEDto
    {
        public override string Numero
        {
            get { return string.Empty; }
        }

        public override UFDto Uf
        {
            get { return new UFDtoNull(); }
        }
    }
}
